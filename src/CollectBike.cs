/*
 * Runs the letter-collecting challenge. CalledStart hides the finish line and letters of every
 * config except the one picked by LevelsManager.gameNb, shows that one's and hides its
 * toDisableParts, then clears the four letter flags. Collect sets a flag, hides the letter and
 * lights it in collectUI. GetAndCheckForTrophy counts the flags into a medal and cash, stores the
 * medal only if it improves on the saved one, and adds the cash to the balance through CritV.
 * GetObjectives and GetTitle read configs for menu text and can be used with isMainMenu set.
 */
using UnityEngine;

#region config
/// <summary>
/// One config per letter challenge, indexed by LevelsManager.gameNb or by the number passed to
/// GetObjectives and GetTitle.
/// </summary>
[System.Serializable]
public class CollectBikeConfig {
	public Transform spawnPoint;
	
	public Collider finishLine;
	
	public Transform BLetter;
	public Transform ILetter;
	public Transform KLetter;
	public Transform ELetter;
	/// <summary>
	/// Medals here carry only cash; the letter counts that earn them are fixed in
	/// GetAndCheckForTrophy as 4, 3 and 2.
	/// </summary>
	public CollectMedal goldMedal;
	public CollectMedal silverMedal;
	public CollectMedal bronzeMedal;
	
	/// <summary>
	/// Scene objects switched off while this challenge runs; nothing in this class switches them
	/// back on.
	/// </summary>
	public Transform[] toDisableParts;
	
	public bool isFullAds;
	
	public string challengeTitle = string.Empty;
}

[System.Serializable]
public class CollectMedal {
	public int cash;
}
#endregion

public class CollectBike : MonoBehaviour {
	public CollectBikeConfig[] collectBikeConfigs;

	public BIKECollectUI collectUI;
	
	/// <summary>
	/// Set by Collect and cleared only by CalledStart, so CalledStart must run before a new attempt
	/// or letters from the last one still count.
	/// </summary>
	bool BCollected = false;
	bool ICollected = false;
	bool KCollected = false;
	bool ECollected = false;
	
	/// <summary>
	/// When set, Awake does no spawn or UI setup, so the component can sit in a menu scene just to
	/// supply objective and title text.
	/// </summary>
	public bool isMainMenu;
	
