/*
 * Runs timed races and pump-and-track runs, which share one raceConfigs array in which
 * isPumpAndTrack separates the two kinds. getRaceConfigIndex turns LevelsManager.gameNb, counted
 * within the current kind, into an array index, and nearly every method goes through it.
 * CalledStart shows the chosen config's lines and avalanche parts, hides the rest, resets the
 * timer, and for pump-and-track disables pedaling and hides the accelerate button. Update adds
 * frame time between StartRace and FinishRace, and GetAndCheckForTrophy compares the total with
 * the medal times and pays cash through CritV.
 */
using UnityEngine;
using System;

#region config
[System.Serializable]
public class RaceConfig {
	public Transform spawnPoint;
	
	public Collider startLine;
	public Collider finishLine;
	
	public RaceMedal bronzeMedal;
	public RaceMedal silverMedal;
	public RaceMedal goldMedal;
	
	/// <summary>
	/// Decides whether this config is counted as a pump-and-track run or as a race in
	/// getRaceConfigIndex.
	/// </summary>
	public bool isPumpAndTrack;
	
	public bool isAvalanche;
	public Transform[] avalancheParts;
	
	public Transform[] toDisableParts;
	
	public bool isFullAds;
	
	public string challengeTitle = string.Empty;
}

[System.Serializable]
public class RaceMedal {
	/// <summary>
	/// Medal time in whole seconds; a finish at or under it earns the medal.
	/// </summary>
	public int time;
	public int cash;
}
#endregion

public class Races : MonoBehaviour {
	public RaceConfig[] raceConfigs;
	
	/// <summary>
	/// Seconds elapsed, accumulated from scaled frame time in Update.
	/// </summary>
	private float totalTime;
	private bool isRacing;
	
	public dfButton accelerateBtn;
	public dfSprite timerSp;
	public dfLabel timerLabel;
	
	public bool isMainMenu;
	
	void Awake () {
		if (!isMainMenu) {
			if (LevelsManager.gameType == GAME_TYPE.RACE || LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK) {
				// The config index, not gameNb, picks the spawn point, because race and
				// pump-and-track configs are mixed in one array.
				GetComponent<GameController>().SpawnTransform = raceConfigs[getRaceConfigIndex()].spawnPoint;
			}
		}
	}

	/// <summary>
	/// Avalanche parts of every other config are hidden in the first pass and the chosen config's
	/// are shown in the second, so shared objects end up active.
	/// </summary>
	public void CalledStart () {
		int foundNb = getRaceConfigIndex();
	
		for (int i = 0; i < raceConfigs.Length; i++) {
			if (i != foundNb || (LevelsManager.gameType != GAME_TYPE.RACE && LevelsManager.gameType != GAME_TYPE.PUMP_AND_TRACK)) {
				raceConfigs[i].startLine.gameObject.SetActive(false);
				raceConfigs[i].finishLine.gameObject.SetActive(false);
				
				foreach (Transform avalanchePart in raceConfigs[i].avalancheParts) {
					avalanchePart.gameObject.SetActive(false);
				}
			}
		}
		
		
		for (int i = 0; i < raceConfigs.Length; i++) {
			if (i == foundNb) {
				if (LevelsManager.gameType == GAME_TYPE.RACE || LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK) {
					raceConfigs[i].startLine.gameObject.SetActive(true);
					raceConfigs[i].finishLine.gameObject.SetActive(true);
					
					foreach (Transform avalanchePart in raceConfigs[i].avalancheParts) {
						avalanchePart.gameObject.SetActive(true);
					}
					
					foreach (Transform toDisablePart in raceConfigs[i].toDisableParts) {
						toDisablePart.gameObject.SetActive(false);
					}
				}
			}
		}
		
		// The timer restarts only here; StartRace does not reset it.
		totalTime = 0;
		isRacing = false;
		
		if (LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK) {
			GetComponent<InputController>().setIsPedalingDisabled(true);
			accelerateBtn.Hide();
		}
		
		if (LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK || LevelsManager.gameType == GAME_TYPE.RACE) {
			timerSp.Show();
		} else {
			timerSp.Hide();
		}
	}
	
	void Update () {
		if (isRacing) {
			// Runs only while isRacing, and the label shows the time in the form given by
			// formatTimeForTimer.
			totalTime += Time.deltaTime;
			timerLabel.Text = formatTimeForTimer(totalTime);
		}
	}
	
	public void StartRace () {
		isRacing = true;
	}
	
	public void FinishRace () {
		isRacing = false;
	}
	
	/// <summary>
	/// Counts only configs of the current kind and returns the array index of the gameNb-th one.
	/// Example: configs [race, pump, race, pump], game type race, gameNb 1: i=0 makes count 0, i=1
	/// leaves it 0, i=2 makes it 1 and returns 2. If no match is found, including for any other
	/// game type, it returns 0.
	/// </summary>
	public int getRaceConfigIndex () {
		int count = -1;
		
		for (int i = 0; i < raceConfigs.Length; i++) {
			if (LevelsManager.gameType == GAME_TYPE.RACE && !raceConfigs[i].isPumpAndTrack) {
				count++;
			}
			
			if (LevelsManager.gameType == GAME_TYPE.PUMP_AND_TRACK && raceConfigs[i].isPumpAndTrack) {
				count++;
			}
			
			if (count == LevelsManager.gameNb) {
				return i;
			}
		}
		
		return 0;
	}
		
