using UnityEngine;

/// <summary>
/// The end-of-challenge panel: the medal won and the coins won.
/// </summary>
public class EndOfChallengePanel : MonoBehaviour {

	public dfSprite goldMedal;
	public dfSprite silverMedal;
	public dfSprite bronzeMedal;
	public dfLabel amountLabel;

	/// <summary>
	/// 3 gold, 2 silver, 1 bronze, 0 none.
	/// </summary>
	public void setMedal (int _medal) {
		showIf(goldMedal, _medal == 3);
		showIf(silverMedal, _medal == 2);
		showIf(bronzeMedal, _medal == 1);
	}

	public void setAmount (int _amount) {
		amountLabel.Text = _amount.ToString() + "$";
	}

	private static void showIf (dfSprite _sprite, bool _show) {
		if (_show) {
			_sprite.Show();
		} else {
			_sprite.Hide();
		}
	}
}
