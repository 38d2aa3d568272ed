/*
 * Runs the loading step once the bus parks. ParkOK swaps the game's active area from loading to
 * unloading and hides this area by scaling it to zero. It then sends the workers along the bus
 * walk path with their items shown, one after another. Update waits for a timeout or for any
 * worker to near its path's end, then calls EndWalkOn. EndWalkOn deactivates the area and fades
 * the screen, and about half a second later it hides the workers, restores the camera and calls
 * EndLoadItem. Start trims the workers to targetWorkerCount and hides them.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using ExtensityMethodLibrary;
public class ItemLoadArea : MonoBehaviour
{
	/// <summary>
	/// Start destroys random extras; with 5 workers and a target of 3, two are removed.
	/// </summary>
	public int targetWorkerCount = 3;
	public BusRoadInfo info;
	public List<DancePeople> workers = new List<DancePeople> ();
	private int nowindex;
	public bool detect;
	public bool missionComplete;
	public UnityEngine.GameObject directionParticle;

	void ParkOK (GameObject obj)
	{
		missionComplete = true;
		CarParkGameRule.instanse.ToggleLoadArea (false);
		CarParkGameRule.instanse.ToggleUnloadArea (true);
		// info has to be set before BeginWalkOn, which reads the walk path from it.
		info = obj.GetComponent<BusRoadInfo> ();
		UITween.ShowTween ("OpenDoor");
		transform.localScale = Vector3.zero;
		if (directionParticle != null) {
			directionParticle.SetActive (false);
		}
		BeginWalkOn ();
	}


	/// <summary>
	/// Seconds allowed before EndWalkOn is forced. It only counts down while detect is true and is
	/// never restored here.
	/// </summary>
	public float maxDuration = 5;

	public float nextInterval = 0.1f;

	/// <summary>
	/// Reschedules itself until the index passes the list end. With 3 workers and 0.1 s, walks
	/// start at 0, 0.1 and 0.2 s.
	/// </summary>
	void NextPeople ()
	{
		nowindex ++;
		if (nowindex < workers.Count) {
			workers [nowindex].WalkToTarget (info.GetwalkPath ().ToArray (), true);
			workers [nowindex].itemRoot.SetActive (true);
			Invoke ("NextPeople", nextInterval);
		}
	}


	public void BeginWalkOn ()
	{
		detect = true;
		Debug.Log ("BeginWalkOn" + Time.time);
		nowindex = 0;
		// The list must hold at least one worker, since index 0 is started directly.
		workers [nowindex].WalkToTarget (info.GetwalkPath ().ToArray (), true);
		workers [nowindex].itemRoot.SetActive (true);
		Invoke ("NextPeople", nextInterval);
	}

	public void EndWalkOn ()
	{
		Debug.Log ("EndWalk On" + Time.time);
		detect = false;
		// Update stops once the object is inactive, but the DOTween delayed calls below still
		// fire.
		gameObject.SetActive (false);
		FadeEffect.DoFade (0.5f, null, string.Empty, 0.5f);
        DOVirtual.DelayedCall(0.5f, () => 
        {
            ToggleWorkers(false);
        });
		DOVirtual.DelayedCall (0.5f, () => {
			CarParkGameRule.instanse.ChangeCameraToNowCameraView ();
		});
        DOVirtual.DelayedCall(0.6f, () =>
        {
            UITween.SetTweenHide("OpenDoor");
        });
		DOVirtual.DelayedCall (0.5f, () => {
			CarParkGameRule.instanse.EndLoadItem ();
		});
	}

	public void ShowWorkers(){
		ToggleWorkers (true);
	}
	void HideWorkers(){
		ToggleWorkers (false);
	}

	void Start () {
		CheckWorkerCount();
		HideWorkers ();
	}

	void CheckWorkerCount ()
	{
		int removeCount = workers.Count - targetWorkerCount;
		if (removeCount > 0) {
			int result = 0;
			for (int i = 0; i < removeCount; i ++) {
				// The integer Random.Range excludes its upper bound, and the modulo keeps the
				// index inside the list as it shrinks on each pass.
				result = Random.Range(0,workers.Count * 100) % workers.Count;
				workers[result].gameObject.DestroyObject();
				workers.RemoveAt(result);
			}
		}
	}

	void ToggleWorkers (bool targetFlag)
	{
		for (int i = 0; i < workers.Count; i ++) {
			workers [i].gameObject.SetActive (targetFlag);
			workers[i].walkToTarget = false;
		}
	}

	/// <summary>
	/// Ends the walk on whichever comes first, the timeout or any worker nearing the end of its
	/// path.
	/// </summary>
	void Update () {
		if (!detect) {
			return;
		}
		if (maxDuration > 0) {
			maxDuration -= Time.deltaTime;
			if (maxDuration <= 0) {
				EndWalkOn ();
				return;
			}
		}
		for (int i = 0; i < workers.Count; i ++) {
			if (workers[i].NearFinishWalk()) {
				EndWalkOn ();
				return;
			}
		}
	}
}
