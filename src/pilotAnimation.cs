using UnityEngine;

/// <summary>
/// Plays the pilot's clip for each state on the Animation beside it, its clips named after the
/// states, and runs the figures: a figure is held while GameController keeps asking for it, and
/// once let go the pilot comes back to the bike over the rest of its clip.
/// </summary>
[RequireComponent (typeof(Animation))]
public class pilotAnimation : MonoBehaviour {

	public enum PilotAnimationState {
		NONE,
		LEAN_BACK,
		LEAN_FRONT,
		PEDALING,
		NOHAND,
		SUPERMAN,
		NOTHING,
		THREESIX,
		ENDING
	}

	/// <summary>
	/// Normalized time of a figure's clip where the pose is held.
	/// </summary>
	public float figureHoldTime = 0.5f;

	/// <summary>
	/// Bike speed, in m/s, at which getSpeedFactor reaches 1.
	/// </summary>
	public float topSpeed = 15.0f;

	private Animation anim;
	private Freestyle freestyle;
	private TricksList trickList;
	private PilotAnimationState state = PilotAnimationState.NONE;
	private PilotAnimationState figure = PilotAnimationState.NONE;
	private bool isFigureHeld = false;

	void Awake(){
		anim = GetComponent<Animation>();
	}

	public void setFreestyle(Freestyle _f){
		freestyle = _f;
	}

	public void setTrickList(TricksList _t){
		trickList = _t;
	}

	public void CalledUpdate(PilotAnimationState _state){
		if(figure != PilotAnimationState.NONE){
			AnimationState figureClip = anim[figure.ToString()];
			if(isFigureHeld && _state == figure){
				figureClip.normalizedTime = Mathf.Min(figureClip.normalizedTime, figureHoldTime);
				freestyle.updateTrick(getTrick(figure));
				return;
			}
			if(isFigureHeld){
				isFigureHeld = false;
				freestyle.setTrickTerminated(getTrick(figure));
				trickList.popTrick(getTrick(figure));
			}
			// The pilot is still on the way back to the bike.
			if(figureClip.normalizedTime < 1.0f) return;
			figure = PilotAnimationState.NONE;
		}

		if(_state >= PilotAnimationState.NOHAND && _state <= PilotAnimationState.THREESIX){
			figure = _state;
			isFigureHeld = true;
			freestyle.updateTrick(getTrick(figure));
		}

		if(_state != state || !anim.IsPlaying(_state.ToString())){
			state = _state;
			anim.Play(state.ToString());
		}
	}

	public bool isInFigureMode(){
		return figure != PilotAnimationState.NONE;
	}

	/// <summary>
	/// Touching down now is a fall: the pilot is not back on the bike.
	/// </summary>
	public bool fallIfLand(){
		return figure != PilotAnimationState.NONE && anim[figure.ToString()].normalizedTime < 1.0f;
	}

	public AnimationState getEndingAnimation(){
		return anim[PilotAnimationState.ENDING.ToString()];
	}

	public float getSpeedFactor(){
		return Mathf.Clamp01(rigidbody.velocity.magnitude / topSpeed);
	}

	private static TRICK getTrick(PilotAnimationState _figure){
		switch(_figure){
			case PilotAnimationState.SUPERMAN: return TRICK.SUPERMAN;
			case PilotAnimationState.NOTHING: return TRICK.NOTHING;
			case PilotAnimationState.THREESIX: return TRICK.BIGBROTHER;
			default: return TRICK.NOHAND;
		}
	}
}
