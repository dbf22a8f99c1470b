/*
 * Shows the vehicle named by the static v2D at spawnPoint and offers a row of buttons that change
 * v2D and reload the current level. Because v2D is static it keeps its value across the reload, so
 * Awake in the new scene acts on the choice. Every Show method hides all five vehicles first,
 * leaving one active.
 */
using UnityEngine;

public class VehicleChoose : MonoBehaviour {
	
	public GameObject Coupe;
	public GameObject PickUp;
	public GameObject BigFoot;
	public GameObject Moto;
	public GameObject Bike;
	
	public GameObject spawnPoint;
	
	/// <summary>
	/// Static so it outlives LoadLevel; ShowBike is the value until a button changes it.
	/// </summary>
	public static string v2D = "ShowBike";
	
	void Awake(){
		if(v2D == "ShowCoupe"){
			ShowCoupe();
		}
		if(v2D == "ShowPickUp"){
			ShowPickUp();
		}
		if(v2D == "ShowBigFoot"){
			ShowBigFoot();
		}
		if(v2D == "ShowMoto"){
			ShowMoto();
		}
		if(v2D == "ShowBike"){
			ShowBike();
		}
		// Activates four vehicles without hiding others or moving them to the spawn point; Bike
		// keeps whatever state the scene gives it.
		if(v2D == "Insane"){
			Coupe.SetActive(true);
			PickUp.SetActive(true);
			BigFoot.SetActive(true);
			Moto.SetActive(true);
			
		}
	}
	
	void OnGUI(){
		// First button sits 10 px from the left and 50 px above the bottom, 110 by 40.
		Rect buttonRect = new Rect(10,Screen.height - 50,110,40);
		
		// Each button moves 130 px right, a 20 px gap, so the six start at x 10, 140, 270, 400,
		// 530 and 660.
		float offset = 130f;
		
		if(GUI.Button(buttonRect, "Coupe")){
			v2D = "ShowCoupe";
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		buttonRect.x += offset;
		
		if(GUI.Button(buttonRect, "PickUp")){	
			v2D = "ShowPickUp";
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		buttonRect.x += offset;
		
		if(GUI.Button(buttonRect, "Big Foot")){	
			v2D = "ShowBigFoot";
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		buttonRect.x += offset;
		
		if(GUI.Button(buttonRect, "Moto")){	
			v2D = "ShowMoto";
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		buttonRect.x += offset;
		
		if(GUI.Button(buttonRect, "Bike")){	
			v2D = "ShowBike";
			Application.LoadLevel(Application.loadedLevelName);
		}
		
		buttonRect.x += offset;
		
		if(GUI.Button(buttonRect, "Challenge :)")){	
			v2D = "Insane";
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	/// <summary>
	/// Deactivates all five vehicle objects; the Show methods call it before enabling one.
	/// </summary>
	public void disableAll(){
		Coupe.SetActive(false);
		PickUp.SetActive(false);
		BigFoot.SetActive(false);
		Moto.SetActive(false);
		Bike.SetActive(false);
	}
	
	private void ShowCoupe(){
		disableAll();
		Coupe.SetActive(true);
		Coupe.transform.position = spawnPoint.transform.position;
	}
	
	private void ShowPickUp(){
		disableAll();
		PickUp.SetActive(true);
		PickUp.transform.position = spawnPoint.transform.position;
	}
	
	private void ShowBigFoot(){
		disableAll();
		BigFoot.SetActive(true);
		BigFoot.transform.position = spawnPoint.transform.position;
	}
	
	private void ShowBike(){
		disableAll();
		Bike.SetActive(true);
		Bike.transform.position = spawnPoint.transform.position;
	}
	
	
	private void ShowMoto(){
		disableAll();
		Moto.SetActive(true);
		Moto.transform.position = spawnPoint.transform.position;
	}
}
