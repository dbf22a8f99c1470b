/*
 * Turns a store sku into the text the popup shows; an sku not matched below is shown as it stands,
 * after "Bought: ".
 */
using UnityEngine;

/// <summary>
/// The popup that says what was just bought.
/// </summary>
public class InAppBuyOkPopup : MonoBehaviour {

	public dfLabel itemLabel;

	public void setItem (string _sku) {
		string item = _sku;
		switch (_sku) {
			case GPaymnetManagerExample.GET_750: item = "750 coins"; break;
			case GPaymnetManagerExample.GET_1000: item = "1000 coins"; break;
			case GPaymnetManagerExample.GET_1500: item = "1500 coins"; break;
			case GPaymnetManagerExample.REMOVE_ADS: item = "No more ads"; break;
		}
		itemLabel.Text = "Bought: " + item;
	}
}
