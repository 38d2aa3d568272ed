using UnityEngine;
using UnityEngine.UI;

// A place shown on the mini map, with its marker image in the map's UI.
public class MiniMapPoint : MonoBehaviour
{
    public enum MiniPointType
    {
        Player,
        LoadArea,
        UnloadArea,
        FinalPoint,
    }

    public MiniPointType type;
    public Image inMiniMapUI;
}
