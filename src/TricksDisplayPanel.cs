using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Freestyle HUD: lists the tricks under way with their points so far, and banks a trick's points
/// with Freestyle.addPoint when it ends.
/// </summary>
public class TricksDisplayPanel : MonoBehaviour {

	public Freestyle freestyle;
	public dfLabel tricksLabel;

	private List<TRICK> tricks = new List<TRICK>();
	private Dictionary<TRICK, float> heldTimes = new Dictionary<TRICK, float>();

	public void addFigure (TRICK _t) {
		if (!tricks.Contains(_t)) {
			tricks.Add(_t);
			heldTimes[_t] = 0;
		}
		UpdateUI();
	}

	/// <summary>
	/// Called for each frame the trick is held.
	/// </summary>
	public void UpdateTrickPoints (TRICK _t) {
		addFigure(_t);
		heldTimes[_t] += Time.deltaTime;
		UpdateUI();
	}

	/// <summary>
	/// _d is the time the manual has lasted so far.
	/// </summary>
	public void UpdateManualPoints (float _d) {
		addFigure(TRICK.MANUAL);
		heldTimes[TRICK.MANUAL] = _d;
		UpdateUI();
	}

	public void setTrickTerminated (TRICK _t) {
		if (tricks.Contains(_t)) {
			freestyle.addPoint(getPoints(_t));
			tricks.Remove(_t);
			UpdateUI();
		}
	}

	/// <summary>
	/// Drops the tricks under way without their points, as after a fall.
	/// </summary>
	public void resetAllTricks () {
		tricks.Clear();
		UpdateUI();
	}

	/// <summary>
	/// A held trick earns its points plus its points per second held; a manual earns the manual's
	/// points for each second.
	/// </summary>
	private int getPoints (TRICK _t) {
		if (_t == TRICK.MANUAL) {
			return (int)Mathf.Round(Freestyle.getTrickPoints(TRICK.MANUAL) * heldTimes[_t]);
		}
		return Freestyle.getTrickPoints(_t) + (int)Mathf.Round(Freestyle.getTrickPointsPerSecond(_t) * heldTimes[_t]);
	}

	private void UpdateUI () {
		string strTo = string.Empty;
		for (int i = 0; i < tricks.Count; i++) {
			strTo += TricksList.GetTrickName(tricks[i]) + " " + getPoints(tricks[i]).ToString();
			if (i < tricks.Count - 1) {
				strTo += "\n";
			}
		}
		tricksLabel.Text = strTo;
	}
}
