using UnityEngine;

/// <summary>
/// Base of Wheel: its contact with the ground, set by the collision messages, and how far its
/// suspension is compressed.
/// </summary>
public class Wheel2D : MonoBehaviour {

	public Suspension2D suspension;

	public bool isColliding;
	public bool isOkForRespawn;

	private Vector3 suspensionRestPosition;

	void Awake(){
		suspensionRestPosition = suspension.suspensionJoint.transform.localPosition;
	}

	public bool getIsColliding(){
		return isColliding;
	}

	/// <summary>
	/// 0 at rest to 100 at full travel: how far the suspension joint has moved from its rest
	/// position, over the joint's travel.
	/// </summary>
	public int suspensionCompressionPercentage{
		get{
			ConfigurableJoint joint = suspension.suspensionJoint;
			float moved = (joint.transform.localPosition - suspensionRestPosition).magnitude;
			return (int)Mathf.Round(Mathf.Clamp01(moved / joint.linearLimit.limit) * 100.0f);
		}
	}
}
