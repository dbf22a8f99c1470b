using UnityEngine;

/// <summary>
/// Base of BikeControl: drives the back wheel with a torque, locks the wheels to brake and turns
/// the body by a torque about z to lean. The torques are applied in each physics step.
/// </summary>
public class Vehicle2D : MonoBehaviour {

	public Transform COM;

	/// <summary>
	/// Torque about z for a full lean, SetTilt(1).
	/// </summary>
	public float tiltTorque = 1.0f;

	protected Vehicle2DParts parts;

	private Wheel2D drivenWheel;
	private float torque;
	private float tilt;

	public virtual void Start () {
		parts = GetComponent<Vehicle2DParts>();
		drivenWheel = parts.GetWheelByName("BackWheel");
	}

	/// <summary>
	/// The rider goes toward +x, so a wheel turning forward and a body leaning to the front both
	/// turn about -z.
	/// </summary>
	public virtual void FixedUpdate () {
		drivenWheel.rigidbody.AddTorque(0.0f, 0.0f, -torque);
		rigidbody.AddTorque(0.0f, 0.0f, -tilt * tiltTorque);
	}

	public void SetTorque(float _torque){
		torque = _torque;
	}

	public void StepOnBrake(){
		LockWheels(true);
	}

	public void ReleaseWheels(){
		LockWheels(false);
	}

	public void SetTilt(float _tilt){
		tilt = _tilt;
	}

	private void LockWheels(bool _locked){
		foreach(Wheel2D w in GetComponentsInChildren<Wheel2D>()){
			w.rigidbody.freezeRotation = _locked;
		}
	}
}
