/*
 * Boards or leaves the linked car: V (only while something is inside the trigger) or C starts a
 * fade that calls DoRide or DoUnRide by name, which set the car's VehicleControl.isCanUse and post
 * RideCar or UnRideCar carrying this trigger.
 */
using UnityEngine;
using System.Collections;

public class GoUpTriger : MonoBehaviour {
	public GameObject car;
	public bool havePeople = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (havePeople && Input.GetKeyDown (KeyCode.V)) {
			FadeEffect.DoFade (1f, this.gameObject, "DoRide", 0.5f);
			MasterAudio.PlaySound("Ride",1f,null,0,null);
		}
		// Unlike V, C is not gated by havePeople.
		if (Input.GetKeyDown (KeyCode.C)) {
			FadeEffect.DoFade (1f, this.gameObject, "DoUnRide", 0.5f);
			MasterAudio.PlaySound("Ride",1f,null,0,null);
		}
	}
	void DoUnRide(){
		Hashtable data = new Hashtable();
		data.Add ("RideCar", this);
		car.GetComponent<VehicleControl> ().isCanUse = false;
		NotificationCenter.DefaultCenter.PostNotification (this, "UnRideCar", data);
	}
	void DoRide(){
		car.GetComponent<VehicleControl> ().isCanUse = true;
		Hashtable data = new Hashtable();
		data.Add ("RideCar", this);
		NotificationCenter.DefaultCenter.PostNotification (this, "RideCar", data);
	}
	void OnTriggerEnter(Collider other){
		havePeople = true;
	}
	/// <summary>
	/// Any collider leaving clears the flag, even if another is still inside.
	/// </summary>
	void OnTriggerExit(Collider other){
		havePeople = false;
	}
}
