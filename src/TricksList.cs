/*
 * Runs the trick-list challenge. CalledStart copies the chosen config's tricks into a working
 * list, shows its start and finish lines and the list label, and hides the other configs' lines.
 * While the challenge is active, popTrick removes each performed trick and redraws the label,
 * which reads "Well Done!!" once the list is empty. GetAndCheckForTrophy then awards gold with the
 * config's cash. GetObjectives joins trick names with " + " for menu text, and GetTrickName maps
 * each trick to its display name.
 */
using UnityEngine;
using System.Collections.Generic;

#region config
[System.Serializable]
public class TricksConfig {
	public Transform spawnPoint;
		
	public Collider startLine;
	public Collider finishLine;
	
	/// <summary>
	/// Duplicates are allowed; each copy needs its own popTrick, because List.Remove takes out only
	/// the first match.
	/// </summary>
	public TRICK[] tricks;
	
	public int cash;
	
	public Transform[] toDisableParts;
	
	public bool isFullAds;
	
	public string challengeTitle = string.Empty;
}
#endregion

public class TricksList : MonoBehaviour {

    public TricksConfig[] tricksConfigs;
	
	public dfLabel trickListUI;
	private bool isChallenging;
	/// <summary>
	/// A working copy, so the config array stays whole for the next attempt; it stays null until
	/// CalledStart runs with the trick-list game type, and UpdateUI and GetAndCheckForTrophy read
	/// it.
	/// </summary>
	private List<TRICK> tricks;
	
	public bool isMainMenu;
	
