using UnityEngine;

/// <summary>
/// Base of Suspension: the joint along which the wheel travels.
/// </summary>
public class Suspension2D : MonoBehaviour {
	public ConfigurableJoint suspensionJoint;
}
