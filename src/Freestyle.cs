/*
 * Runs the freestyle points challenge. CalledStart shows the start and finish lines of the config
 * at LevelsManager.gameNb, but only when the game type is freestyle points, hides the other
 * configs' lines and zeroes the total. Points and trick updates are accepted only between
 * StartChallenge and EndChallenge. GetAndCheckForTrophy compares the total with the gold, silver
 * and bronze thresholds, saves only an improved medal and adds cash through CritV. The static
 * tables give each trick's fixed points and points per second.
 */
using UnityEngine;

#region config
[System.Serializable]
public class FreestyleConfig {
	public Transform spawnPoint;
	
	public Collider startLine;
	public Collider finishLine;
	
	/// <summary>
	/// Each medal pairs a minimum point total with the cash it pays.
	/// </summary>
	public FreestyleMedal bronzeMedal;
	public FreestyleMedal silverMedal;
	public FreestyleMedal goldMedal;
	
	public Transform[] toDisableParts;
	
	public bool isFullAds;
	
	public string challengeTitle = string.Empty;
}

[System.Serializable]
public class FreestyleMedal {
	public int points;
	public int cash;
}
#endregion

public class Freestyle : MonoBehaviour {
	public FreestyleConfig[] freestyleConfigs;

	public TricksDisplayPanel trickUIPanel;
	public dfLabel pointsLabel;
	
	/// <summary>
	/// Reset only by CalledStart, so calling StartChallenge again without CalledStart keeps adding
	/// to the old total.
	/// </summary>
	private int totalPoints;
	private bool isStarted;
	
	public bool isMainMenu;
	
