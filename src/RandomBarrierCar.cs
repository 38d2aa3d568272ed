using UnityEngine;

// A barrier car prefab of the level map, by kind.
public class RandomBarrierCar : MonoBehaviour
{
    public BarrierCarType carType;
}
