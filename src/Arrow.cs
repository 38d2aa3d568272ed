/*
 * Points a flattened arrow at a target while riding along with the player at a local offset, and
 * hides the arrow once it is close enough. The player is looked up shortly after Awake, so until
 * then the arrow keeps its own position.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
    public Transform target;
    public Transform followtarget;
    float height = 1.24f;
    public Vector3 offset=Vector3.zero;

    void Awake()
    {
        // Moves the arrow out from under its current root, to the root's own parent, so it no
        // longer inherits the root's transform.
        transform.parent = transform.root.parent;
        Invoke("GetPlayer", 0.1f);
    }
    void GetPlayer()
    {
        followtarget = GameObject.FindGameObjectWithTag("Player").transform;
    }
	// Update is called once per frame
	void Update () {
        transform.LookAt(target);
        // Keeps only the yaw, so the arrow stays level even when the target sits higher or lower.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        if (followtarget != null)
        {
            transform.position = followtarget.transform.TransformPoint(offset);
        }
        // Height is dropped before measuring: arrow (0,5,0) and target (6,0,8) are 10 apart, not
        // under 10, so the arrow stays visible.
        Vector3 flat1 = transform.position;
        Vector3 flat2 = target.position;
        flat1.y = 0;
        flat2.y = 0;
        if (Vector3.Distance(flat1, flat2) < 10)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
	}
}
