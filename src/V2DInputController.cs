/*
 * Turns input into Vehicle2D calls: a stored lean applied every physics step, torque gated by
 * back-wheel contact and an EnergyManager, and brake calls latched so each is sent once per
 * change.
 */
using UnityEngine;

public class V2DInputController : MonoBehaviour {
	private float lean;

	private Vehicle2D _vehicle;

	public Wheel2D backWheel;
	public Wheel2D frontWheel;

	private bool isBraking = false;

	public void SetLeanControl(float _lv){
		lean = _lv;
	}

	public bool Accelerate(float _power, EnergyManager _em){
		// Zero and negative power count as not accelerating and are passed through as torque.
		bool isAccelerating = _power > 0;
		
		if(!isAccelerating){
			vehicle.SetTorque(_power);
			_em.CalledUpdate(false);
		}
		else if(backWheel.getIsColliding()){
			// Positive power needs ground under the back wheel and the energy manager's consent;
			// only this path returns true.
			if(_em.CalledUpdate(isAccelerating)){
				vehicle.SetTorque(_power);
				return true;
			}
			else
				vehicle.SetTorque(0);
		}
		else{
			// Airborne back wheel: torque is cut and the energy manager is told there is no
			// acceleration.
			vehicle.SetTorque(0);
			_em.CalledUpdate(false);
		}

		return false;
	}

	public void Brake(){
		// The flag makes repeated calls send StepOnBrake once until UnBrake runs.
		if(!isBraking){
			vehicle.StepOnBrake();
			isBraking = true;
		}
	}

	public void UnBrake(){
		if(isBraking){
			vehicle.ReleaseWheels();
			isBraking = false;
		}
	}

	public bool CanStartFigure(){
		// A figure may start only with both wheels off the ground.
		return !backWheel.getIsColliding() && !frontWheel.getIsColliding();
	}

	void FixedUpdate(){
		vehicle.SetTilt(lean);
	}

	public Vehicle2D vehicle{
		get{
			// Looked up on first use and cached.
			if(_vehicle == null){
				_vehicle = GetComponent<Vehicle2D>();
			}
			return _vehicle;
		}
	}

}
