/*
 * Drives a wheeled Rigidbody: the public On... methods and SteeringAngle only store input state,
 * and each Update turns that state into motor, brake and steer values on the wheel colliders, caps
 * speed and animates the wheel meshes. Start records the starting transform and adds a
 * WheelColliderInfo to every wheel collider.
 */
using UnityEngine;

public class VehicleControl : MonoBehaviour {

	public WheelCollider[] steeringWheels;
	public WheelCollider[] capstanWheels;
	public WheelCollider[] allWheels;
	public GameObject[] wheelObjects;
	public float brakeTorque;
	public float normalBrakeTorque;
	public float motorTorque;
	public float steeringAngleSpeed = 30;
	public float maxSpeed = 60;
	public float maxSteeringAngle;
	public float currentAngle;
	public float targetAngle;
	public int acceleratorDir;
	public bool isAcceleratorDown;
	public bool isBrakeDown;
	public bool isCanUse;

	public Vector3 initPosition;

	public Quaternion initRotation;

	public Vector3 initScale;

	// Use this for initialization
	void Start () {
		initPosition = transform.position;
		initRotation = transform.rotation;
		initScale = transform.localScale;
		for (int i = 0; i < allWheels.Length; i ++) {
			allWheels[i].gameObject.AddComponent<WheelColliderInfo>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 0, 0);
        if (isAcceleratorDown)
        {
            for (int i = 0; i < capstanWheels.Length; i++)
            {
                // acceleratorDir sets the sign, so OnAcceleratorDown(-1) gives reverse torque.
                capstanWheels[i].motorTorque = motorTorque * acceleratorDir;
            }
        }
        else
        {
            for (int i = 0; i < capstanWheels.Length; i++)
            {
                capstanWheels[i].motorTorque = 0;
            }
        }

        if(isBrakeDown)
        {
            for (int i = 0; i < allWheels.Length; i++)
            {
                allWheels[i].brakeTorque = brakeTorque;
            }
        }
        else
        {
            for (int i = 0; i < allWheels.Length; i++)
            {
                // When the brake is not held, every wheel still gets normalBrakeTorque rather than
                // zero.
                allWheels[i].brakeTorque = normalBrakeTorque;
            }
        }
		// Steering eases toward the target; at 30 degrees per second and 60 fps it moves 0.5
		// degrees per frame.
		currentAngle = Mathf.MoveTowards (currentAngle, targetAngle, steeringAngleSpeed * Time.deltaTime);
		for (int i = 0; i < steeringWheels.Length; i ++) {
			steeringWheels[i].steerAngle = currentAngle;
		}
		// Direction is kept and only the magnitude is clamped, so a speed of 80 becomes 60.
		if (GetComponent<Rigidbody> ().velocity.magnitude > maxSpeed) {
			GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity.normalized * maxSpeed;
		}
		Vector3 result = Vector3.zero;
		// Meshes pair with colliders by index, stopping at the shorter array.
		for (int i = 0; i < allWheels.Length && i < wheelObjects.Length; i ++) {
			result = wheelObjects[i].transform.localRotation.eulerAngles;
			result.y = allWheels[i].steerAngle;
			wheelObjects[i].transform.localRotation = Quaternion.Euler(result);
			// rpm / 60 * 360 is degrees per second; 120 rpm turns the mesh 12 degrees per frame at
			// 60 fps.
			wheelObjects[i].transform.Rotate (Vector3.right * allWheels [i].rpm / 60 * 360 * Time.deltaTime);
		}
	}

	public void OnAcceleratorDown(int dir = 1){
		acceleratorDir = dir;
		isAcceleratorDown = true;
	}

	public void OnAcceleratorUp(){
		isAcceleratorDown = false;
		acceleratorDir = 0;
	}

	public void OnBrakeDown(){
		isBrakeDown = true;
	}

	public void OnBrakeUp(){
		isBrakeDown = false;
	}

	public void SteeringAngle(float value){
		// value scales maxSteeringAngle, so 0.5 with a 30 degree maximum targets 15 degrees.
		targetAngle = value * maxSteeringAngle;
	}

	public void ResetVehicle(){
		Application.LoadLevel (Application.loadedLevelName);
	}
}
