/*
 * Holds a parking spot's two stop cubes and caches its transform in Awake.
 */
using UnityEngine;

public class ParkingPointBase : MonoBehaviour
{
    public bool isActive;
    public StopCube cube01;
    public StopCube cube02;

    public float stopTime = 0.3f;
    public float offset_x=0.4f;
    public bool isShowCube = false;
    [HideInInspector]
    public Transform mTransform;

    public void Awake()
    {
        mTransform = gameObject.transform;
    }

    public void Start()
    {
        // Only the mesh renderers are turned off, so the cubes' trigger colliders keep working
        // while unseen.
        if (!isShowCube)
        {
            cube01.GetComponent<MeshRenderer>().enabled = false;
            cube02.GetComponent<MeshRenderer>().enabled = false;
        }
    }
}
