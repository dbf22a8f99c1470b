/*
 * Bike vehicle on top of Vehicle2D. Start looks up the front and back suspension joints through
 * the wheels named ForwardWheel and BackWheel and sets the rigidbody centre of mass from COM. Each
 * physics step keeps Fork at its starting offset from the front joint and aims backFork at the
 * back joint, as BikeBackForkMod does.
 */
using UnityEngine;

[RequireComponent (typeof(BikeParts))]
public class BikeControl : Vehicle2D{

	public float force;

	public Transform Fork;
	private Vector3 forkOffset;
	public Transform backFork;
	private ConfigurableJoint forwardSuspension;
	private ConfigurableJoint backSuspension;

	public GameObject source;

	public float accelerationFallOf = 0.3f;

	public float BackForkXModifayer = 160;

	public override void Start () {
		base.Start();

		forwardSuspension = parts.GetWheelByName("ForwardWheel").suspension.suspensionJoint;
		backSuspension = parts.GetWheelByName("BackWheel").suspension.suspensionJoint;

		if(Fork != null){
			// Measured once, so the fork keeps this offset as the suspension travels.
			forkOffset = Fork.localPosition - forwardSuspension.transform.localPosition;
		}

		this.rigidbody.centerOfMass = COM.localPosition;
	}

	void SetpOnGasForward(){
		ReleaseWheels();
	}

	void SetpOnGasBack(){
		ReleaseWheels();
	}

	public float minTorgue{
		get{
			// Ten percent of force; force 50 gives 5.
			return force * 0.1f;
		}
	}

	public float maxTorgue{
		get{
			return force;
		}
		set{
			force = value;
		}
	}

	public override void FixedUpdate () {
		// The base step runs before the fork parts are posed.
		base.FixedUpdate();

		if(Fork != null){
			Fork.localPosition = forwardSuspension.transform.localPosition + forkOffset;
		}

		if(backFork != null){
			backFork.LookAt(backSuspension.transform);
			Vector3 newRot = backFork.localRotation.eulerAngles;
			newRot.z = 0;
			newRot.x += BackForkXModifayer;
			backFork.localRotation = Quaternion.Euler(newRot);
			backFork.Rotate(new Vector3 (0.0f, 0.0f, 1.0f), 180.0f);
		}
	}
}
