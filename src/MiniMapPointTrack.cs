/*
 * Keeps a UI element over a mini map marker. At Start it finds the scene's MiniMap and picks a
 * point by type and an optional name keyword. It then moves currentTransform onto that point's UI
 * position, every frame when alwayTrack is set or once otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPointTrack : MonoBehaviour {

    public string keyWord;
    public MiniMapPoint.MiniPointType targetMapType;
    public bool alwayTrack;
    public MiniMap sceneMiniMap;
    public MiniMapPoint targetMiniMapPoint;

    public RectTransform currentTransform;

    public Vector3 targetPosition;

    void Start () {
        sceneMiniMap = FindObjectOfType<MiniMap>();
        TrackMapPoint();
    }
	
	void Update () {
        if(alwayTrack)
        {
            TrackMapPoint();
        }
    }

    public void TrackMapPoint()
    {
        if(sceneMiniMap == null)
        {
            return;
        }

        if(targetMiniMapPoint == null)
        {
            for (int i = 0; i < sceneMiniMap.points.Count; i++)
            {
                if(sceneMiniMap.points[i].type == targetMapType)
                {
                    // An empty keyWord accepts any name. The loop doesn't stop at a match, so the
                    // last matching point wins, and the search only runs again while nothing is
                    // cached.
                    if(string.IsNullOrEmpty(keyWord) || sceneMiniMap.points[i].gameObject.name.Contains(keyWord))
                    {
                        targetMiniMapPoint = sceneMiniMap.points[i];
                    }
                    
                }
            }
        }
        
        if(targetMiniMapPoint != null)
        {
            
            targetPosition = targetMiniMapPoint.inMiniMapUI.rectTransform.position;
            targetPosition.z = currentTransform.position.z;
            currentTransform.position = targetPosition;
        }
        
    }
}
