using UnityEngine;

/// <summary>
/// The letters of the BIKE collection on the HUD, each lit once collected.
/// </summary>
public class BIKECollectUI : MonoBehaviour {

	public enum BIKE_LETTER {
		B,
		I,
		K,
		E
	}

	/// <summary>
	/// The lit letters in B, I, K, E order, hidden until collected.
	/// </summary>
	public dfSprite[] letters;

	public void enableLetter (BIKE_LETTER _letter) {
		letters[(int)_letter].Show();
	}
}
