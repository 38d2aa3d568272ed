/*
 * Drives the cabin and dashboard of the user car: the speed and RPM gauges, the steering wheel,
 * the horn, the turn and hazard indicators with their sound, and the headlights. Init binds to the
 * game's user car, sets the gauge ranges and the day or night beam intensities, and registers for
 * FreshWarningFlag and FreshHeadBeam. It posts each of these once so the display is set at once.
 * OnToggleWarning and OnNextHeadLight only change state and post a notification. The handlers then
 * copy the state from the notification's sender. Update reads userCar every frame, so Init must
 * run first.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public enum HeadlightState{
	None,
	LowBeam,
	HighBeam,
}

public enum WarningFlag{
	None,
	Left,
	Right,
	Both,
}
public class VehicleDetailControl : MonoBehaviour {
	public HeadlightState currentHeadLightState;
	public GameObject highbeam;
	public Light highbeamLight;
	public GameObject lowbeam;
	public Light lowbeamLight;
	public GameObject headLightNone;
	public GameObject headLightDash;
	public WarningFlag currentWarningFlag;
	public FrameImageAnimation leftTurnWarningAnimation;
	public FrameImageAnimation rightTurnWarningAnimation;
	public FrameImageAnimation bothTurnWarningAnimation;
	public ImageSlot speedSlot;
	public ImageSlot engineRmpSlot;
	public Transform vehicleSteeringWheel;
	public float vehicleSteeringWheelMoveSpeed = 30;
	/// <summary>
	/// Sign applied to the car's steering angle before it becomes the wheel's local Z rotation.
	/// </summary>
	public int steeringAngleDirection = -1;
	/// <summary>
	/// The wheel's shown angle. It moves toward the target at vehicleSteeringWheelMoveSpeed degrees
	/// per second, so a 90 degree target at 30 takes 3 s.
	/// </summary>
	public float oldSteerAngle;
	public RCCCarControllerV2 userCar;
	public GameDataEditor.GDEUserDataData userData;
	public Button hornButton;
	public bool isHornButtonDown;
	public AudioSource[] carHorns;
	/// <summary>
	/// -1 means not yet resolved; NowCarHorn fills it in on first use.
	/// </summary>
	public int nowCarIndex = -1;

	public AudioSource NowCarHorn{
		get{ 
            if (nowCarIndex == -1)
            {
                // Parses everything after the first three characters of nowcar as a 1-based
                // number, so "xyz3" gives index 2.
                nowCarIndex = int.Parse(Main.Sington().GetUserData().nowcar.Substring(3)) - 1;
            }
			if(carHorns.Length>0){
				// Clamping makes out-of-range numbers pick the first or the last horn.
				return carHorns[Mathf.Clamp(nowCarIndex, 0, carHorns.Length - 1)];
			}
			return null;
		}
	}

	public AudioSource turnWarningAudioSource;

	/// <summary>
	/// Multiplier applied to userCar.speed before it reaches the speed gauge.
	/// </summary>
	public float speedScale = 1;

	public List<MeshRenderer> bodyMeshRendererList = new List<MeshRenderer>();
	public Transform targetCompartment;

	public void Init(HeadlightState targetLightState,WarningFlag targetFlag){
		// Reset so the horn index is parsed again from the current car.
		nowCarIndex = -1;
		isHornButtonDown = false;
		currentHeadLightState = targetLightState;
		currentWarningFlag = targetFlag;
		userCar = CarParkGameRule.instanse.userCar;
		// Each gauge gets its own slot count and the car's maximum value.
		speedSlot.Init (speedSlot.maxSlot, userCar.maxspeed);
		engineRmpSlot.Init (engineRmpSlot.maxSlot, userCar.maxEngineRPM);
		userData = Main.Sington ().GetUserData ();
		if (userData.isDayTime) {
			if(lowbeamLight != null){
				lowbeamLight.intensity = userData.dayTimeLowBeamIntensity;
			}
			if(highbeamLight != null){
				highbeamLight.intensity = userData.dayTimeHightBeamIntensity;
			}
		} else {
			if(lowbeamLight != null){
				lowbeamLight.intensity = userData.nightTimeLowBeamIntensity;
			}
			if(highbeamLight != null){
				highbeamLight.intensity = userData.nightTimeHightBeamIntensity;
			}
		}
			// Posting right after registering makes this instance apply its own starting state at
			// once.
			NotificationCenter.DefaultCenter.AddObserver(this,"FreshWarningFlag");
			NotificationCenter.DefaultCenter.PostNotification(this,"FreshWarningFlag");
		NotificationCenter.DefaultCenter.AddObserver (this, "FreshHeadBeam");
		NotificationCenter.DefaultCenter.PostNotification(this,"FreshHeadBeam");
	}

	public void Update(){
		speedSlot.FreshInfo (userCar.speed*speedScale);
		// In reverse, the RPM gauge is capped. With a max of 7000 and backwardEngineRpmPercent
		// 0.5, the needle stops at 3500.
		if(userCar.motorInput < -0.05){
			if(userCar.EngineRPM > userCar.maxEngineRPM * CarParkGameRule.instanse.backwardEngineRpmPercent){
				engineRmpSlot.FreshInfo(userCar.maxEngineRPM * CarParkGameRule.instanse.backwardEngineRpmPercent);
			}else{
				engineRmpSlot.FreshInfo (userCar.EngineRPM);
			}
		}else{
			engineRmpSlot.FreshInfo (userCar.EngineRPM);
		}
		if (hornButton != null) {
			// The horn loops while held. On release only loop is cleared, so the current clip
			// plays out and then stops.
			if (isHornButtonDown)
            {
                if (!NowCarHorn.isPlaying)
                {
                    NowCarHorn.Play();
                }
				if (!NowCarHorn.loop) {
					NowCarHorn.loop = isHornButtonDown;
				}
			} else {
				if (NowCarHorn.loop) {
					NowCarHorn.loop = isHornButtonDown;
				}	
			}
		}
		if (vehicleSteeringWheel != null) {
			// MoveTowards limits how far the wheel turns each frame, smoothing sudden steering
			// changes.
			oldSteerAngle = Mathf.MoveTowards (oldSteerAngle, userCar.SteeringWheenAngleDegree * steeringAngleDirection, vehicleSteeringWheelMoveSpeed * Time.deltaTime); 
			vehicleSteeringWheel.localRotation = Quaternion.Euler (0, 0, oldSteerAngle);
		}

		if(turnWarningAudioSource != null){
			// On a win, a playing indicator sound is stopped and its loop cleared.
			if(CarParkGameRule.instanse.iswin){
				if(turnWarningAudioSource.isPlaying){
					turnWarningAudioSource.loop = false;
					turnWarningAudioSource.Stop();
				}
			}
		}
	}

	public void HornButtonDown(){
		isHornButtonDown = true;
	}

	public void HornButtonUP(){
		isHornButtonDown = false;
	}

	public void OnToggleWarning(int flagValue){
		// The int follows the enum order: 0 None, 1 Left, 2 Right, 3 Both.
		WarningFlag result = (WarningFlag)flagValue;
		// Choosing the active flag again turns the indicators off; choosing a different flag
		// replaces it.
		if (currentWarningFlag != result) {
			currentWarningFlag = result;
		} else {
			currentWarningFlag = WarningFlag.None;
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "FreshWarningFlag");
	}


	/// <summary>
	/// Cycles None, LowBeam, HighBeam, then back to None.
	/// </summary>
	public void OnNextHeadLight(){
		if (currentHeadLightState == HeadlightState.None) {
			currentHeadLightState = HeadlightState.LowBeam;
		}else if(currentHeadLightState == HeadlightState.LowBeam){
			currentHeadLightState = HeadlightState.HighBeam;
		}else{
			currentHeadLightState = HeadlightState.None;
		}
		NotificationCenter.DefaultCenter.PostNotification (this, "FreshHeadBeam");
	}

	public void FreshWarningFlag(NotificationCenter.Notification note){
		 // The sender must be a VehicleDetailControl; its flag replaces the local one.
		 VehicleDetailControl tempShowDetail = note.sender as VehicleDetailControl;
		currentWarningFlag = tempShowDetail.currentWarningFlag;

		if (turnWarningAudioSource != null) {
			if(currentWarningFlag!=WarningFlag.None){
				// Stopping before Play restarts the looping tick from the start on each refresh.
				turnWarningAudioSource.Stop();
				turnWarningAudioSource.loop = true;
				turnWarningAudioSource.Play();
			}else{
				turnWarningAudioSource.Stop();
			}
		}

		if (currentWarningFlag != WarningFlag.None) {
			if(currentWarningFlag == WarningFlag.Left){
				// Resetting the timer to a full interval and the frame to 0 restarts the blink
				// from its first frame.
				leftTurnWarningAnimation.nextLeftTime = leftTurnWarningAnimation.frameInterval;
				leftTurnWarningAnimation.gameObject.SetActive(true);
				leftTurnWarningAnimation.SetFrameIndex(0);
				rightTurnWarningAnimation.gameObject.SetActive(false);
				if(bothTurnWarningAnimation!=null){
					bothTurnWarningAnimation.gameObject.SetActive(false);
				}
			}else if(currentWarningFlag == WarningFlag.Right){
				rightTurnWarningAnimation.nextLeftTime =rightTurnWarningAnimation.frameInterval;
				rightTurnWarningAnimation.gameObject.SetActive(true);
				rightTurnWarningAnimation.SetFrameIndex(0);
				leftTurnWarningAnimation.gameObject.SetActive(false);
				if(bothTurnWarningAnimation!=null){
					bothTurnWarningAnimation.gameObject.SetActive(false);
				}
			}else if(currentWarningFlag == WarningFlag.Both){
				if(bothTurnWarningAnimation!=null){
					bothTurnWarningAnimation.nextLeftTime = bothTurnWarningAnimation.frameInterval;
					bothTurnWarningAnimation.gameObject.SetActive(true);
					bothTurnWarningAnimation.SetFrameIndex(0);
					leftTurnWarningAnimation.gameObject.SetActive(false);
					rightTurnWarningAnimation.gameObject.SetActive(false);
				}else{
					// Without a dedicated hazard animation, hazards show as the left and right
					// animations together.
					leftTurnWarningAnimation.nextLeftTime = leftTurnWarningAnimation.frameInterval;
					leftTurnWarningAnimation.gameObject.SetActive(true);
					leftTurnWarningAnimation.SetFrameIndex(0);
					rightTurnWarningAnimation.nextLeftTime = rightTurnWarningAnimation.frameInterval;
					rightTurnWarningAnimation.gameObject.SetActive(true);
					rightTurnWarningAnimation.SetFrameIndex(0);
				}
			}
		} else {
			leftTurnWarningAnimation.gameObject.SetActive(false);
			rightTurnWarningAnimation.gameObject.SetActive(false);
			if(bothTurnWarningAnimation!=null){
				bothTurnWarningAnimation.gameObject.SetActive(false);
			}
		}
	}

	public void FreshHeadBeam(NotificationCenter.Notification note){
		VehicleDetailControl tempShowDetail = note.sender as VehicleDetailControl;
		currentHeadLightState = tempShowDetail.currentHeadLightState;
		// At night, when headlights are required, None is raised to LowBeam, so the lights cannot
		// be switched fully off.
		if (currentHeadLightState == HeadlightState.None && !userData.isDayTime && userData.requirdHeadLightInNightTime) {
			currentHeadLightState = HeadlightState.LowBeam;
		}
		headLightDash.SetActive (true);
		if (currentHeadLightState == HeadlightState.None) {
			headLightNone.SetActive (true);
			lowbeam.SetActive (false);
			highbeam.SetActive (false);
		} else if (currentHeadLightState == HeadlightState.LowBeam) {
			headLightNone.SetActive (false);
			lowbeam.SetActive (true);
			highbeam.SetActive (false);
			headLightDash.SetActive (true);
		} else {
			headLightNone.SetActive (false);
			lowbeam.SetActive (false);
			highbeam.SetActive (true);
			headLightDash.SetActive (true);
		}
		// Each Light object follows whether its beam object is active.
		if(lowbeamLight!=null){
			lowbeamLight.gameObject.SetActive(lowbeam.activeSelf);
		}
		if(highbeamLight!=null){
			highbeamLight.gameObject.SetActive(highbeam.activeSelf);
		}
	}

	/// <summary>
	/// First-person view hides the body renderers and shows the compartment, and third person does
	/// the reverse. The checks skip writes that would change nothing.
	/// </summary>
	public void ToggleFirstCameraView(bool targetFlag){
		for (int i = 0; i < bodyMeshRendererList.Count; i ++) {
			if (bodyMeshRendererList [i].enabled != !targetFlag) {
				bodyMeshRendererList [i].enabled = !targetFlag;
			}
		}
		if (targetCompartment != null) {
			if (targetCompartment.gameObject.activeSelf != targetFlag) {
				targetCompartment.gameObject.SetActive (targetFlag);
			}
		}
	}
}
