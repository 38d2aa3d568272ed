using UnityEngine;

// The level's traffic centre: the player's truck it keeps traffic around.
public class TrafficCtrlCenter : MonoBehaviour
{
    public Transform playerTarget;
}
