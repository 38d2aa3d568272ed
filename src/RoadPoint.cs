/*
 * Removes a road point once the game starts, and while it exists merges an overlapping point that
 * has no next link into it.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour {

    public RoadPoint next;
    void Start()
    {
        Destroy(gameObject);
    }
    void LoadCar()
    {
    }
	// Update is called once per frame
	void Update () {
	
	}

    void OnDrawGizmos()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (next == null)
        {
            if (other.GetComponent<RoadPoint>())
            {
                // Takes over the other point's successor and then deletes that point.
                next = other.GetComponent<RoadPoint>().next;
                Destroy(other.gameObject);
            }
        }
    }
}
