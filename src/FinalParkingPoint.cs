/*
 * Deactivates this parking point once both cubes have exceeded stopTime, the user car lies within
 * offset_x of the point sideways, and cube02's hit object matches the point's yaw within 20
 * degrees.
 */
using UnityEngine;

public class FinalParkingPoint : ParkingPointBase {

	public FinalParkingPoint() {
    }
    void Awake()
    {
        base.Awake();
    }
	void Start () {
        base.Start();
	}
	
	// Update is called once per frame
	void Update () {
        if (isActive && cube01.time > stopTime && cube02.time > stopTime)
        {
            if (Mathf.Abs(CarParkGameRule.instanse.userCar.transform.InverseTransformPoint(mTransform.position).x) < offset_x)
            {
                float angle = Mathf.Abs(mTransform.eulerAngles.y - cube02.hitObject.transform.eulerAngles.y);
                // Yaw wraps at 360, so 355 minus 10 gives 345, which is 15 degrees off and passes
                // through the >340 branch.
                if (angle < 20 || angle > 340)
                {
                    isActive = false;
                }
            }
        }
	}
}
