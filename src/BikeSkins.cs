using UnityEngine;

/// <summary>
/// A bike skin and its textures. The first skin is always the player's; the others once their
/// stored flag is set.
/// </summary>
[System.Serializable]
public class BikeSkins {

	public enum BIKE_SKIN {
		STANDARD,
		CARBON
	}

	private const int UNLOCK_KEY = 61000;

	public BIKE_SKIN bikeSkin;
	public Texture bikeFrameTexture;
	public Texture bikeBackTexture;

	public static bool isUnlocked(BIKE_SKIN _skin){
		return _skin == BIKE_SKIN.STANDARD || PPEnc.getSPPI(UNLOCK_KEY + (int)_skin, 0) != 0;
	}
}
