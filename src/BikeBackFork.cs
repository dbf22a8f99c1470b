/*
 * Each frame aims the fork at the suspension, then zeroes its local Z angle so it does not roll.
 */
using UnityEngine;

public class BikeBackFork : MonoBehaviour {

	public GameObject fork;
	public GameObject suspension;
	
	void Update () {
		fork.transform.LookAt(suspension.transform);
		
		Vector3 newRot = fork.transform.localRotation.eulerAngles;
		newRot.z = 0;
		fork.transform.localRotation = Quaternion.Euler(newRot);
	}
}
