using System.Collections.Generic;
using UnityEngine;

// The level's mini map: the points shown on it.
public class MiniMap : MonoBehaviour
{
    public List<MiniMapPoint> points = new List<MiniMapPoint>();
}
