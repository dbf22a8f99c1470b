using UnityEngine;

/// <summary>
/// Base of BikeParts: finds the vehicle's wheels among its children.
/// </summary>
public class Vehicle2DParts : MonoBehaviour {

	/// <summary>
	/// The wheel whose object has that name, or null.
	/// </summary>
	public Wheel2D GetWheelByName(string _name){
		foreach(Wheel2D w in GetComponentsInChildren<Wheel2D>()){
			if(w.gameObject.name == _name) return w;
		}
		return null;
	}
}
