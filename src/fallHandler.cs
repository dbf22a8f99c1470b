using UnityEngine;

/// <summary>
/// When the rider falls, a ragdoll takes the pilot's place and the GameController is told, once
/// per rider.
/// </summary>
public class fallHandler : MonoBehaviour {

	public Transform ragdollPrefab;
	public GameObject pilot;

	private GameController gc;
	private Transform ragdoll;
	private bool hasFallen = false;

	public void setGC(GameController _gc){
		gc = _gc;
	}

	public void handleFalling(){
		if(hasFallen) return;
		hasFallen = true;
		ragdoll = Instantiate(ragdollPrefab, pilot.transform.position, pilot.transform.rotation) as Transform;
		pilot.SetActive(false);
		gc.HandlePilotFalling();
	}

	public void destroyRagdoll(){
		if(ragdoll != null){
			Destroy(ragdoll.gameObject);
		}
	}
}
