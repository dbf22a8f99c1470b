/*
 * Each physics step looks up the first object tagged Player and moves this object 1.4 above and 1
 * to the right of it; with no such object it stays put.
 */
using UnityEngine;

public class BikeFollowObject : MonoBehaviour {
	public Transform bikeOrPilot;

	void Start () {
	
	}
	
	void FixedUpdate () {

		GameObject tPl = GameObject.FindGameObjectWithTag("Player");

		if(tPl != null){
			Vector3 newPos = tPl.transform.position;
			newPos.y += 1.4f;
			newPos.x += 1f;
			transform.position = newPos;
		}
	}
}
