/*
 * Moves a character along a chain of walkPoints waypoints at walkForwardSpeed × speed. Each frame
 * it turns toward the current point and eases its height toward the ground found through
 * SetGroundPosition. WalkToTarget assigns the path and start index and estimates walkTime;
 * StartWalkToTarget then turns on the Update-driven walk and picks which carried item to show.
 * Passing the last waypoint, or calling SkipWalk, runs FinishWalkToTarget, which tweens to the
 * grounded final pose, switches to the standing animation and posts FreshGoodCount. HasGetOn,
 * HasGetOff and NearFinishWalk report the resulting state.
 */
using UnityEngine;
using DG.Tweening;

public class DancePeople : MonoBehaviour {
	public bool inGetOnState = true;
	public Transform[] walkPoints;
	public int groundDetectOffset = 1;
	public int nowPoint;
	// how fast it walks
	public float walkForwardSpeed = 1f;
	public float walkUpSpeed = 0.5f;
	//how fast the obj rotate.
	public float rotationLerpSpeed = 200f;
	//at least % walkForwardSpeed's walk time
	public float detectAdvanceTime = 0.5f;
	/// <summary>
	/// Horizontal distance below which the current waypoint counts as reached and nowPoint
	/// advances.
	/// </summary>
	public float thresholdCloseValue = 0.3f;
	/// <summary>
	/// Per-instance multiplier, set between 0.9 and 1.1 by RandomSpeed. It scales both walking
	/// velocity and Animator playback, so steps stay in time with movement.
	/// </summary>
	public float speed =1f ;
	/// <summary>
	/// True while Update moves the character; FinishWalkToTarget clears it.
	/// </summary>
	public bool walkToTarget = false;
	public bool disableObjectWhenFinishGetOn = false;
	public LayerMask groundLayer;
	// the estimate walk time, 
	public float walkTime;


	/// <summary>
	/// The ground point whose height Update eases toward. FinishWalkToTarget reuses it as the final
	/// grounded destination.
	/// </summary>
	public Vector3 newTargetPosition;
	public Vector3 forwardTargetPoisiton;
	public Vector3 currentDistanceVector;

	public bool isSwat = false;
	public Collider rayCastCollider;
	
	public GameObject itemRoot;
	public Transform[] itemPosiition;

	public void RandomSpeed(){
		speed = Random.Range (0.9f, 1.1f);
		SetSpeed ();
	}
	void Start () {
		RandomSpeed ();
		PlayWalk ();
	}

	public float CaculateWalkTime(){
		// Sums the horizontal path length from the current position through every remaining
		// waypoint, then divides by the actual speed. Example: 2 units to walkPoints[nowPoint],
		// then legs of 3 and 5 units, with walkForwardSpeed 1 and speed 1.0, gives 10 seconds.
		float distance = 0;
		Vector3 temp = Vector3.zero;
		for (int i = nowPoint; i < walkPoints.Length; i++) {
			if(i == nowPoint){
				temp = walkPoints[i].position - transform.position;
			}else{
				temp = walkPoints[i].position - walkPoints[i-1].position;
				
			}
			// Height is ignored, so slopes do not lengthen the estimate.
			temp.y = 0;
			distance+=temp.magnitude;
		}
		walkTime = distance / (walkForwardSpeed * speed);
		return walkTime;
	}
	// use in game rule start walk
	public void WalkToTarget(Transform[] points , bool isGetIn,bool startWalk = true){
		walkPoints = points;
		inGetOnState = isGetIn;
		// A getting-on, non-swat walk starts from wherever the character already stands. Every
		// other case teleports it onto the grounded first waypoint.
		if (isGetIn&&!isSwat) {
			nowPoint = 0;
		}else{
			//set default position
			nowPoint = 0;
			transform.position = new Vector3(walkPoints[0].position.x,walkPoints[0].position.y,walkPoints[0].position.z);
			transform.position = GetGroundPosition (transform.position);
			// swat team if get off just walk to next index
			if(!inGetOnState){
				// A getting-off walk faces opposite the first waypoint's rotation (yaw + 180°). It
				// aims for index 1, since it already stands on index 0.
				transform.rotation = Quaternion.Euler(walkPoints[nowPoint].rotation.eulerAngles + Vector3.up * 180);
				nowPoint++;
			}

		}
		// This is recomputed after any teleport, so the estimate starts from the final placement.
		CaculateWalkTime ();
		if (startWalk) {
			StartWalkToTarget ();
		}

	}
	//other script use to call start walk
	public void SkipWalk(){
		if (walkToTarget) {
			// Ends a walk in progress with a 0.1 s tween to the last waypoint and an immediate
			// standing pose. It does nothing when no walk is running.
			FinishWalkToTarget(0.1f,true);
		} 
	}

