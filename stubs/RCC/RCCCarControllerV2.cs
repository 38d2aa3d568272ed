// Stand-in for Realistic Car Controller V2's RCCCarControllerV2: the plain state its callers read and set; speed comes from the Rigidbody.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool canControl = true;
    public float motorInput;
    public bool brakeInput;
    public float maxspeed = 220f;
    public float steerAngle = 40f;
    public float maxEngineRPM = 7000f;
    public float EngineRPM;
    public float SteeringWheenAngleDegree;
    public float SkidSoundVolume;

    public Rigidbody Rigidbody
    {
        get { return GetComponent<Rigidbody>(); }
    }

    // km/h
    public float speed
    {
        get { return Rigidbody.velocity.magnitude * 3.6f; }
    }
}
