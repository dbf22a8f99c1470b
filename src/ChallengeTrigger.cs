using UnityEngine;

/// <summary>
/// On a start line, a finish line or a letter of a challenge config: the rider entering it starts
/// or ends the challenge, or collects the letter named by this object's name.
/// </summary>
public class ChallengeTrigger : MonoBehaviour {

	public enum TRIGGER_TYPE {
		START_LINE,
		FINISH_LINE,
		LETTER
	}

	public TRIGGER_TYPE type;
	public GameController gc;

	/// <summary>
	/// The rider's parts are tagged "Bike" and "Player"; anything else entering is ignored.
	/// </summary>
	void OnTriggerEnter (Collider _other) {
		if (_other.tag != "Bike" && _other.tag != "Player") {
			return;
		}
		switch (type) {
			case TRIGGER_TYPE.START_LINE: gc.StartLineCrossed(); break;
			case TRIGGER_TYPE.FINISH_LINE:
				if (!gc.IsChallengeFinished()) {
					gc.FinishLineCrossed();
				}
				break;
			case TRIGGER_TYPE.LETTER: gc.GetComponent<CollectBike>().Collect(gameObject.name); break;
		}
	}
}
