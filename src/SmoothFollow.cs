/*
 * Moves the camera to its target in LateUpdate, after other scripts have moved the target.
 * ChangeCameraByName picks the view, and UpdateCamera does nothing until a view has been chosen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Camera rig: follows its target with the named view chosen by ChangeCameraByName.
public class SmoothFollow : MonoBehaviour
{
    [Serializable]
    public class CameraView
    {
        public string name;
        public float distance;
        public float height;
        public bool isFirstPerson;
    }

    public Transform target;
    public bool isFirstPerson;
    public string nowCameraName;
    public List<CameraView> cameraViews = new List<CameraView>();
    public float damping = 5;

    CameraView nowView;

    public void ChangeCameraByName(string cameraName)
    {
        // The first view with that name wins; an unknown name keeps the current view.
        CameraView view = cameraViews.Find(v => v.name == cameraName);
        if (view == null)
        {
            return;
        }
        nowView = view;
        nowCameraName = cameraName;
        isFirstPerson = view.isFirstPerson;
    }

    // Places the camera behind and above the target (first person: in the cab, looking ahead).
    public void UpdateCamera(bool immediate)
    {
        if (target == null || nowView == null)
        {
            return;
        }
        if (isFirstPerson)
        {
            transform.position = target.position + target.up * nowView.height - target.forward * nowView.distance;
            transform.rotation = target.rotation;
            return;
        }
        // Only the target's yaw is used, so its pitch and roll don't swing the camera. Example:
        // distance 6, height 2, target at the origin facing +x gives wanted (-6, 2, 0).
        Vector3 wanted = target.position + Vector3.up * nowView.height - Quaternion.Euler(0, target.eulerAngles.y, 0) * Vector3.forward * nowView.distance;
        transform.position = immediate ? wanted : Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
        transform.LookAt(target);
    }

    void LateUpdate()
    {
        UpdateCamera(false);
    }
}
