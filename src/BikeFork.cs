/*
 * Keeps the fork at a fixed local offset from the suspension, measured once in Start, so the fork
 * follows the suspension's travel every frame.
 */
using UnityEngine;

public class BikeFork : MonoBehaviour {
	
	public GameObject fork;
	public GameObject suspension;
	
	private Vector3 forkOffset;
	
	void Start () {
		
		forkOffset = fork.transform.localPosition - suspension.transform.localPosition;
		
	}
	
	void Update () {
		fork.transform.localPosition = suspension.transform.localPosition + forkOffset;
	}
	
}