	public void StartWalkToTarget(){
		walkToTarget = true;
		PlayWalk ();
		gameObject.SetActive (true);
		
		// SetItemType clamps the index to a valid itemPosiition slot; for example, 7 with three
		// slots becomes 2.
		int goodIndex = CarParkGameRule.instanse.currentGoodTrigger.GetRandomGoodIndex ();
		goodIndex = SetItemType(goodIndex);
	}
	int SetItemType(int goodIndex){
		goodIndex = Mathf.Clamp (goodIndex,0,itemPosiition.Length - 1);
		for (int i = 0; i < itemPosiition.Length; i++) {
			if(i == goodIndex){
				itemPosiition[i].gameObject.SetActive(true);
			}else{
				itemPosiition[i].gameObject.SetActive(false);
			}
		}
		return goodIndex;
	}
	[ContextMenu("PlayWalkWithCross")]
	public void PlayWalkWithCross(){
		GetComponent<Animator> ().CrossFade ("IdleWalk", 0.1f);
	}
	[ContextMenu("PlayWalk")]
	public void PlayWalk(){
		GetComponent<Animator> ().Play("IdleWalk");
	}
	// final walk arrive car position then start mix anim .1 second
	void FinishWalkToTarget(float crossFadeTime,bool withoutTween){
		walkToTarget = false;
		if (inGetOnState&&disableObjectWhenFinishGetOn) {
			gameObject.SetActive(false);
		}
		// The destination is the grounded last waypoint, not the spot where walking stopped.
		newTargetPosition = GetGroundPosition (walkPoints[walkPoints.Length - 1].position);
		// withoutTween only selects the animation change, either an immediate Play or a cross-fade
		// over crossFadeTime. Both branches tween position and rotation.
		if (withoutTween) {
			// SetUpdate(true) runs the tween on unscaled time, so it still completes while
			// Time.timeScale is 0.
			transform.DOMove(newTargetPosition,crossFadeTime).SetUpdate (true);
			transform.DORotate(walkPoints[walkPoints.Length - 1].rotation.eulerAngles, crossFadeTime).SetUpdate (true);
			PlayStand();
		}else{
			transform.DOMove(newTargetPosition,crossFadeTime).SetUpdate (true);
			transform.DORotate(walkPoints[walkPoints.Length - 1].rotation.eulerAngles, crossFadeTime).SetUpdate (true);
			PlayStand(crossFadeTime);
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "FreshGoodCount");

	}
	void PlayStand(float crossFadeTime){
		GetComponent<Animator> ().CrossFade("IdleStand",crossFadeTime);
	}
	[ContextMenu("PlayStand")]
	void PlayStand(){
		GetComponent<Animator> ().Play("IdleStand");
	}
	void SetSpeed(){
		GetComponent<Animator> ().speed = speed;
	}
	void Update () {
		if (walkToTarget) {
			// backup current direction
			Quaternion tempDirection = transform.rotation;
			// use forward as target behind
			transform.forward = walkPoints[nowPoint].position - transform.position;
			// Only the yaw toward the waypoint is kept, so a waypoint above or below the character
			// does not tilt it.
			Vector3 targetRotation = new Vector3(0,transform.eulerAngles.y,0);
			//recover
			transform.rotation = tempDirection;
			// Turns by at most rotationLerpSpeed degrees per second (200°/s at 60 fps is about
			// 3.3° per frame), then moves along its own forward axis. The character therefore
			// curves toward the waypoint instead of snapping.
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(targetRotation), rotationLerpSpeed * Time.deltaTime);
			transform.Translate(0,0, walkForwardSpeed*speed*Time.deltaTime);
			currentDistanceVector = transform.position - walkPoints[nowPoint].position;
			currentDistanceVector.y  = 0;
			// detect next 0.5 second position(the y offset ) and set heigher one as target height.
			if (currentDistanceVector.magnitude > walkForwardSpeed * detectAdvanceTime) {
				newTargetPosition = GetGroundPosition (transform.position);
				forwardTargetPoisiton = GetGroundPosition (transform.position + transform.forward * walkForwardSpeed * detectAdvanceTime);
				if (forwardTargetPoisiton.y > newTargetPosition.y) {
					newTargetPosition.y = forwardTargetPoisiton.y;
				}
				
			} else {
				newTargetPosition = GetGroundPosition (walkPoints [nowPoint].position);
			}

			// A dead band of walkUpSpeed × 0.05 (0.025 at the default 0.5) around the target
			// height prevents up-and-down jitter. Outside it, height changes at walkUpSpeed units
			// per second.
			if (transform.position.y > newTargetPosition.y  + walkUpSpeed * 0.05f) {
				transform.Translate(0,-walkUpSpeed * Time.deltaTime,0);
			}else if(transform.position.y < newTargetPosition.y  - walkUpSpeed * 0.05f){
				transform.Translate(0,walkUpSpeed * Time.deltaTime,0);
			}

			// Reaching a waypoint ends this frame's work. After the last waypoint, nowPoint equals
			// walkPoints.Length, which NearFinishWalk checks.
			if(currentDistanceVector.magnitude < thresholdCloseValue){
				nowPoint++;
				if( nowPoint == walkPoints.Length ){
					FinishWalkToTarget (0.5f,false);
				}else{
					// Only getting-on walks switch between uphill and normal walking animations.
					if(inGetOnState){
						CheckUpHillState();
					}
				}

				return;
			}
			



		}
	}
	// when middle walk check. verify if need play uphillwalk
	void CheckUpHillState(){
		// The animation is chosen by whether the waypoint GameObject's name contains "UphillWalk".
		if(walkPoints[nowPoint].name.Contains("UphillWalk")){
			GetComponent<Animator> ().CrossFade ("UphillWalk", 0.5f);
		}else {
			PlayWalkWithCross ();
		}
	}
	public Vector3 GetGroundPosition(Vector3 sourcePosition){
		return SetGroundPosition.GetGroundPosition (sourcePosition, groundDetectOffset, groundLayer);
	}
	/// <summary>
	/// True when a path is assigned and either no walk is running or the path is a getting-off one.
	/// A getting-off walk therefore counts as got on even while it is still moving.
	/// </summary>
	public bool HasGetOn(){
		if (walkPoints.Length > 0) {
			if (!walkToTarget || !inGetOnState) {
				return true;
			}
		}
		return false;
	}
	public bool HasGetOff(){
		if (walkPoints.Length > 0) {
			if (!walkToTarget && !inGetOnState) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True only when the walk ended by passing the last waypoint. SkipWalk leaves nowPoint
	/// unchanged, so a skipped walk returns false.
	/// </summary>
	public bool NearFinishWalk(){
		if (walkPoints.Length > 0) {
			if (!walkToTarget) {
				if(nowPoint == walkPoints.Length){
					return true;
				}
			}
		}
		return false;
	}
}
