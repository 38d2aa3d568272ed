using UnityEngine;

public static class SetGroundPosition
{
    // The ground under position (a ray down from offset above it); position itself where nothing is hit.
    public static Vector3 GetGroundPosition(Vector3 position, float offset, LayerMask layer)
    {
        RaycastHit hit;
        if (Physics.Raycast(position + Vector3.up * offset, Vector3.down, out hit, Mathf.Infinity, layer))
        {
            return hit.point;
        }
        return position;
    }
}
