/*
 * Marker component that LevelMap searches for; both gizmo callbacks route to DrawGizmos with a
 * flag for selection.
 */
using UnityEngine;
using DG.Tweening;
using ExtensityMethodLibrary;

public class MotorMissionPoint : MonoBehaviour {

    public MotorMissionPoint()
    {
        
    }

    private void OnDrawGizmos()
    {
        DrawGizmos(false);
    }

    private void OnDrawGizmosSelected()
    {
        DrawGizmos(true);
    }

    void DrawGizmos(bool selected)
    {
        
    }
}
