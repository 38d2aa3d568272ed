/*
 * Measures how long a "TriggerPatking" collider keeps overlapping this cube, and remembers its
 * rigidbody's object.
 */
using UnityEngine;

public class StopCube : MonoBehaviour {

    [HideInInspector]
    public float time;
    public GameObject hitObject;
	// Use this for initialization
    void Awake()
    {
    }
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "TriggerPatking")
        {
            hitObject = other.attachedRigidbody.gameObject;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "TriggerPatking")
        {
            // OnTriggerStay runs once per physics step, so adding fixedDeltaTime yields seconds
            // overlapped.
            time += Time.fixedDeltaTime;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "TriggerPatking")
        {
            // Leaving resets the timer, but hitObject keeps its last value.
            time = 0;
        }
    }
}
