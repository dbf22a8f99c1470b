using UnityEngine;

/// <summary>
/// Sees the tricks that no button asks for on the current rider: a full backward turn of the bike
/// in the air is a flip, and riding on the back wheel alone is a manual.
/// </summary>
public class TricksManager : MonoBehaviour {

	/// <summary>
	/// Seconds on the back wheel alone before it counts as a manual.
	/// </summary>
	public float minManualTime = 0.5f;

	/// <summary>
	/// Degrees of turn that count as a full turn: angles read back from a rotation are not exact.
	/// </summary>
	public float fullTurn = 359.0f;

	private float turn;
	private float lastAngle;
	private bool hasLastAngle = false;
	private float manualTime;

	/// <summary>
	/// The rider goes toward +x, so a backward turn grows the bike's angle about z.
	/// </summary>
	void Update () {
		GameController gc = GetComponent<GameController>();
		V2DInputController bike = gc.getBikeIC();
		if (bike == null || gc.getIsPilotKO()) {
			return;
		}

		bool backOnGround = bike.backWheel.getIsColliding();
		bool frontOnGround = bike.frontWheel.getIsColliding();
		float angle = bike.transform.eulerAngles.z;

		if (backOnGround || frontOnGround) {
			turn = 0;
		} else if (hasLastAngle) {
			turn += Mathf.DeltaAngle(lastAngle, angle);
			if (turn >= fullTurn) {
				turn -= 360.0f;
				GetComponent<Freestyle>().handleBackFlip();
				GetComponent<TricksList>().popTrick(TRICK.FLIP);
			}
		}
		lastAngle = angle;
		hasLastAngle = true;

		if (backOnGround && !frontOnGround) {
			manualTime += Time.deltaTime;
			if (manualTime >= minManualTime) {
				GetComponent<Freestyle>().updateManualTrick(manualTime);
			}
		} else {
			if (manualTime >= minManualTime) {
				GetComponent<Freestyle>().setTrickTerminated(TRICK.MANUAL);
				GetComponent<TricksList>().popTrick(TRICK.MANUAL);
			}
			manualTime = 0;
		}
	}

	/// <summary>
	/// Forgets a turn or a manual under way, for a new rider.
	/// </summary>
	public void Reset () {
		turn = 0;
		manualTime = 0;
		hasLastAngle = false;
	}
}
