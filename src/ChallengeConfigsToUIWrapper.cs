/*
 * Routes challenge objective and title requests from the UI to the challenge component on the
 * current level's object, chosen by the global game type. Both methods index gcs by
 * LevelsManager.getLevelNb(), then pick CollectBike, Freestyle, TricksList or Races; race and
 * pump-and-track both go to Races. Any other game type yields three empty objectives or an empty
 * title.
 */
using UnityEngine;

public class ChallengeConfigsToUIWrapper : MonoBehaviour {
	/// <summary>
	/// One entry per level number; each entry must carry the challenge component that matches the
	/// game type being asked about, or GetComponent returns null.
	/// </summary>
	public Transform[] gcs;
    public string[] GetObjectives(int challengeNb) {
        switch (LevelsManager.gameType) {
            case GAME_TYPE.COLLECT_BIKE_LETTERS:
                return gcs[LevelsManager.getLevelNb()].GetComponent<CollectBike>().GetObjectives(challengeNb);
            case GAME_TYPE.FREESTYLE_POINTS:
                return gcs[LevelsManager.getLevelNb()].GetComponent<Freestyle>().GetObjectives(challengeNb);
            case GAME_TYPE.FREESTYLE_TRICKS:
                return gcs[LevelsManager.getLevelNb()].GetComponent<TricksList>().GetObjectives(challengeNb);
            case GAME_TYPE.PUMP_AND_TRACK:
                // Races.GetObjectives(int) writes challengeNb into LevelsManager.gameNb before
                // mapping it, so this call changes global state, unlike the other three branches.
                return gcs[LevelsManager.getLevelNb()].GetComponent<Races>().GetObjectives(challengeNb);
            case GAME_TYPE.RACE:
                return gcs[LevelsManager.getLevelNb()].GetComponent<Races>().GetObjectives(challengeNb);
        }
		
		return new string[3]{ string.Empty, string.Empty, string.Empty };
    }

	public string getChallengeTitle (int challengeNb) {
		string strTitle = string.Empty;
		
		switch (LevelsManager.gameType) {
            case GAME_TYPE.COLLECT_BIKE_LETTERS:
                strTitle = gcs[LevelsManager.getLevelNb()].GetComponent<CollectBike>().GetTitle(challengeNb);
				break;
            case GAME_TYPE.FREESTYLE_POINTS:
                strTitle = gcs[LevelsManager.getLevelNb()].GetComponent<Freestyle>().GetTitle(challengeNb);
				break;
            case GAME_TYPE.FREESTYLE_TRICKS:
                strTitle = gcs[LevelsManager.getLevelNb()].GetComponent<TricksList>().GetTitle(challengeNb);
				break;
            case GAME_TYPE.PUMP_AND_TRACK:
                strTitle = gcs[LevelsManager.getLevelNb()].GetComponent<Races>().GetTitle(challengeNb);
				break;
            case GAME_TYPE.RACE:
                strTitle = gcs[LevelsManager.getLevelNb()].GetComponent<Races>().GetTitle(challengeNb);
				break;
			default:
				strTitle = string.Empty;
				break;
        }
		
		// The dashes are added even to an empty title, giving "---  ---".
		return "--- " + strTitle + " ---";
	}
}
