/*
 * Runs the unloading step, mirroring the load area. ParkOK turns the load area back on, hides this
 * one and calls BeginWalkOff. BeginWalkOff fades the screen, and after 0.5 s it starts the worker
 * chain and hides the current trigger. Each worker walks an off path that ends at the
 * finalPositionList entry with its own index. Update ends the walk on a timeout or when the first
 * worker nears the end. EndWalkOff restores the camera and user control, posts
 * CheckMissionComplete, hides the workers at 1 s and calls EndUnloadItem at 2 s.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using ExtensityMethodLibrary;
public class ItemUnloadArea : MonoBehaviour
{
	public int targetWorkerCount = 3;
	public List<DancePeople> workers = new List<DancePeople> ();
	public List<Transform> finalPositionList = new List<Transform>();
	public BusRoadInfo info;
	private int nowindex;
	public bool detect;
	public bool missionComplete;
	public UnityEngine.GameObject directionParticle;

	void ParkOK (GameObject obj)
	{
		missionComplete = true;
		CarParkGameRule.instanse.ToggleLoadArea (true);
		CarParkGameRule.instanse.ToggleUnloadArea (false);
		info = obj.GetComponent<BusRoadInfo> ();	

		transform.localScale = Vector3.zero;
		if (directionParticle != null) {
			directionParticle.SetActive (false);
		}
		BeginWalkOff ();
	}

	public float maxDuration = 5;

	/// <summary>
	/// The delay between starting one worker and the next.
	/// </summary>
	public float nextInterval = 0.01f;

	void NextPeople ()
	{
		nowindex ++;
		if (nowindex < workers.Count) {
			// finalPositionList needs at least as many entries as there are workers.
			workers [nowindex].WalkToTarget (info.GetwalkOffPath (finalPositionList[nowindex]).ToArray (), false);
			workers [nowindex].itemRoot.SetActive (true);
			Invoke ("NextPeople", nextInterval);
		}
	}


	public void BeginWalkOff ()
	{
		UITween.ShowTween ("OpenDoor");
		// Set to -1 so that the first NextPeople increments it to 0 and starts worker 0.
		nowindex = -1;
		detect = true;
		FadeEffect.DoFade (0.5f, null, string.Empty, 0.5f);
		DOVirtual.DelayedCall (0.5f, () => {
			NextPeople();
		});
		DOVirtual.DelayedCall (0.5f, () => {
			CarParkGameRule.instanse.currentGoodTrigger.Hide();
		});
	}

	public void EndWalkOff ()
	{
		Debug.Log ("EndWalk Off" + Time.time);
		detect = false;
		gameObject.SetActive (false);
        UITween.HideTween("OpenDoor");
		FadeEffect.DoFade (0.5f, null, string.Empty, 0.5f);
		DOVirtual.DelayedCall (0.5f, () => {
			CarParkGameRule.instanse.ChangeCameraToNowCameraView ();
		});
		DOVirtual.DelayedCall (0.5f, () => {
			CarParkGameRule.instanse.ToggleUserControl (true);
		});
		// Posted at once, before any of the delayed calls run.
		NotificationCenter.DefaultCenter.PostNotification (this, "CheckMissionComplete");
		DOVirtual.DelayedCall (1f, () => {
			HideWorkers ();
		});
		DOVirtual.DelayedCall (2f, () => {
			CarParkGameRule.instanse.EndUnloadItem ();
		});
	}

	void HideWorkers(){
		ToggleWorkers (false);
	}

	public void ShowWorkers(){
		ToggleWorkers (true);
	}

	void Start () {
		CheckWorkerCount();
		DOVirtual.DelayedCall (0.1f, () => {
			HideWorkers ();
		});
	}

	void CheckWorkerCount ()
	{
		// Removes random workers until at most targetWorkerCount remain.
		int removeCount = workers.Count - targetWorkerCount;
		if (removeCount > 0) {
			int result = 0;
			for (int i = 0; i < removeCount; i ++) {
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

	void Update () {
		if (!detect) {
			return;
		}
		// A start value of exactly 0 still counts down and ends on the first frame. A negative
		// value disables the timeout.
		if (maxDuration >= 0) {
			maxDuration -= Time.deltaTime;
			if (maxDuration <= 0) {
				EndWalkOff ();
				return;
			}
		}
		for (int i = 0; i < workers.Count; i ++) {
			if (workers[i].NearFinishWalk()) {
				EndWalkOff ();
				break;
			}
		}
	}
}
