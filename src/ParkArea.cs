/*
 * Decides whether a ParkCube is parked in this area. Each frame it checks that the center trigger
 * holds the car, none of the four side triggers do, and the car's parent Rigidbody is nearly
 * still. While all of that holds it accumulates time, and otherwise it resets. When time reaches
 * completeTime, the area marks itself succeeded, sends ParkOK to its own GameObject, posts
 * ParkCompleteSendMessge through NotificationCenter and hides its effect child. After that, Update
 * returns at once.
 */
using UnityEngine;

public class ParkArea : MonoBehaviour {


	public ParkTriger[] Sides;

	public ParkTriger center;

	public float angle;

	public float time;

	public float progress;
	float targetSpeed;

	public ParkInfo bar;

	public float completeTime = 2;

    public string ParkCompleteSendMessge = "ParkComplete";

    public bool succeed;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {


        if (succeed)
        {

            return;
        }

		if (center.hitCount > 0&& !succeed)
        {
            Vector3 tempSpeed = center.target.parent.GetComponent<Rigidbody>().velocity;
            tempSpeed.y = 0;

            targetSpeed = tempSpeed.magnitude;

            

			if (Sides[0].hitCount == 0
			    && Sides[1].hitCount == 0
			    && Sides[2].hitCount == 0
			    && Sides[3].hitCount == 0

			    && center.hitCount > 0
			    && targetSpeed< 0.1f
			    ) {


                
                    // Only for the ParkInLoadArea message, a car turned more than 20 degrees from
                    // the area's forward leaves the timer untouched this frame rather than
                    // resetting it.
                    if (Mathf.Abs(Vector3.Angle(transform.forward, center.target.forward))>20 && this.ParkCompleteSendMessge == "ParkInLoadArea")              {



                        return;
                    }

                    if (!bar)
                    {
                        bar = (Instantiate(Resources.Load("ParkInfo")) as GameObject).GetComponent<ParkInfo>();
                    }

                    time += Time.deltaTime;

                    if (time >= completeTime)
                    {
                        time = completeTime;

                        succeed = true;

                        if (bar)
                        {
                            Destroy(bar.gameObject);
                        }

                        gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);

                        NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);

                        transform.Find("effect").gameObject.SetActive(false);
                    }

                    bar.SetBar(progress);
                
            
			}
            else
            {
				time = 0;



			}

            // Fraction of the hold completed, e.g. 1 s into a 2 s completeTime gives 0.5.
            progress = time /completeTime;
        }
        else {

            if (bar)
            {
                Destroy(bar.gameObject);
            }
        
        }
	}






}
