/*
 * Wheel2D that tracks ground contact and air time. Contact with anything not tagged Bike or Player
 * sets isColliding, and isOkForRespawn unless the surface is tagged NoRespawn. The back wheel
 * counts time in the air; landing after 0.5 s or more starts a coroutine that plays the suspension
 * sound if compression moves by more than 85 within 0.2 s.
 */
using UnityEngine;
using System.Collections;

public class Wheel : Wheel2D {
	public WheelType type;

	public GameObject source;

	public void SetUp(Suspension susp){
		// Parents the wheel to the suspension and puts it at the suspension's origin.
		transform.parent = susp.transform;
		transform.localPosition = Vector3.zero;
	}

	public BikeSounds bs;

	private bool isSuspensionIEStarted = false;

	private void OnCollisionEnter(Collision c){
		if(c.gameObject.tag != "Bike" && c.gameObject.tag != "Player"){
			isColliding = true;

			if(c.gameObject.tag != "NoRespawn"){
				isOkForRespawn = true;
			}
			else{
				isOkForRespawn = false;
			}
		}

		// The flag keeps a second watch from starting while one runs.
		if(type == WheelType.BACK && !isSuspensionIEStarted && timeInTheAir >= 0.5f){
			StartCoroutine(suspensionCompressAction());
		}

		// Any contact, Bike or Player included, resets the air timer.
		timeInTheAir = 0;
	}

	float timeInTheAir = 0;

	void Update(){
		if(type == WheelType.BACK && !isColliding){
			timeInTheAir += Time.deltaTime;
		}
	}
	
	private void OnCollisionExit(Collision c){
		if(c.gameObject.tag != "Bike" && c.gameObject.tag != "Player"){
			isColliding = false;
		}
	}

	IEnumerator suspensionCompressAction(){
		isSuspensionIEStarted = true;
		int startingPercentage = suspensionCompressionPercentage;
		float t = 0;

		// Watches for up to 0.2 s of frame time.
		while(t < 0.2f){
			if(Mathf.Abs(suspensionCompressionPercentage - startingPercentage) > 85){
				bs.PlaySuspensionSound();
				// Setting t past 0.2 ends the loop, so the sound plays at most once per landing.
				t = 1;
			}
			else{
				t += Time.deltaTime;
			}
			yield return 0;
		}

		isSuspensionIEStarted = false;

		yield return 0;
	}

	public void init(string bikeID, string wheelModel){
		
	}
}
