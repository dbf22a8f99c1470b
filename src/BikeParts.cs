/*
 * Finds the bike's suspensions and wheels among child components in Awake and sorts them by their
 * type field into forward and back slots, which the read-only properties expose. If several
 * children share a type, the last one found wins; a missing type leaves its slot null.
 */
using UnityEngine;

public class BikeParts : Vehicle2DParts {
	
	private Suspension _backSuspension;
	private Suspension _forwardSuspension;

	private Wheel _backWheel;
	private Wheel _forwardWheel;
	
	void Awake(){
		Suspension[] sarr = GetComponentsInChildren<Suspension>();
		foreach(Suspension s in sarr){
			if(s.type == SuspensionType.FORWARD) _forwardSuspension = s;
			if(s.type == SuspensionType.BACK) _backSuspension = s;	
		}
		
		Wheel[] warr = GetComponentsInChildren<Wheel>();
		foreach(Wheel w in warr){
			if(w.type == WheelType.FORWARD) _forwardWheel = w;
			if(w.type == WheelType.BACK)  _backWheel = w;
		}		
	}

	/// <summary>
	/// Replaces the wheels found in Awake; the suspensions are left as found.
	/// </summary>
	public void RegisterWheels(Wheel forward, Wheel back){
		_backWheel = back;
		_forwardWheel = forward;
	}
	
	public Suspension backdSuspension{
		get{ 
			return _backSuspension;
		}
	}
	
	public Suspension forwardSuspension{
		get{ 
			return _forwardSuspension;
		}
	}
	
	public Wheel backWheel{
		get{ 
			return _backWheel;
		}
	}
	
	public Wheel forwardWheel{
		get{ 
			return _forwardWheel;
		}
	}



}
