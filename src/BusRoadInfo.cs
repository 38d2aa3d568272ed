using System.Collections.Generic;
using UnityEngine;

// On the truck's "ParkCube": the workers' walk points, from outside the door to inside the truck.
public class BusRoadInfo : MonoBehaviour
{
    public Transform[] walkPoints;

    public List<Transform> GetwalkPath()
    {
        return new List<Transform>(walkPoints);
    }

    // From inside the truck out of the door, then to finalPosition.
    public List<Transform> GetwalkOffPath(Transform finalPosition)
    {
        List<Transform> path = new List<Transform>(walkPoints);
        path.Reverse();
        path.Add(finalPosition);
        return path;
    }
}
