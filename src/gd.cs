/*
 * Shows the value from CritV.ggmdb on this object's label. When that value is -1, it shows 0,
 * waits about 1.4 seconds, then writes 1000 through CritV.sgmdb, shows gdBegBon, disables two
 * panels and sets the game type to race.
 */
using UnityEngine;
using System.Collections;

public class gd : MonoBehaviour {
	
	public dfPanel gdBegBon;
	
	public dfPanel panelToDisable;
	
	public dfPanel panelToDisable2;
	
	public void OnControlShown ()
	{
		int balance = CritV.ggmdb();
		if (balance == -1) {
			balance = 0;
			
			StartCoroutine(waitForBonus());
		}
		
		GetComponent<dfLabel>().Text = balance.ToString();
	}
	
	IEnumerator waitForBonus() {
		float time = 0;
		// Sums scaled frame times, so a paused or slowed game time scale delays this step.
		while (time < 1.4f) {
			time += Time.deltaTime;
			yield return 0;
		}
		
		CritV.sgmdb(1000);
		
		GetComponent<dfLabel>().Text = "1000";
		gdBegBon.Show();
		panelToDisable.Disable();
		panelToDisable2.Disable();
		LevelsManager.gameType = GAME_TYPE.RACE;

		yield return 0;
	}
	
	public void RefreshD () {
		int balance = CritV.ggmdb();
		// A value of -1 leaves the label as it was.
		if (balance != -1) {
			GetComponent<dfLabel>().Text = balance.ToString();
		}
	}

}
