/*
 * Drives whole levels through the test host. Each test sets the saved level, loads the ingame
 * scene, moves the truck or calls GameRule methods by name, waits game time, then reads the shown
 * page, the visible panels, money and the rule singleton's fields. The helpers wrap the recurring
 * steps so every test shares one timing: Play jumps straight into a level, LoadGoods and Unload
 * park and wait out a whole job, and WinNow forces a win with a chosen amount of time left.
 * TestHost resets the engine for each test, so state carries over only through Restart, which
 * keeps the saved PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

// The level jobs as a player reaches them, then the rules they rest on.
public class LevelTests : TestHost
{
    /// <summary>
    /// The rule singleton's fields are read and written directly to set up cases such as time left
    /// or control, without playing them out.
    /// </summary>
    static CarParkGameRule Rule
    {
        get { return CarParkGameRule.instanse; }
    }

    /// <summary>
    /// The truck is looked up by the scene object name "Player" on each access, because every Play
    /// or Load builds a new one.
    /// </summary>
    static Transform Truck
    {
        get { return Find("Player").transform; }
    }

    // Level 1 shows tips, 2 and 3 after an unload; 4 and up don't. Layouts: 1 + (n - 1) % 3 load/unload pairs, a final point on even levels.
    static void Play(int level)
    {
        // Setting nowlevel and loading ingame skips level select and the Loading scene. With the
        // layout rule above, Play(7) gives 1 + 6 % 3 = 1 pair and no final point, Play(5) gives 2
        // pairs, and Play(4) and Play(40) give 1 pair plus a final point.
        Main.Sington().GetUserData().nowlevel = level;
        Load("ingame");
        Wait(0.2f);
    }

    /// <summary>
    /// Tips only close on this mouse command, so levels with tips need it before the truck can be
    /// driven.
    /// </summary>
    static void Click()
    {
        Commands.Run("mouse");
    }

    static void Move(string obj, string target)
    {
        Commands.Move(obj, new[] { target });
    }

    // Parking takes 2 s, the workers walk at most 5 s, the level goes on 0.5 s later.
    static void LoadGoods(int area)
    {
        // The 8 s wait covers the 2 s park, up to 5 s of walking and the 0.5 s follow-up, so the
        // next step starts with control back.
        Move("Player", area + "LoadArea");
        Wait(8);
    }

    static void Unload(int area)
    {
        Move("Player", area + "UnLoadArea");
        Wait(8);
    }

    /// <summary>
    /// Takes a "root/child" path, finds the root by name and then its direct child. Only the first
    /// two segments are used.
    /// </summary>
    static bool Active(string path)
    {
        return Find(path.Split('/')[0]).transform.Find(path.Split('/')[1]).gameObject.activeSelf;
    }

    /// <summary>
    /// The star count follows the time left at the moment UnloadThings runs, so setting time first
    /// picks the result. The 4.5 s wait lets the win screen appear.
    /// </summary>
    static void WinNow(float timeLeft)
    {
        Rule.time = timeLeft;
        Call("GameRule", "UnloadThings");
        Wait(4.5f);
    }

    [Fact]
    public void Job10_LevelStartsFromItsPrefabWithTruckTimeDashboardAndCamera()
    {
        Main.Sington().GetUserData().nowcar = "car2";
        Load("LevelSelect");
        Call("LevelIcon#1", "OnClick");
        Wait(1.5f);
        Equal("ingame", Application.loadedLevelName);
        LevelCreator level = Find("Level1(Clone)").GetComponent<LevelCreator>();
        // A level 1 prefab holds one load/unload pair, named by index and kind.
        Equal(new[] { "0LoadArea", "0UnLoadArea" }, level.loadAreaList.Concat(level.unloadArealist).Select(a => a.name));
        Equal("car2(Clone)", Rule.userCar.name);
        Equal(level.startpoint.position + Vector3.up * 1.7f, Truck.position);
        Equal(35, Rule.userCar.maxspeed);
        // The clock already shows one second less than three minutes right after start.
        Contains("Time: 02:59", Show());
        Contains("UIDashboard", Shown());
        Equal(Truck.Find("CameraTarget"), Rule.followCamera.target);
        Equal("Camera1", Rule.followCamera.nowCameraName);
        // Only the current job's area is lit: the unload area opens once the goods are aboard.
        True(Active("0LoadArea/Area"));
        False(Active("0UnLoadArea/Area"));
    }

    [Fact]
    public void Job11_TimerShowsMinutesAndSecondsAndTimeOutFails()
    {
        Play(7);
        Wait(1);
        Contains("Time: 02:58", Show());
        // Minutes and seconds are truncated: 61.5 minus the 0.1 s wait is 61.4 s, which shows as
        // 01:01.
        Rule.time = 61.5f;
        Wait(0.1f);
        Contains("Time: 01:01", Show());
        Rule.time = 1;
        Wait(1.1f);
        Contains("Info: Time Out!", Show());
        // The Time Out message comes first, and the Fail panel only about a second later.
        DoesNotContain("Fail", Shown());
        Wait(1);
        Contains("Fail", Shown());
        Equal(0, Time.timeScale);
    }

    [Fact]
    public void Job12_ParkingInTheLoadAreaLoadsTheGoodsAndOpensTheUnloadArea()
    {
        Play(7);
        Contains("Goods: 0/4", Show());
        Move("Player", "0LoadArea");
        Wait(1);
        // One second into the 2 s park, the progress bar sits near half, at 0.5.
        InRange(Find("ParkInfo(Clone)").GetComponent<ParkInfo>().bar.fillAmount, 0.4f, 0.6f);
        Wait(1.2f);
        Null(Find("ParkInfo(Clone)"));
        False(Rule.userCar.canControl);
        Contains("OpenDoor", Shown());
        // While loading, the truck loses control and the camera switches to Camera2 to watch the
        // workers.
        Equal("Camera2", Rule.followCamera.nowCameraName);
        True(Find("0LoadArea").GetComponentInChildren<DancePeople>().walkToTarget);
        Wait(6);
        Contains("Goods: 4/4", Show());
        True(Rule.userCar.canControl);
        True(Rule.hasLoadItem);
        False(Active("0LoadArea/Area"));
        True(Active("0UnLoadArea/Area"));
    }

    [Fact]
    public void Job13_ParkingAlignedInTheUnloadAreaDeliversAndOpensTheNextArea()
    {
        // Level 5 is used because its layout has a second pair, so delivering at area 0 can be
        // seen opening 1LoadArea.
        Play(5);
        LoadGoods(0);
        Move("Player", "0UnLoadArea");
        Wait(3);
        // Goods leave the truck count as they are delivered, moving from Goods to completeGoods.
        Contains("Goods: 0/4", Show());
        Equal(4, Get("GameRule", "completeGoods"));
        Wait(5.5f);
        True(Rule.unloadAreaList[0].missionComplete);
        True(Rule.userCar.canControl);
        True(Active("1LoadArea/Area"));
        False(Active("1UnLoadArea/Area"));
        Equal(1, Rule.missionCount);
    }

    [Fact]
    public void Job14_WinGivesStarsAndBonusUnlocksTheNextLevelAndKeepsTheStars()
    {
        // Level 1 is entered through level select with tips, so each tip must be clicked away
        // before driving.
        Load("LevelSelect");
        Call("LevelIcon#1", "OnClick");
        Wait(3.5f);
        Click();
        LoadGoods(0);
        Wait(1.5f);
        Click();
        Unload(0);
        Wait(5);
        string page = Show();
        True(new[] { "win", "Star1", "Star2", "Star3", "winOver", "RateOver" }.All(Shown().Contains));
        // TotalBonus 220 is the StarBonus of 180 plus the goods bonus, 4 goods at 10 each. The
        // money then goes from 5000 to 5220.
        Contains("StarBonus: 180", page);
        Contains("GoodsInfo: x4  x10", page);
        Contains("TotalBonus: 220", page);
        Equal(5220, Money);
        // The win screen freezes the game until a way out is chosen.
        Equal(0, Time.timeScale);
        Call("GameRule", "OnNextLevel");
        Wait(2);
        Equal(1, Time.timeScale);
        Restart();
        Load("LevelSelect");
        Equal(3, Main.Sington().GetNowLevelData(1).nowStars);
        // Two "Level: " lines means level 2 is now unlocked beside level 1.
        Equal(2, Show().Split('\n').Count(line => line.StartsWith("Level: ")));
        Equal(5220, Money);
    }

    [Fact]
    public void Job15_AllTheGoodsOutOfTheTruckFails()
    {
        Play(7);
        LoadGoods(0);
        for (int i = 1; i <= 4; i++)
        {
            // Each good is moved 100 units along x, well outside the truck, so the count drops to
            // zero.
            Commands.Move("good#" + i, new[] { "100", "0", "0" });
        }
        Wait(0.1f);
        Contains("Goods: 0/4", Show());
        Wait(1);
        Contains("Info: All the goods lost!", Show());
        Wait(2);
        Contains("Fail", Shown());
    }

    [Fact]
    public void Job16_PauseResumeAndTheWaysOutOfALevel()
    {
        Play(7);
        Call("GameRule", "ShowPause");
        Wait(0.5f);
        Contains("Pause", Shown());
        float time = Rule.time;
        Wait(1);
        // While paused, time does not count down.
        Equal(time, Rule.time);
        Call("GameRule", "HidePause");
        Wait(1.1f);
        True(Rule.time < time);
        False(Rule.uiCtrl.pause.activeSelf);
        // Each pair is a GameRule exit method and the scene it ends on after the Loading scene.
        foreach (string[] way in new[] { new[] { "OnReset", "ingame" }, new[] { "OnMenu", "Cover" }, new[] { "OnLevelSelect", "Garage" }, new[] { "OnNextLevel", "Garage" } })
        {
            Play(7);
            Call("GameRule", way[0]);
            Equal("Loading", Application.loadedLevelName);
            Wait(2);
            Equal(way[1], Application.loadedLevelName);
        }
        // The OnNextLevel exit from level 7 raised the saved level to 8.
        Equal(8, Main.Sington().GetUserData().nowlevel);
    }

    [Fact]
    public void Job17_CameraCyclesItsViewsAndFirstPersonHidesBodyAndDashboard()
    {
        Play(7);
        // The cycle runs Camera1, Camera3, first person, then back to Camera1.
        Call("GameRule", "CameraNextChange");
        Equal("Camera3", Rule.followCamera.nowCameraName);
        Call("GameRule", "CameraNextChange");
        Wait(0.5f);
        True(Rule.followCamera.isFirstPerson);
        // First person hides the body mesh but keeps the compartment visible, and it drops the
        // dashboard.
        False(Truck.Find("Body").GetComponent<MeshRenderer>().enabled);
        True(Truck.Find("Compartment").gameObject.activeSelf);
        DoesNotContain("UIDashboard", Shown());
        Call("GameRule", "CameraNextChange");
        Equal("Camera1", Rule.followCamera.nowCameraName);
        True(Truck.Find("Body").GetComponent<MeshRenderer>().enabled);
        Rule.userCar.canControl = false;
        // Without control, the camera does not change.
        Call("GameRule", "CameraNextChange");
        Equal("Camera1", Rule.followCamera.nowCameraName);
    }

    [Fact]
    public void Job18_DashboardLightsSignalsHornGaugesWheelAndSkid()
    {
        Play(7);
        VehicleDetailControl dash = Truck.GetComponent<VehicleDetailControl>();
        // The headlights start with none, and each OnNextHeadLight step moves from none to low
        // beam to high beam.
        True(dash.headLightNone.activeSelf);
        Call("Player", "OnNextHeadLight");
        True(dash.lowbeam.activeSelf);
        Equal(0.5f, dash.lowbeamLight.intensity);
        Call("Player", "OnNextHeadLight");
        True(dash.highbeam.activeSelf && !dash.lowbeam.activeSelf);
        // The argument picks the signal: 1 gives the left signal and 3 gives both. Sending the
        // same value again turns it off.
        Call("Player", "OnToggleWarning", 1);
        True(dash.leftTurnWarningAnimation.gameObject.activeSelf && !dash.rightTurnWarningAnimation.gameObject.activeSelf);
        True(dash.turnWarningAudioSource.isPlaying);
        Call("Player", "OnToggleWarning", 3);
        True(dash.bothTurnWarningAnimation.gameObject.activeSelf && !dash.leftTurnWarningAnimation.gameObject.activeSelf);
        Call("Player", "OnToggleWarning", 3);
        False(dash.bothTurnWarningAnimation.gameObject.activeSelf || dash.turnWarningAudioSource.isPlaying);
        Call("Player", "HornButtonDown");
        True(dash.carHorns[0].isPlaying && dash.carHorns[0].loop);
        // Releasing the horn clears looping, so the current sound finishes instead of repeating.
        Call("Player", "HornButtonUP");
        False(dash.carHorns[0].loop);
        Rule.userCar.Rigidbody.velocity = new Vector3(0, 0, 5);
        Rule.userCar.EngineRPM = 3500;
        Rule.userCar.SteeringWheenAngleDegree = 20;
        Rule.userCar.brakeInput = true;
        Rule.userCar.SkidSoundVolume = 0.5f;
        Wait(1);
        Contains("Value: Speed 27/30 km/h", Show());
        Contains("Value: RPM 3500/7000", Show());
        // A steering angle of 20 degrees turns the wheel to -20, which reads back as 360 - 20 =
        // 340.
        Equal(340, dash.vehicleSteeringWheel.localEulerAngles.z, 1);
        True(Find("BrakeSound").GetComponent<AudioSource>().isPlaying);
        Equal(Truck, Find("BrakeSound").transform.parent);
        // At night, a new level starts with the low beam on at intensity 2 instead of the 0.5 a
        // manual switch gives.
        Main.Sington().GetUserData().isDayTime = false;
        Play(7);
        True(Truck.Find("LowBeam").gameObject.activeSelf);
        Equal(2, Truck.Find("LowBeam").GetComponent<Light>().intensity);
    }

    [Fact]
    public void Job19_ACrashFails()
    {
        Play(7);
        Call("GameRule", "OutSide");
        Equal("Dead", Rule.followCamera.nowCameraName);
        False(Rule.userCar.canControl);
        // A crash slows the game to half speed, and the crash message follows about 3 s later.
        Equal(0.5f, Time.timeScale);
        Wait(3.1f);
        Contains("Info: Your truck crashed!", Show());
        Wait(2);
        Contains("Fail", Shown());
    }

    [Fact]
    public void Job20_TipsStopTimeUntilClickedAfterASecond()
    {
        Play(1);
        Wait(1);
        Contains("Text: Drive into the load area", Show());
        // A tip freezes time, and a click in its first second is ignored.
        Equal(0, Time.timeScale);
        Click();
        NotNull(Find("Tip1(Clone)"));
        Wait(1);
        Click();
        Null(Find("Tip1(Clone)"));
        Equal(1, Time.timeScale);
        LoadGoods(0);
        Wait(1);
        NotNull(Find("Tip1-2(Clone)"));
        Click();
        // Level 2 shows its tip only after the first unload, again with time frozen.
        Play(2);
        LoadGoods(0);
        Unload(0);
        Wait(3.5f);
        NotNull(Find("Tip2(Clone)"));
        Equal(0, Time.timeScale);
    }

    [Fact]
    public void Job23_TheChosenControlsShowInTheLevel()
    {
        // A saved CtrlType of 2 shows the third control object, ControlType3.
        PlayerPrefs.SetInt("CtrlType", 2);
        Play(7);
        Equal(new[] { false, false, true }, new[] { 1, 2, 3 }.Select(i => Find("ControlType" + i).activeSelf));
        False(Find("FirstChoice").activeSelf);
        Call("CtrlChoose", "HideControlButtons");
        Equal(Vector3.zero, Find("CtrlChoose").transform.localScale);
        Call("CtrlChoose", "ShowControlButtons");
        Equal(Vector3.one, Find("CtrlChoose").transform.localScale);
        // The throttle starts forward at 1, OnDown sets reverse at -1, and OnToggleDown switches
        // back.
        Equal(1f, Get("Throttle", "axisValue"));
        Call("DirCtrl", "OnDown");
        Equal(-1f, Get("Throttle", "axisValue"));
        Call("DirCtrl", "OnToggleDown");
        Equal(1f, Get("Throttle", "axisValue"));
    }

    [Fact]
    public void Job29_MessagesNoSourcePostsMoveUnloadAndEndTheLevel()
    {
        Play(4);
        // A TransmissionMove message takes control away and hides the arrows until
        // BusPeopleGoInOver returns it.
        Call("GameRule", "TransmissionMove");
        True(TransmissionControl.GetInstance().inMoving);
        False(Rule.userCar.canControl);
        False(Find("Arrow").activeSelf || Find("ArrowCube").activeSelf);
        Rule.ChangeCameraByName("Camera2");
        Call("GameRule", "BusPeopleGoInOver");
        True(Rule.userCar.canControl);
        Equal("Camera1", Rule.followCamera.nowCameraName);
        // The final point on this even level appears only once the unload area reports
        // missionComplete.
        False(Rule.finalPoint.activeSelf);
        Rule.unloadAreaList[0].missionComplete = true;
        Call("GameRule", "BusPeopleGoInOver");
        True(Rule.finalPoint.activeSelf);
        WinNow(100);
        Contains("win", Shown());
    }

    [Fact]
    public void ParkingNeedsTheTruckInsideClearOfTheSidesAndStopped()
    {
        Play(7);
        ParkArea area = Find("0LoadArea").GetComponentInChildren<ParkArea>();
        // Offset 1.5 along x, the truck overlaps a side, so parking never completes.
        Truck.position = area.transform.position + new Vector3(1.5f, 0, 0);
        Wait(3);
        False(area.succeed);
        Move("Player", "0LoadArea");
        // Even a slow 0.5 forward still counts as moving.
        Rule.userCar.Rigidbody.velocity = new Vector3(0, 0, 0.5f);
        Wait(3);
        False(area.succeed);
        Rule.userCar.Rigidbody.velocity = Vector3.zero;
        // After stopping, parking needs the full 2 s: 1.9 s is not enough and 2.1 s is.
        Wait(1.9f);
        False(area.succeed);
        Wait(0.2f);
        True(area.succeed);
    }

    [Fact]
    public void OnlyTheUnloadAreaWantsTheTruckAligned()
    {
        Play(7);
        Move("Player", "0LoadArea");
        // Facing backwards still completes a load.
        Truck.Rotate(new Vector3(0, 180, 0));
        Wait(8);
        True(Rule.loadAreaList[0].missionComplete);
        Move("Player", "0UnLoadArea");
        Truck.Rotate(new Vector3(0, 180, 0));
        // In the unload area, the reversed truck does not deliver until it is turned back and
        // waits out the park.
        Wait(3);
        False(Rule.unloadAreaList[0].missionComplete);
        Truck.Rotate(new Vector3(0, 180, 0));
        Wait(2.1f);
        True(Rule.unloadAreaList[0].missionComplete);
    }

    [Fact]
    public void StarBonusPaysOnlyTheStarsBeyondTheBest()
    {
        Play(7);
        WinNow(61);
        // Winning with 61 s left gives 2 stars, paid at x2 x120 = 240, so 5000 becomes 5240.
        Equal(new[] { "win", "Star1", "Star2", "winOver" }, Shown().Where(s => s != "UIDashboard" && s != "RateOver"));
        Contains("StarInfo: x2  x120", Show());
        Equal(5240, Money);
        Call("GameRule", "OnReset");
        Wait(2);
        WinNow(91);
        // With 91 s left there are 3 stars, but only the 1 beyond the best of 2 is paid: 5240 +
        // 120 = 5360.
        Contains("StarInfo: x1  x120", Show());
        Equal(5360, Money);
        Call("GameRule", "OnReset");
        Wait(2);
        WinNow(30);
        // With 30 s left, no stars beyond the kept best of 3 are paid, and the next level stays
        // unlocked.
        Contains("StarBonus: 0", Show());
        Equal(3, Main.Sington().GetNowLevelData(7).nowStars);
        True(Main.Sington().GetNowLevelData(8).isunlcok);
    }

    [Fact]
    public void WinningTheLastLevelPaysTheBonusAndShowsTheWays()
    {
        Play(40);
        WinNow(100);
        // The last level still pays on a win, here 900 over the starting 5000.
        Equal(5900, Money);
        Contains("winOver", Shown());
    }

    [Fact]
    public void GoodsAreCountedAsTheyLeaveAndComeBackIntoTheTruck()
    {
        Play(7);
        LoadGoods(0);
        Vector3 place = Find("good").transform.position;
        // Moving one good out makes the count drop to 3/4, and putting it back restores it, so
        // delivery still counts all 4.
        Commands.Move("good", new[] { "100", "0", "0" });
        Wait(1.5f);
        Contains("Goods: 3/4", Show());
        Find("good").transform.position = place;
        Wait(0.1f);
        Contains("Goods: 4/4", Show());
        Move("Player", "0UnLoadArea");
        Wait(8);
        Equal(4, Get("GameRule", "completeGoods"));
        False(Rule.isFail);
    }

    [Fact]
    public void NextLevelAfterTheLastOneGoesToTheCover()
    {
        Play(40);
        Call("GameRule", "OnNextLevel");
        Wait(2);
        // The last level has no next one, so OnNextLevel leaves the saved level at 40 and goes to
        // the Cover.
        Equal("Cover", Application.loadedLevelName);
        Equal(40, Main.Sington().GetUserData().nowlevel);
    }
}
