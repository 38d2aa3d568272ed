/*
 * Runs one play session of a vehicle level. Start loads the level prefab and the player's chosen
 * vehicle, gathers and orders the load and unload areas, sets up the camera and vehicle gauges,
 * and subscribes to gameplay notifications. Those notifications then drive the session: parking
 * and loading callbacks lock or release the controls and switch cameras, goods and out-of-bounds
 * events can fail the run, and finishing every unload area either reveals the final point or ends
 * in a win. Update counts the time down and fails the run at zero, and ShowWinUI turns the
 * remaining time into stars and money. TimeManager.scale is the shared pause switch: fail, win and
 * pause set it to 0, and each scene load sets it back to 1 first.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using GameDataEditor;

public class CarParkGameRule : MonoBehaviour {

	public SmoothFollow followCamera;
	public GameObject player;
	public RCCCarControllerV2 userCar;
	public string[] cameraList;
	public CarParkUICtrl uiCtrl;

	public int nowCameraIndex;

	public bool loadExcelData =false;

	public bool isFail;
	public bool iswin;

	public bool EditorLevel;

	public int nowGoods;
	public GoodTriger currentGoodTrigger;

	public LevelCreator currentLevelCreator;

	public GDELevelDataData currentLevelData;

	public VehicleDetailControl[] vehicleDetailControls;

	public Button unloadBtn;

	public float time=100;
	public float hp=3;
	public float speedScale = 1.5f;
	public float emptyBusDoorDuration=2.5f;
	public float engineRmpSlotMaxDelataSpeed =0.2f;
	public float vehicleSteeringWheelMoveSpeed =30;

	public float backwardSpeedMaxPercent = 0.5f;

	public float backwardEngineRpmPercent=0.5f;

	public List<ItemUnloadArea> unloadAreaList=new List<ItemUnloadArea>();

	public List<ItemLoadArea> loadAreaList=new List<ItemLoadArea>();

	public TrafficCtrlCenter traffic;

    bool showFirstLoad = true;

    /// <summary>
    /// Assigned in Awake, so it holds the most recently awakened instance.
    /// </summary>
    public static CarParkGameRule instanse = null;

    public int level
    {
        get
        {
            return Main.Sington().GetUserData().nowlevel;
        }
    }

    /// <summary>
    /// Number of unload areas not yet completed. BusPeopleGoInOver and CheckMissionComplete treat
    /// zero as every delivery done.
    /// </summary>
    public int missionCount
    {
        get
        {
            int count=0;
            for(int i=0;i<unloadAreaList.Count;i++)
            {
                if(!unloadAreaList[i].missionComplete)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public GameObject finalPoint
    {
        get
        {
            return currentLevelCreator.finalPoint;
        }
    }

    public float carUpOffset = 1.7f;

    private int completeGoods;

    public int goodRewardRation
    {
        get
        {
            return Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).goodRewardRation;
        }
    }

    private bool isWinShow;

    /// <summary>
    /// With true, only the first incomplete area in list order is activated, because the flag flips
    /// to false after it, so later incomplete areas are hidden. With false, all incomplete areas
    /// are hidden. Completed areas are never touched. Example: A (done), B, C with true gives B
    /// shown and C hidden.
    /// </summary>
    public void ToggleUnloadArea(bool targetFlag)
    {
        for (int i = 0; i < unloadAreaList.Count; i++)
        {
            if(unloadAreaList[i]!=null&&unloadAreaList[i].missionComplete==false)
            {
                unloadAreaList[i].gameObject.SetActive(targetFlag);
                if(targetFlag)
                {
                    targetFlag = false;
                }
            }
        }
    }

    /// <summary>
    /// Uses the same first-only activation as ToggleUnloadArea. Showing load areas means the
    /// vehicle carries nothing, so hasLoadItem is the inverse of the flag. On level 1 the first
    /// call with true schedules the first tip once, guarded by showFirstLoad.
    /// </summary>
    public void ToggleLoadArea(bool targetFlag)
    {
        hasLoadItem = !targetFlag;

        Debug.Log("Has Load Item : " + hasLoadItem);

        if (targetFlag && level == 1 && showFirstLoad)
        {
            DOVirtual.DelayedCall(1, () =>
            {
                ShowTip1();
            });
            showFirstLoad = false;
        }

        for (int i = 0; i < loadAreaList.Count; i++)
        {
            if (loadAreaList[i] != null && loadAreaList[i].missionComplete == false)
            {
                loadAreaList[i].gameObject.SetActive(targetFlag);
                if (targetFlag)
                {
                    targetFlag = false;
                }
            }
        }

    }

    /// <summary>
    /// Runs before Start, so the unload button is already hidden when the level is built.
    /// </summary>
    void Awake()
    {
        instanse = this;
        unloadBtn.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start () {

        try
        {
            Debug.Log("插入广告");
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        catch
        {
            Debug.Log("插入广告 Error");
        }

        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckMissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "OutSide");
        NotificationCenter.DefaultCenter.AddObserver(this, "GoodChange");
        NotificationCenter.DefaultCenter.AddObserver(this, "TransmissionMove");
        NotificationCenter.DefaultCenter.AddObserver(this, "UnloadThings");
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkInLoadArea");

        Invoke("PlayMusic", 0.1f);

        // Editor levels skip loading, so currentLevelCreator must already be assigned, because the
        // lines below read it. Their timer starts at 1 and counts up instead of down.
        if (!EditorLevel)
        {
            currentLevelCreator = ((GameObject)GameObject.Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel))).GetComponent<LevelCreator>();
            currentLevelCreator.InstanceLevel();

            currentLevelData = Main.Sington().GetNowLevelData(level);
            time = currentLevelData.Time;
        }
        else
        {
            time = 1;
        }
       

        // Areas are ordered by their parent's sibling index, so index 0 is the area that
        // ToggleLoadArea and ToggleUnloadArea show first.
        loadAreaList.AddRange(  currentLevelCreator.gameObject.GetComponentsInChildren<ItemLoadArea>());
        loadAreaList.Sort((a,b)=>{
            return a.transform.parent.GetSiblingIndex() - b.transform.parent.GetSiblingIndex();
            });

        unloadAreaList.AddRange(currentLevelCreator.gameObject.GetComponentsInChildren<ItemUnloadArea>());
        unloadAreaList.Sort((a, b) =>
        {
            return a.transform.parent.GetSiblingIndex() - b.transform.parent.GetSiblingIndex();
        });

		// The vehicle prefab path comes from the saved nowcar, and the vehicle spawns carUpOffset
		// units (1.7 by default) above the start point with the start point's rotation.
		GameObject userCarPrefab= (GameObject)GameObject.Instantiate (Resources.Load ("Bus/" + Main.Sington ().GetUserData ().nowcar),currentLevelCreator.startpoint.position+Vector3.up*carUpOffset,currentLevelCreator.startpoint.rotation);
		traffic.playerTarget = userCarPrefab.transform;
		userCar = userCarPrefab.GetComponent<RCCCarControllerV2> ();

		followCamera.target = userCarPrefab.transform;

		// Every VehicleDetailControl in the scene gets this component's tuning values before Init.
		vehicleDetailControls=FindObjectsOfType(typeof(VehicleDetailControl)) as VehicleDetailControl[];
		for(int i=0;i<vehicleDetailControls.Length;i++)
		{
            vehicleDetailControls[i].speedScale = speedScale;
            vehicleDetailControls [i].Init (HeadlightState.None, WarningFlag.None);
			vehicleDetailControls [i].engineRmpSlot.maxDelataSpeed = engineRmpSlotMaxDelataSpeed;
			vehicleDetailControls [i].vehicleSteeringWheelMoveSpeed = vehicleSteeringWheelMoveSpeed;
		}


        // The start view passes ignoreTimedeltaTime, so ChangeCameraByName also calls
        // UpdateCamera(true) at once.
        ChangeCameraByName(cameraList[nowCameraIndex], true);

        // Both toggles wait 0.1 s with time scale ignored (DOTween's third argument). Unload areas
        // start hidden and only the first load area is shown.
        DOVirtual.DelayedCall(0.1F, () =>
        {
            ToggleUnloadArea(false);
        },true);

        DOVirtual.DelayedCall(0.1F, () =>
        {
            ToggleLoadArea(true);
        }, true);


    }

    void ShowTip1()
    {
        GameObject.Instantiate(Resources.Load("Tip1"));
    }

    void ShowTip1Tow()
    {
        GameObject.Instantiate(Resources.Load("Tip1-2"));
    }

    void ShowTip2()
    {
        GameObject.Instantiate(Resources.Load("Tip2"));
    }

    void ShowTip3()
    {
        GameObject.Instantiate(Resources.Load("Tip3"));
    }

    private void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
    }

    // Update is called once per frame
    void Update () {

        for (int i = 0; i < vehicleDetailControls.Length; i++)
        {
            vehicleDetailControls[i].ToggleFirstCameraView(followCamera.isFirstPerson);
        }

        // While reversing faster than backwardSpeedMaxPercent of maxspeed, the velocity keeps its
        // direction but its magnitude becomes maxspeed / 3 * backwardSpeedMaxPercent. Example:
        // maxspeed 120 with 0.5 gives a threshold of 60 and a clamped magnitude of 20.
        if (userCar.motorInput < -0.05 && userCar.speed > userCar.maxspeed * backwardSpeedMaxPercent)
        {
            userCar.Rigidbody.velocity = userCar.Rigidbody.velocity.normalized * (userCar.maxspeed / 3 * backwardSpeedMaxPercent);
        }


        // The countdown pauses while controls are locked and stops once the run is won or failed.
        // Editor levels count up, so they never reach zero here.
        if (!EditorLevel)
        {
            if (time > 0 && userCar.canControl && isFail == false && iswin == false)
            {
                time -= Time.deltaTime;
            }
        }
        else
        {
            time += Time.deltaTime;
        }


        // isFail makes this fire once; the fail panel follows one second later.
        if (time <= 0 && isFail == false)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1f, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }

    }

    /// <summary>
    /// Shared end of the fail paths: it freezes game time and opens the fail panel.
    /// </summary>
    void ShowFail()
    {
        try
        {
            Debug.Log("插入广告");
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        catch
        {
            Debug.Log("插入广告 Error");
        }

        TimeManager.scale = 0;
        uiCtrl.OpenFail();
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        ChangeCameraByName("Camera2");
        userCar.canControl =false;
    }

    /// <summary>
    /// The fail report is scheduled only if the run has not already failed, since isFail is set
    /// afterwards. Raising the centre of mass to 5 units up makes the rigidbody tip easily, while
    /// time runs at half speed.
    /// </summary>
    void OutSide(NotificationCenter.Notification note)
    {
        ChangeCameraByName("Dead");
        userCar.canControl = false;

        if(!isFail)
        {
            Invoke("ShowOutSideOver", 1.5f);
        }

        TimeManager.scale = 0.5f;
        userCar.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, 5, 0);
        isFail = true;
    }

    /// <summary>
    /// The sender is the goods trigger whose count changed, shown as remaining/total. A loss of all
    /// goods is re-checked a second later in ShowGoodLoseOver.
    /// </summary>
    void GoodChange(NotificationCenter.Notification note)
    {
        currentGoodTrigger = (GoodTriger)note.sender;
        nowGoods = currentGoodTrigger.totleGoods;
        uiCtrl.FreashGoodData(nowGoods+"/"+ currentGoodTrigger.goods.Length);
        if (nowGoods ==0 && !isFail)
        {
            Invoke("ShowGoodLoseOver", 1f);
        }
    }

    /// <summary>
    /// Fails only if goods are still zero after the delay and the vehicle is carrying a load.
    /// </summary>
    void ShowGoodLoseOver()
    {
        if (nowGoods == 0 && hasLoadItem)
        {
            isFail = true;
            uiCtrl.ShowInfo("All the goods lost!");
            DOVirtual.DelayedCall(2, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
    }

    void ShowOutSideOver()
    {
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Your truck crashed!");
        DOVirtual.DelayedCall(2, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    /// <summary>
    /// Returns control and the player's chosen view. With no missions left, the final point is
    /// revealed.
    /// </summary>
    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        userCar.canControl = true;
        ChangeCameraByName(cameraList[nowCameraIndex],false);
        if (missionCount == 0)
        {
            finalPoint.SetActive(true);
        }
    }

    /// <summary>
    /// isWinShow makes the win sequence run once even if MissionComplete is posted again. The win
    /// UI follows after 2 s.
    /// </summary>
    void MissionComplete(NotificationCenter.Notification note)
    {
        if (isWinShow)
        {
            return;
        }

        isWinShow = true;
        iswin = true;

        TimeManager.scale = 0.5f;

        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");

        DOVirtual.DelayedCall(2, ShowWinUI);
    }

    /// <summary>
    /// When the level has no final point, the win is triggered directly.
    /// </summary>
    public void CheckMissionComplete(NotificationCenter.Notification note)
    {
        if (missionCount == 0)
        {
            if (finalPoint != null)
            {
                finalPoint.SetActive(true);
            }
            else
            {
                MissionComplete(null);
            }
            
        }
    }

    /// <summary>
    /// Finds objects by name, so ArrowCube, Arrow and GoodTriger must exist and be active when this
    /// runs, or GameObject.Find returns null.
    /// </summary>
    void TransmissionMove()
    {
        TransmissionControl.GetInstance().inMoving = true;
        userCar.canControl = false;
		GameObject.Find("ArrowCube").SetActive(false);
		GameObject.Find("Arrow").SetActive(false);
        GameObject.Find("GoodTriger").GetComponent<GoodTriger>().FenLi();
    }

    /// <summary>
    /// The posted MissionComplete reaches this object's own handler, since Start subscribed to it.
    /// Delivered goods are added to completeGoods for the reward.
    /// </summary>
    void UnloadThings()
    {
        Debug.Log("UnloadThings");
        NotificationCenter.DefaultCenter.PostNotification(this, "MissionComplete");
        userCar.canControl = false;
        completeGoods += GameObject.Find("GoodTriger").GetComponent<GoodTriger>().totleGoods;
        Debug.Log("completeGoods----"+ completeGoods);
    }

    /// <summary>
    /// The carried goods are banked into completeGoods on parking, and the camera switch is
    /// deferred by 0.1 s.
    /// </summary>
    public void ParkInLoadArea()
    {
        userCar.canControl = false;
        completeGoods += currentGoodTrigger.totleGoods;
        DOVirtual.DelayedCall(0.1F, () =>
        {
            ChangeCameraByName("Camera2");
        });
    }

    void ShowWinUI()
    {
        try
        {
            Debug.Log("插入广告");
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        catch
        {
            Debug.Log("插入广告 Error");
        }

        TimeManager.scale = 0.0f;

        uiCtrl.OpenWin();

        UITween.SetTweenHide("winOver");


        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");
        // Stars are awarded independently for remaining time above g1st, g2st and g3st. Example:
        // 40 s left with thresholds 30, 45 and 60 earns only Star1. Each earned star adds 0.3 s to
        // the delay before winOver.
        int nowStars = 0;
        float timedelay = 1;
        if (time > Main.Sington().GetNowLevelData(level).g1st)
        {
            timedelay += 0.3f;
            UITween.ShowTween("Star1");
            nowStars++;
        }
        if (time > Main.Sington().GetNowLevelData(level).g2st)
        {
            UITween.ShowTween("Star2");
            timedelay += 0.3f;
            nowStars++;
        }
        if (time > Main.Sington().GetNowLevelData(level).g3st)
        {
            UITween.ShowTween("Star3");
            timedelay += 0.3f;
            nowStars++;
        }

        // Money is paid only for stars beyond the saved best. Example: saved 1, earned 3 and money
        // 50 give tempcount 2 and bonus1 100, and the saved count becomes 3. Without an
        // improvement, both stay 0.
        int bonus1 = 0;
        int tempcount = 0;
        if (nowStars > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            tempcount = nowStars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            bonus1 =(nowStars - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = nowStars;
        }

        // GetNowLevelData returns null past the last level, as OnNextLevel also relies on, so
        // unlocking only happens when a next level exists.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) != null)
        {
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
        }

        // The payout is the star bonus plus completeGoods times goodRewardRation; for example, 4
        // goods at 10 add 40.
        uiCtrl.SetWinInfo(bonus1, completeGoods * goodRewardRation, "x" + tempcount + "  x" +Main.Sington().GetNowLevelData(level).money, "x" + completeGoods+"  x"+ goodRewardRation);
        Main.Sington().GetUserData().money += bonus1+ completeGoods * goodRewardRation;

        DOVirtual.DelayedCall(timedelay, () =>
        {
            UITween.ShowTween("winOver");
        }, true);

        UITween.HideTween("RateOver");

        // The rating prompt starts half a second after winOver, and RateOver shows once
        // CompleteLevel invokes its callback.
        DOVirtual.DelayedCall(timedelay+0.5F, () =>
        {
             RatemeLevelHandler.GetInstance().CompleteLevel(level.ToString(), () =>
            {
               UITween.ShowTween("RateOver");
            });
        },true);

    }

    /// <summary>
    /// Editor context-menu action that sends a random level id through the rating flow.
    /// </summary>
    [ContextMenu("AddLevelId")]
    public void AddLevelId()
    {
        RatemeLevelHandler.GetInstance().CompleteLevel(UnityEngine.Random.Range(int.MinValue, int.MaxValue).ToString(), () =>
        {
            MessageBox.ShowTip("Show Button","OK");
        });
    }

    void HitSomeThing(NotificationCenter.Notification note)
    {
        
    }

    /// <summary>
    /// True while the vehicle carries goods. ToggleLoadArea sets it.
    /// </summary>
    public bool hasLoadItem;

    /// <summary>
    /// Refills the goods trigger and returns control after loading. On level 1 the second tip
    /// follows a second later.
    /// </summary>
    public void EndLoadItem()
    {
        currentGoodTrigger.ResetGood();
        userCar.canControl = true;

        if(level==1)
        {
            DOVirtual.DelayedCall(1f, () =>
            {
                ShowTip1Tow();
            });
        }
    }

    /// <summary>
    /// Levels 2 and 3 share showFirstLoad with level 1, so each tip shows only once per scene load.
    /// </summary>
    public void EndUnloadItem()
    {

        if(level==2 && showFirstLoad)
        {
            showFirstLoad = false;
            DOVirtual.DelayedCall(1f, () =>
            {
                ShowTip2();
            });
        }
        else if(level==3 && showFirstLoad)
        {
            showFirstLoad = false;
            DOVirtual.DelayedCall(1f, () =>
            {
                ShowTip3();
            });
        }
    }

    public void ToggleUserControl(bool targetFlag)
    {
        userCar.canControl = targetFlag;
    }

    /// <summary>
    /// Ignored while controls are locked. The index wraps to 0 after the last camera.
    /// </summary>
    public void CameraNextChange()
    {
        if(userCar.canControl==false)
        {
            return;
        }

        nowCameraIndex++;

        if(nowCameraIndex==cameraList.Length)
        {
            nowCameraIndex = 0;
        }

        ChangeCameraByName(cameraList[nowCameraIndex]);
    }

    /// <summary>
    /// Pausing is refused while controls are locked, for example while parked or after a crash.
    /// </summary>
    public void ShowPause()
    {
        if (userCar.canControl == false)
        {
            return;
        }

        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);

        TimeManager.scale = 0;

        uiCtrl.OpenPause();
    }

    public void HidePause()
    {
        TimeManager.scale = 1;

        uiCtrl.ClosePause();
    }

    public void OnMenu()
    {
        // Every scene change restores TimeManager.scale to 1 first, because pause, win and fail
        // leave it at 0.
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");
    }

    public void OnReset()
    {
        TimeManager.scale = 1;
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }

    /// <summary>
    /// Past the last level, this returns to the cover. If the next level belongs to another scene,
    /// SceneSelect opens without advancing nowlevel. Otherwise nowlevel advances and the garage
    /// opens.
    /// </summary>
    public void OnNextLevel()
    {
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
            return;
        }

        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel +1).belongscene!=Main.Sington().GetUserData().nowScene )
        {
            Loading.LoadScene("SceneSelect", "Loading");
        }
        else
        {
            Main.Sington().GetUserData().nowlevel++;

            Loading.LoadScene("Garage", "Loading");
        }
    }
  


    public void PressUnloadBtn()
    {
        ChangeCameraByName("Camera5");
    }

    public void ChangeCameraToNowCameraView()
    {
        ChangeCameraByName(cameraList[nowCameraIndex]);
    }

    /// <summary>
    /// Camera2 and Camera5 follow the CameraTarget2 child and other views follow CameraTarget. The
    /// dashboard UI is hidden in first-person views.
    /// </summary>
    public void ChangeCameraByName(string targetCameraName,bool ignoreTimedeltaTime=false)
    {
        if(targetCameraName== "Camera2" || targetCameraName== "Camera5")
        {
            followCamera.target = userCar.transform.FindChild("CameraTarget2");
        }
        else
        {
            followCamera.target = userCar.transform.FindChild("CameraTarget");
        }

        followCamera.ChangeCameraByName(targetCameraName);

        if(ignoreTimedeltaTime)
        {
            followCamera.UpdateCamera(true);
        }

        if(followCamera.isFirstPerson)
        {
            UITween.HideTween("UIDashboard");
        }
        else
        {
            UITween.ShowTween("UIDashboard");
        }
    }


    /// <summary>
    /// Picks the day or night gameplay scene from the saved isDayTime flag.
    /// </summary>
    public static void LoadCurrentLevel()
    {

        if(Main.Sington().GetUserData().isDayTime)
        {
            Loading.LoadScene("ingameDay", "Loading");
        }
        else
        {
            Loading.LoadScene("ingameNight", "Loading");
        }

    }


}
