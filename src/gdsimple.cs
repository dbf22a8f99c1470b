/*
 * Writes CritV.ggmdbz's value into this object's label whenever the control is shown or refreshed.
 */
using UnityEngine;

public class gdsimple : MonoBehaviour {
	
	public void OnControlShown ()
	{
		RefreshD();
	}
	
	public void RefreshD () {
		GetComponent<dfLabel>().Text = CritV.ggmdbz().ToString();
	}
}