	void Awake() {
		if (!isMainMenu) {
			if (LevelsManager.gameType == GAME_TYPE.COLLECT_BIKE_LETTERS) {
				// The spawn point is handed to GameController here, before its own start-up.
				GetComponent<GameController>().SpawnTransform = collectBikeConfigs[LevelsManager.gameNb].spawnPoint;
				collectUI.gameObject.SetActive(true);
			} else {
				collectUI.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Two passes: the first hides everything not chosen, the second shows the chosen config, so an
	/// object shared between configs ends up active. If the game type is not letter collection,
	/// every config's letters and finish line are hidden.
	/// </summary>
	public void CalledStart() {
		for (int i = 0; i < collectBikeConfigs.Length; i++) {
			if (i != LevelsManager.gameNb || LevelsManager.gameType != GAME_TYPE.COLLECT_BIKE_LETTERS) {
				collectBikeConfigs[i].finishLine.gameObject.SetActive(false);
				
				collectBikeConfigs[i].BLetter.gameObject.SetActive(false);
				collectBikeConfigs[i].ILetter.gameObject.SetActive(false);
				collectBikeConfigs[i].KLetter.gameObject.SetActive(false);
				collectBikeConfigs[i].ELetter.gameObject.SetActive(false);
			}
		}
		
		for (int i = 0; i < collectBikeConfigs.Length; i++) {
			if (i == LevelsManager.gameNb && LevelsManager.gameType == GAME_TYPE.COLLECT_BIKE_LETTERS) {
				collectBikeConfigs[i].finishLine.gameObject.SetActive(true);
				
				collectBikeConfigs[i].BLetter.gameObject.SetActive(true);
				collectBikeConfigs[i].ILetter.gameObject.SetActive(true);
				collectBikeConfigs[i].KLetter.gameObject.SetActive(true);
				collectBikeConfigs[i].ELetter.gameObject.SetActive(true);
				
				foreach (Transform toDisablePart in collectBikeConfigs[i].toDisableParts) {
					toDisablePart.gameObject.SetActive(false);
				}
			}
		}
		
		BCollected = false;
		ICollected = false;
		KCollected = false;
		ECollected = false;
	}
	
	/// <summary>
	/// Only "B", "I", "K" and "E" are handled; any other name is ignored. Collecting the same
	/// letter twice leaves the flag true and changes nothing more.
	/// </summary>
	public void Collect(string _letterName) {
		switch(_letterName) {
			case "B":
			 	BCollected = true;
				collectBikeConfigs[LevelsManager.gameNb].BLetter.gameObject.SetActive(false);
				
				collectUI.enableLetter(BIKECollectUI.BIKE_LETTER.B);
				break;
			case "I":
			 	ICollected = true;
				collectBikeConfigs[LevelsManager.gameNb].ILetter.gameObject.SetActive(false);
				
				collectUI.enableLetter(BIKECollectUI.BIKE_LETTER.I);
				break;
			case "K":
			 	KCollected = true;
				collectBikeConfigs[LevelsManager.gameNb].KLetter.gameObject.SetActive(false);
				
				collectUI.enableLetter(BIKECollectUI.BIKE_LETTER.K);
				break;
			case "E":
			 	ECollected = true;
				collectBikeConfigs[LevelsManager.gameNb].ELetter.gameObject.SetActive(false);
				
				collectUI.enableLetter(BIKECollectUI.BIKE_LETTER.E);
				break;
		}
	}
	
	public void FinishCollect() {
		
	}
	
	/// <summary>
	/// Returns (medal, cash) as a Vector2 with medal 3 for gold down to 0 for none. Example: B, K
	/// and E collected gives a count of 3, so medal 2 and the silver cash; 0 or 1 letter gives (0,
	/// 0).
	/// </summary>
	public Vector2 GetAndCheckForTrophy() {
		int nbLettersCollected = 0;
		if (BCollected) {
			nbLettersCollected++;
		}
		if (ICollected) {
			nbLettersCollected++;
		}
		if (KCollected) {
			nbLettersCollected++;
		}
		if (ECollected) {
			nbLettersCollected++;
		}
		
		int medalWon = 0;
		int cashWon = 0;
		
		if (nbLettersCollected == 4) { //gold
			medalWon = 3;
			cashWon = collectBikeConfigs[LevelsManager.gameNb].goldMedal.cash;
		} else if (nbLettersCollected == 3) { //silver
			medalWon = 2;
			cashWon = collectBikeConfigs[LevelsManager.gameNb].silverMedal.cash;
		} else if (nbLettersCollected == 2) { //bronze
			medalWon = 1;
			cashWon = collectBikeConfigs[LevelsManager.gameNb].bronzeMedal.cash;
		}
		
		int medalAlreadyWon = LevelsManager.getMedal(
			LevelsManager.getLevelValueByLoadedLevel(),
			GAME_TYPE.COLLECT_BIKE_LETTERS,
			LevelsManager.gameNb
		);
		
		// A worse result never overwrites the saved medal, but the cash below is paid on every
		// finish, not only on improvement.
		if (medalAlreadyWon < medalWon) {
			LevelsManager.setMedal(
				LevelsManager.getLevelValueByLoadedLevel(),
				GAME_TYPE.COLLECT_BIKE_LETTERS,
				LevelsManager.gameNb,
				medalWon
			);
		}
		
		if (cashWon > 0) {
			// Writes back the value read from CritV.ggmdbz plus the cash won, through CritV.sgmdb.
			CritV.sgmdb(CritV.ggmdbz() + cashWon);
		}
		
		return new Vector2(medalWon, cashWon);
	}

	/// <summary>
	/// Lines are in gold, silver, bronze order for the challenge at the current gameNb.
	/// </summary>
	public string[] GetObjectives () {
		string[] rtn = new string[3];
		
		rtn[0] =  "All letters - [" + collectBikeConfigs[LevelsManager.gameNb].goldMedal.cash.ToString() + "$]";
		rtn[1] = "3 letters - [" + collectBikeConfigs[LevelsManager.gameNb].silverMedal.cash.ToString() + "$]";
		rtn[2] = "2 letters - [" + collectBikeConfigs[LevelsManager.gameNb].bronzeMedal.cash.ToString() + "$]";
		
		return rtn;
	}

	/// <summary>
	/// Same text as above for any config index, without touching LevelsManager.gameNb.
	/// </summary>
	public string[] GetObjectives (int _gameNb) {
		string[] rtn = new string[3];
		
		rtn[0] =  "All letters - [" + collectBikeConfigs[_gameNb].goldMedal.cash.ToString() + "$]";
		rtn[1] = "3 letters - [" + collectBikeConfigs[_gameNb].silverMedal.cash.ToString() + "$]";
		rtn[2] = "2 letters - [" + collectBikeConfigs[_gameNb].bronzeMedal.cash.ToString() + "$]";
		return rtn;
	}
	
	public string GetTitle (int _gameNb) {
		return collectBikeConfigs[_gameNb].challengeTitle;
	}
	
	/// <summary>
	/// Uses the current gameNb, so it is only meaningful once a challenge is chosen.
	/// </summary>
	public bool GetIsFullAds () {
		return collectBikeConfigs[LevelsManager.gameNb].isFullAds;
	}
}
