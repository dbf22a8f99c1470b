/*
 * Each frame aims the back fork at the suspension, zeroes its local Z angle, adds
 * BackForkXModifayer degrees on X and spins it 180 degrees about its own Z; nothing happens while
 * backFork is unset.
 */
using UnityEngine;

public class BikeBackForkMod : MonoBehaviour {

	public Transform backFork;
	public GameObject suspension;
	
	public float BackForkXModifayer = 160;
	
	void Update () {
		if(backFork != null){
			backFork.LookAt(suspension.transform);
			Vector3 newRot = backFork.localRotation.eulerAngles;
			newRot.z = 0;
			newRot.x += BackForkXModifayer;
			backFork.localRotation = Quaternion.Euler(newRot);
			backFork.Rotate(new Vector3 (0.0f, 0.0f, 1.0f), 180.0f);
		}
	}
}
