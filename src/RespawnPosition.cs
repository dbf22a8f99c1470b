using UnityEngine;

/// <summary>
/// Where the next rider starts after a fall: the spawn place at first, then the last place where
/// both wheels stood on ground that allows respawn.
/// </summary>
public class RespawnPosition : MonoBehaviour {

	private Vector3 respawnPosition;
	private Quaternion respawnRotation;
	private Wheel2D[] wheels;

	void Start(){
		respawnPosition = transform.position;
		respawnRotation = transform.rotation;
		wheels = GetComponentsInChildren<Wheel2D>();
	}

	void Update(){
		foreach(Wheel2D w in wheels){
			if(!w.isColliding || !w.isOkForRespawn) return;
		}
		respawnPosition = transform.position;
		respawnRotation = transform.rotation;
	}

	public Vector3 getRespawnPosition(){
		return respawnPosition;
	}

	public Quaternion getRespawnRotation(){
		return respawnRotation;
	}
}
