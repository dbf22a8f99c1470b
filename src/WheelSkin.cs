using UnityEngine;

/// <summary>
/// A wheel skin and its texture. The first skin is always the player's; the others once their
/// stored flag is set.
/// </summary>
[System.Serializable]
public class WheelSkin {

	public enum WHEEL_SKIN {
		STANDARD,
		GOLD
	}

	private const int UNLOCK_KEY = 62000;

	public WHEEL_SKIN wheelSkin;
	public Texture wheelTexture;

	public static bool isUnlocked(WHEEL_SKIN _skin){
		return _skin == WHEEL_SKIN.STANDARD || PPEnc.getSPPI(UNLOCK_KEY + (int)_skin, 0) != 0;
	}
}
