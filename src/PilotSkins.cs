using UnityEngine;

/// <summary>
/// A pilot skin and its texture. The first skin is always the player's; the others once their
/// stored flag is set.
/// </summary>
[System.Serializable]
public class PilotSkins {

	public enum PILOT_SKIN {
		STANDARD,
		PRO
	}

	private const int UNLOCK_KEY = 63000;

	public PILOT_SKIN pilotSkin;
	public Texture pilotTexture;

	public static bool isUnlocked(PILOT_SKIN _skin){
		return _skin == PILOT_SKIN.STANDARD || PPEnc.getSPPI(UNLOCK_KEY + (int)_skin, 0) != 0;
	}
}
