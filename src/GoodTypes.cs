using UnityEngine;

// The kind of a good (the item a worker carries).
public class GoodTypes : MonoBehaviour
{
    public int typeIndex;
}