	void Awake () {
		if (!isMainMenu) {
			if (LevelsManager.gameType == GAME_TYPE.FREESTYLE_TRICKS) {
				GetComponent<GameController>().SpawnTransform = tricksConfigs[LevelsManager.gameNb].spawnPoint;
				trickListUI.gameObject.SetActive(true);
			} else {
				trickListUI.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Start clears the flag once; CalledStart does not touch it.
	/// </summary>
	void Start () {
		isChallenging = false;
	}
	
	public void CalledStart () {
		for (int i = 0; i < tricksConfigs.Length; i++) {
			if (i != LevelsManager.gameNb || LevelsManager.gameType != GAME_TYPE.FREESTYLE_TRICKS) {
				tricksConfigs[i].startLine.gameObject.SetActive(false);
				tricksConfigs[i].finishLine.gameObject.SetActive(false);
			}
		}
		
		for (int i = 0; i < tricksConfigs.Length; i++) {
			if (i == LevelsManager.gameNb && LevelsManager.gameType == GAME_TYPE.FREESTYLE_TRICKS) {
				tricksConfigs[i].startLine.gameObject.SetActive(true);
				tricksConfigs[i].finishLine.gameObject.SetActive(true);
				
				foreach (Transform toDisablePart in tricksConfigs[i].toDisableParts) {
					toDisablePart.gameObject.SetActive(false);
				}
			}
		}
		
		if (LevelsManager.gameType == GAME_TYPE.FREESTYLE_TRICKS) {
			// A fresh copy each time, so tricks popped in the last attempt come back.
			tricks = new List<TRICK>(tricksConfigs[LevelsManager.gameNb].tricks);
			trickListUI.gameObject.SetActive(true);
			UpdateUI();
		} else {
			trickListUI.gameObject.SetActive(false);	
		}
	}
	
	/// <summary>
	/// One trick name per line with no trailing newline, e.g. [NOHAND, FLIP] gives "No
	/// Hands\nFlip".
	/// </summary>
	public void UpdateUI () {
		string strTo = string.Empty;
		
		if (tricks.Count == 0) {
			strTo = "Well Done!!";
		} else {
			for (int i = 0; i < tricks.Count; i++) {
				strTo += GetTrickName(tricks[i]);
				if (i < tricks.Count - 1 ) {
					strTo += "\n";
				}
			}
		}
	
		trickListUI.Text = strTo;
	}
	
	public void EndChallenge () {
		isChallenging = false;
	}
	
	public void StartChallenge () {
		isChallenging = true;
	}
	
	/// <summary>
	/// A trick not in the list leaves it unchanged, but the label is redrawn anyway; calls outside
	/// StartChallenge and EndChallenge are ignored.
	/// </summary>
	public void popTrick (TRICK _t) {
		if (isChallenging) {
			tricks.Remove(_t);
			UpdateUI();
		}
	}
	
	/// <summary>
	/// Gold only, and only when every trick is done. The cash is paid only with the gold.
	/// </summary>
	public Vector2 GetAndCheckForTrophy() {
		int medalWon = 0;
		int cashWon = 0;
		
		if (tricks.Count == 0) {
			medalWon = 3;
			cashWon = tricksConfigs[LevelsManager.gameNb].cash;
		}
		
		// A saved gold is never overwritten, but the cash below is paid again on each completed
		// run.
		int medalAlreadyWon = LevelsManager.getMedal(
			LevelsManager.getLevelValueByLoadedLevel(),
			GAME_TYPE.FREESTYLE_TRICKS,
			LevelsManager.gameNb
		);
		
		if (medalAlreadyWon < medalWon) {
			LevelsManager.setMedal(
				LevelsManager.getLevelValueByLoadedLevel(),
				GAME_TYPE.FREESTYLE_TRICKS,
				LevelsManager.gameNb,
				medalWon
			);
		}
		
		if (cashWon > 0) {
			CritV.sgmdb(CritV.ggmdbz() + cashWon);
		}
		
		return new Vector2(medalWon, cashWon);
	}
	
	public string[] GetObjectives () {
		string[] rtn = new string[3];
		
		string trickslist = string.Empty;
		// Example: tricks [SUPERMAN, FLIP] and cash 200 give "Superman + Flip - [200$]"; there are
		// no silver or bronze lines, so the other two slots stay empty.
		for (int i = 0; i < tricksConfigs[LevelsManager.gameNb].tricks.Length; i++) {
			trickslist += GetTrickName(tricksConfigs[LevelsManager.gameNb].tricks[i]);
			if (i < tricksConfigs[LevelsManager.gameNb].tricks.Length - 1 ){
				trickslist += " + ";
			}
		}
		
		rtn[0] =  trickslist + " - [" + tricksConfigs[LevelsManager.gameNb].cash.ToString() + "$]";
		rtn[1] = string.Empty;
		rtn[2] = string.Empty;
		
		return rtn;
	}
	
	public string[] GetObjectives (int _gameNb) {
		string[] rtn = new string[3];
		
		string trickslist = string.Empty;
		for (int i = 0; i < tricksConfigs[_gameNb].tricks.Length; i++) {
			trickslist += GetTrickName(tricksConfigs[_gameNb].tricks[i]);
			if (i < tricksConfigs[_gameNb].tricks.Length - 1 ){
				trickslist += " + ";
			}
		}
		
		rtn[0] =  trickslist + " - [" + tricksConfigs[_gameNb].cash.ToString() + "$]";
		rtn[1] = string.Empty;
		rtn[2] = string.Empty;
		
		return rtn;
	}
	public bool GetIsFullAds () {
		return tricksConfigs[LevelsManager.gameNb].isFullAds;
	}
	
	public string GetTitle (int _gameNb) {
		return tricksConfigs[_gameNb].challengeTitle;
	}
	
	/// <summary>
	/// Any trick not listed gets an empty name, so it adds nothing to the lists built above.
	/// </summary>
	public static string GetTrickName(TRICK trick) {
		switch (trick) {
		case TRICK.NOHAND:
			return "No Hands";
		case TRICK.NOTHING:
			return "Nothing";
		case TRICK.SUPERMAN:
			return "Superman";
		case TRICK.BIGBROTHER:
			return "Big Brother";
		case TRICK.FLIP:
			return "Flip";
		case TRICK.MANUAL:
			return "Manual";
		default:
			return string.Empty;
		}
	}
}
