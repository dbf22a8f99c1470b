/*
 * Each frame the caller passes the wanted riding state to CalledUpdate, which swaps the looping
 * clip and restarts it only when that state changes; NONE, or effects turned off, silences both
 * sources.
 */
using UnityEngine;

/// <summary>
/// The bike's sounds: one looping sound for each riding state and the suspension's knock on a hard
/// landing, all silent while SoundManager.isSoundFxEnabled is false.
/// </summary>
public class BikeSounds : MonoBehaviour {

	public enum BIKE_SOUND_STATE {
		NONE,
		PEDALING,
		BRAKING,
		RELEASING
	}

	public AudioClip pedalingClip;
	public AudioClip brakingClip;
	public AudioClip releasingClip;
	public AudioClip suspensionClip;

	private AudioSource stateSource;
	private AudioSource suspensionSource;
	private BIKE_SOUND_STATE soundState = BIKE_SOUND_STATE.NONE;

	void Awake(){
		// Two sources let the suspension knock play over the riding loop without cutting it.
		stateSource = gameObject.AddComponent<AudioSource>();
		stateSource.loop = true;
		suspensionSource = gameObject.AddComponent<AudioSource>();
		suspensionSource.clip = suspensionClip;
	}

	public void CalledUpdate(BIKE_SOUND_STATE _state){
		if(!SoundManager.isSoundFxEnabled || _state == BIKE_SOUND_STATE.NONE){
			// Resetting to NONE makes the next real state differ, so its loop starts again once
			// sound comes back.
			soundState = BIKE_SOUND_STATE.NONE;
			stateSource.Stop();
			suspensionSource.Stop();
			return;
		}
		// Calling Play every frame would restart the loop from its beginning.
		if(_state == soundState) return;

		soundState = _state;
		switch(_state){
			case BIKE_SOUND_STATE.PEDALING: stateSource.clip = pedalingClip; break;
			case BIKE_SOUND_STATE.BRAKING: stateSource.clip = brakingClip; break;
			case BIKE_SOUND_STATE.RELEASING: stateSource.clip = releasingClip; break;
		}
		stateSource.Play();
	}

	public void PlaySuspensionSound(){
		if(SoundManager.isSoundFxEnabled){
			suspensionSource.Play();
		}
	}
}