	void Awake () {
		if (!isMainMenu) {
			if (LevelsManager.gameType == GAME_TYPE.FREESTYLE_POINTS) {
				GetComponent<GameController>().SpawnTransform = freestyleConfigs[LevelsManager.gameNb].spawnPoint;
				trickUIPanel.gameObject.SetActive(true);
				pointsLabel.gameObject.SetActive(true);
				// Cleared here; from the first Update on it shows the total.
				pointsLabel.Text = string.Empty;
			} else {
				trickUIPanel.gameObject.SetActive(false);
				pointsLabel.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Two passes: the first hides every other config's lines, the second shows the chosen one's
	/// and disables its toDisableParts, so a line shared between configs ends up active.
	/// </summary>
	public void CalledStart () {
		for (int i = 0; i < freestyleConfigs.Length; i++) {
			if (i != LevelsManager.gameNb || LevelsManager.gameType != GAME_TYPE.FREESTYLE_POINTS) {
				freestyleConfigs[i].startLine.gameObject.SetActive(false);
				freestyleConfigs[i].finishLine.gameObject.SetActive(false);
			}
		}
		
		for (int i = 0; i < freestyleConfigs.Length; i++) {
			if (i == LevelsManager.gameNb && LevelsManager.gameType == GAME_TYPE.FREESTYLE_POINTS) {
				freestyleConfigs[i].startLine.gameObject.SetActive(true);
				freestyleConfigs[i].finishLine.gameObject.SetActive(true);
				
				foreach (Transform toDisablePart in freestyleConfigs[i].toDisableParts) {
					toDisablePart.gameObject.SetActive(false);
				}
			}
		}
		
		totalPoints = 0;
		isStarted = false;	
	}

	/// <summary>
	/// Rewrites the label every frame, e.g. a total of 1250 shows "1250 pts"; outside the main menu
	/// this runs even when Awake has hidden the label.
	/// </summary>
	void Update () {
		if (!isMainMenu) {
			pointsLabel.Text = totalPoints.ToString() + " pts";
		}
	}
	
	public void EndChallenge () {
		isStarted = false;
	}
	
	public void StartChallenge () {
		isStarted = true;
	}
	
	/// <summary>
	/// Points arriving before StartChallenge or after EndChallenge are dropped; a negative p lowers
	/// the total.
	/// </summary>
	public void addPoint (int p) {
		if (isStarted) {
			totalPoints += p;
		}
	}
	
	/// <summary>
	/// Lines are gold, silver, bronze for the current gameNb, e.g. "5000pts - [300$]".
	/// </summary>
	public string[] GetObjectives () {
		string[] rtn = new string[3];
		
		rtn[0] = freestyleConfigs[LevelsManager.gameNb].goldMedal.points.ToString() + "pts - [" + freestyleConfigs[LevelsManager.gameNb].goldMedal.cash.ToString() + "$]";
		rtn[1] = freestyleConfigs[LevelsManager.gameNb].silverMedal.points.ToString() + "pts - [" + freestyleConfigs[LevelsManager.gameNb].silverMedal.cash.ToString() + "$]";
		rtn[2] = freestyleConfigs[LevelsManager.gameNb].bronzeMedal.points.ToString() + "pts - [" + freestyleConfigs[LevelsManager.gameNb].bronzeMedal.cash.ToString() + "$]";
		return rtn;
	}

	public string[] GetObjectives (int _gameNb) {
		string[] rtn = new string[3];
		
		rtn[0] = freestyleConfigs[_gameNb].goldMedal.points.ToString() + "pts - [" + freestyleConfigs[_gameNb].goldMedal.cash.ToString() + "$]";
		rtn[1] = freestyleConfigs[_gameNb].silverMedal.points.ToString() + "pts - [" + freestyleConfigs[_gameNb].silverMedal.cash.ToString() + "$]";
		rtn[2] = freestyleConfigs[_gameNb].bronzeMedal.points.ToString() + "pts - [" + freestyleConfigs[_gameNb].bronzeMedal.cash.ToString() + "$]";
		return rtn;
	}

	public bool GetIsFullAds () {
		return freestyleConfigs[LevelsManager.gameNb].isFullAds;
	}
	
	/// <summary>
	/// Thresholds are tried gold first, so the first one reached wins. Example: gold 5000, silver
	/// 3000, bronze 1000 and a total of 3200 gives medal 2 and the silver cash; below 1000 gives
	/// (0, 0).
	/// </summary>
	public Vector2 GetAndCheckForTrophy() {
		int medalWon = 0;
		int cash = 0;
		
		if (totalPoints >= freestyleConfigs[LevelsManager.gameNb].goldMedal.points) { //gold
			medalWon = 3;
			cash = freestyleConfigs[LevelsManager.gameNb].goldMedal.cash;
		} else if (totalPoints >= freestyleConfigs[LevelsManager.gameNb].silverMedal.points) { //silver
			medalWon = 2;
			cash = freestyleConfigs[LevelsManager.gameNb].silverMedal.cash;
		} else if (totalPoints >= freestyleConfigs[LevelsManager.gameNb].bronzeMedal.points) { //bronze
			medalWon = 1;
			cash = freestyleConfigs[LevelsManager.gameNb].bronzeMedal.cash;
		}
		
		int medalAlreadyWon = LevelsManager.getMedal(
			LevelsManager.getLevelValueByLoadedLevel(),
			GAME_TYPE.FREESTYLE_POINTS,
			LevelsManager.gameNb
		);
		
		// The saved medal only goes up; the cash below is paid on every call that earns a medal.
		if (medalAlreadyWon < medalWon) {
			LevelsManager.setMedal(
				LevelsManager.getLevelValueByLoadedLevel(),
				GAME_TYPE.FREESTYLE_POINTS,
				LevelsManager.gameNb,
				medalWon
			);
		}
		
		if (cash > 0) {
			CritV.sgmdb(CritV.ggmdbz() + cash);
		}
		
		return new Vector2(medalWon, cash);
	}
	
	
	
	/// <summary>
	/// Panel updates are gated by the same started flag as points; resetAllTricks, handleBackFlip
	/// and setTrickTerminated are not.
	/// </summary>
	public void updateTrick (TRICK _t) {
		if (isStarted) {
			trickUIPanel.UpdateTrickPoints(_t);
		}
	}
	
	public void updateManualTrick (float _d) {
		if (isStarted) {
			trickUIPanel.UpdateManualPoints(_d);
		}
	}

	public void resetAllTricks () {
		trickUIPanel.resetAllTricks();
	}
	
	/// <summary>
	/// A flip is added and closed at once, since it has no duration; its score comes only from its
	/// fixed points.
	/// </summary>
	public void handleBackFlip () {
		trickUIPanel.addFigure(TRICK.FLIP);
		trickUIPanel.setTrickTerminated(TRICK.FLIP);
	}
	
	public void setTrickTerminated (TRICK _t) {
		trickUIPanel.setTrickTerminated(_t);
	}
	
	/// <summary>
	/// Fixed points per trick; a trick not listed scores 0.
	/// </summary>
	public static int getTrickPoints(TRICK _t) {
		int points = 0;
		
		switch (_t) {
			case TRICK.NOHAND:
				points = 500;
				break;
			case TRICK.SUPERMAN:
				points = 1000;
				break;
			case TRICK.NOTHING:
				points = 1250;
				break;
			case TRICK.BIGBROTHER:
				points = 150;
				break;
			case TRICK.FLIP:
				points = 800;
				break;
			case TRICK.MANUAL:
				points = 150;
				break;
		}
		
		return points;
	}
	
	//points per second
	public static int getTrickPointsPerSecond (TRICK _t) {
		// Flip and manual earn nothing per second here, only their fixed points above.
		int points = 0;
		
		switch (_t) {
			case TRICK.NOHAND:
				points = 50;
				break;
			case TRICK.SUPERMAN:
				points = 80;
				break;
			case TRICK.NOTHING:
				points = 100;
				break;
			case TRICK.BIGBROTHER:
				points = 10;
				break;
			case TRICK.FLIP:
				points = 0;
				break;
			case TRICK.MANUAL:
				points = 0;
				break;
		}
		
		return points;
	}
	
	public string GetTitle (int _gameNb) {
		return freestyleConfigs[_gameNb].challengeTitle;
	}
}
