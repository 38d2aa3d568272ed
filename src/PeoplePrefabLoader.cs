using UnityEngine;

// The level map's loader of people prefabs.
public class PeoplePrefabLoader : MonoBehaviour
{
}