	public string[] GetObjectives () {
		string[] rtn = new string[3];
		
		// Every lookup recomputes the same index from the current gameNb and game type.
		rtn[0] =  formatTime(raceConfigs[getRaceConfigIndex()].goldMedal.time) + " - [" + raceConfigs[getRaceConfigIndex()].goldMedal.cash.ToString() + "$]";
		rtn[1] = formatTime(raceConfigs[getRaceConfigIndex()].silverMedal.time) + " - [" + raceConfigs[getRaceConfigIndex()].silverMedal.cash.ToString() + "$]";
		rtn[2] = formatTime(raceConfigs[getRaceConfigIndex()].bronzeMedal.time) + " - [" + raceConfigs[getRaceConfigIndex()].bronzeMedal.cash.ToString() + "$]";
		return rtn;
	}
	
	public string[] GetObjectives (int _gameNb) {
		// Stores the requested number in LevelsManager.gameNb so the mapping uses it; later calls
		// that read gameNb see this value too.
		LevelsManager.gameNb = _gameNb;
		_gameNb = getRaceConfigIndex();
		
		string[] rtn = new string[3];
		
		rtn[0] =  formatTime(raceConfigs[_gameNb].goldMedal.time) + " - [" + raceConfigs[_gameNb].goldMedal.cash.ToString() + "$]";
		rtn[1] = formatTime(raceConfigs[_gameNb].silverMedal.time) + " - [" + raceConfigs[_gameNb].silverMedal.cash.ToString() + "$]";
		rtn[2] = formatTime(raceConfigs[_gameNb].bronzeMedal.time) + " - [" + raceConfigs[_gameNb].bronzeMedal.cash.ToString() + "$]";
		return rtn;
	}

	public bool GetIsFullAds () {
		return raceConfigs[getRaceConfigIndex()].isFullAds;
	}

	public string GetTitle (int _gameNb) {
		// Same side effect on LevelsManager.gameNb as GetObjectives(int), and the mapping uses
		// whatever game type is currently set.
		LevelsManager.gameNb = _gameNb;
		_gameNb = getRaceConfigIndex();
		return raceConfigs[_gameNb].challengeTitle;
	}

	/// <summary>
	/// Shows minutes:seconds.tenths. Tenths are rounded, and a value that rounds to 10 shows as 0
	/// and carries into the seconds, so 12.96 s shows "0:13.0". Minutes stop at 59 because
	/// hours are dropped.
	/// </summary>
	public static string formatTimeForTimer (float _t) {
		TimeSpan span = TimeSpan.FromSeconds(_t);
		int decis = (int)Mathf.Round(span.Milliseconds/100f);
		if (decis == 10) {
			decis = 0;
			span += TimeSpan.FromSeconds(1);
		}
		return  string.Format("{0}:{1:D2}", span.Minutes, span.Seconds) + "." + decis;
	}
	
	/// <summary>
	/// Minutes and seconds from a whole-second value, e.g. 95 gives "1:35s"; hours are dropped, so
	/// 3700 gives "1:40s".
	/// </summary>
	public static string formatTime (int _t) {
		TimeSpan span = TimeSpan.FromSeconds(_t);
		return  string.Format("{0}:{1:D2}", span.Minutes, span.Seconds) + "s";
	}
	
	public Vector2 GetAndCheckForTrophy() {
		int medalWon = 0;
		int cash = 0;
		
		int raceConfigIndex = getRaceConfigIndex();
		
		// Lower is better, so checks go from the gold time upward. Example: gold 60, silver 75,
		// bronze 90 and a time of 72.4 gives medal 2 and the silver cash; over 90 gives (0, 0).
		if (totalTime <= raceConfigs[raceConfigIndex].goldMedal.time) { //gold
			medalWon = 3;
			cash = raceConfigs[raceConfigIndex].goldMedal.cash;
		} else if (totalTime <= raceConfigs[raceConfigIndex].silverMedal.time) { //silver
			medalWon = 2;
			cash = raceConfigs[raceConfigIndex].silverMedal.cash;
		} else if (totalTime <= raceConfigs[raceConfigIndex].bronzeMedal.time) { //bronze
			medalWon = 1;
			cash = raceConfigs[raceConfigIndex].bronzeMedal.cash;
		}
		
		// The medal is saved under the game type and gameNb, not the config index, so races and
		// pump-and-track runs keep separate records.
		int medalAlreadyWon = LevelsManager.getMedal(
			LevelsManager.getLevelValueByLoadedLevel(),
			LevelsManager.gameType,
			LevelsManager.gameNb
		);
		
		if (medalAlreadyWon < medalWon) {
			LevelsManager.setMedal(
				LevelsManager.getLevelValueByLoadedLevel(),
				LevelsManager.gameType,
				LevelsManager.gameNb,
				medalWon
			);
		}
		
		// Cash is paid on every medal finish, even when the saved medal is not improved.
		if (cash > 0) {
			CritV.sgmdb(CritV.ggmdbz() + cash);
		}
		
		return new Vector2(medalWon, cash);
	}
}
