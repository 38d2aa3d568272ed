using UnityEngine;

// The transmission that carries the truck once "TransmissionMove" is posted (inMoving).
public class TransmissionControl : MonoBehaviour
{
    private static TransmissionControl _Instance = null;

    public bool inMoving;

    public static TransmissionControl GetInstance()
    {
        if (_Instance == null)
        {
            _Instance = new GameObject("TransmissionControl").AddComponent<TransmissionControl>();
        }
        return _Instance;
    }

    void Awake()
    {
        _Instance = this;
    }
}
