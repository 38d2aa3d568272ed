using UnityEngine;

// Marks a wheel collider of VehicleControl.
public class WheelColliderInfo : MonoBehaviour
{
}
