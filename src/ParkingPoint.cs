using UnityEngine;

public class ParkingPoint : ParkingPointBase {

    public ParkingPoint()
    {
        
    }
    void Start()
    {
        base.Start();
        Debug.Log(mTransform);
    }

	// Update is called once per frame
	void Update () {
	}
}
