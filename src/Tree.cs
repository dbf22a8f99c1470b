/*
 * Plays a foliage sound when something enters this tree's trigger, then ignores further entries
 * until a coroutine re-arms it about 1.3 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Tree : MonoBehaviour
{
	public AudioClip foliageAudioClip;

	private AudioSource foliageAudioSource;
	private bool isReady = true;

	public void Start ()
	{
		foliageAudioSource = gameObject.AddComponent<AudioSource>();
		foliageAudioSource.clip = foliageAudioClip;
		foliageAudioSource.volume = 0.74f;
	}

	void OnTriggerEnter ()
	{
		if (SoundManager.isSoundFxEnabled && isReady)
		{
			// Cleared before playing so trigger entries during the cooldown stay silent.
			isReady = false;
			foliageAudioSource.Play();
			StartCoroutine(waitForNextSound());
		}
	}

	IEnumerator waitForNextSound()
	{
		var t = 0f;
		var waitDuration = 1.3f;
		yield return 0;
		while (t < waitDuration)
		{
			t += Time.deltaTime;
			yield return 0;
		}
		isReady = true;
		yield return 0;
	}
}
