/*
 * Enters or leaves a car. V while something is inside the trigger fades into DoRide, and C at any
 * time fades into DoUnRide. Each sets VehicleControl.isCanUse and posts RideCar or UnRideCar with
 * itself under the key RideCar.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class RideTriger : MonoBehaviour {
    public GameObject car;
    public bool havePeople;
	// Use this for initialization
    void Start() {

    }
	// Update is called once per frame
	void Update () {
        if (havePeople && Input.GetKeyDown(KeyCode.V))
        {
            // DoRide and DoUnRide are referenced in this file only by these strings.
            FadeEffect.DoFade(1, gameObject, "DoRide", 0.5f);
            MasterAudio.PlaySound("Ride");
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            FadeEffect.DoFade(1, gameObject, "DoUnRide", 0.5f);
            MasterAudio.PlaySound("Ride");
        }
	}
    private void DoUnRide()
    {
        Hashtable temTable = new Hashtable();
        temTable.Add("RideCar", this);
        if (car.GetComponent<VehicleControl>())
        {
            car.GetComponent<VehicleControl>().isCanUse = false;
        }
        NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", temTable);
    }
    private void DoRide()
    {
        car.GetComponent<VehicleControl>().isCanUse = true;
        Hashtable temTable = new Hashtable();
        temTable.Add("RideCar", this);
        NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", temTable);
    }
    void OnTriggerEnter(Collider other)
    {
        // Any collider sets the flag and any exit clears it, with no tag check or count.
        havePeople = true;
    }
    void OnTriggerExit(Collider other)
    {
        havePeople = false;
    }
}
