/*
 * Picks the driver's steering animation each frame from the sign of the horizontal input axis.
 * Positive cross-fades to the right-turn state, negative to the left-turn state, and exactly zero
 * to idle. Each branch first checks the current state on layer 0, so an ongoing cross-fade is not
 * restarted every frame.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class DriverMan : MonoBehaviour
{

    private Animator animator;
    private float oldAxis;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnRight"))
            {
                animator.CrossFade("DriveTurnRight", 0.1f);
            }
        }
        if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("DriveTurnLeft"))
            {
                animator.CrossFade("DriveTurnLeft", 0.1f);
            }
        }
        // This is an exact comparison, so any nonzero reading, such as 0.01, still counts as a
        // turn.
        if (CrossPlatformInputManager.GetAxis("Horizontal") == 0)
        {
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("IdleDrive"))
            {
                animator.CrossFade("IdleDrive", 0.1f);
            }
        }
        oldAxis = CrossPlatformInputManager.GetAxis("Horizontal");
    }
}
