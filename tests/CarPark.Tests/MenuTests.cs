/*
 * Walks the menu scenes as a player would: Cover, Help, Garage, LevelSelect and Shop. It calls UI
 * handlers by object and method name through the test host, then checks the loaded scene, the
 * shown text and panels, money and saved user data. Several tests call Restart and reload to prove
 * a choice was written to PlayerPrefs rather than held only in memory. Money starts each test at
 * 5000, so prices show as the difference from that figure.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// The menu jobs as a player reaches them, then the rules they rest on.
public class MenuTests : TestHost
{
    static string Scene
    {
        get { return Application.loadedLevelName; }
    }

    /// <summary>
    /// Reads the truck's body material and returns its texture name, so paint choices can be
    /// checked.
    /// </summary>
    static string ShowTruckPaint()
    {
        return ((Material)Get("car1(Clone)", "body")).mainTexture.name;
    }

    [Fact]
    public void Job01_MainLoadsTheDataOnceAndKeepsItAcrossScenes()
    {
        Load("Cover");
        Assert.Contains("Cover", Shown());
        Main main = Main.Sington();
        object data = main.GetGameDate();
        Call("Cover", "OnHelp");
        Assert.Equal("Help", Scene);
        // Main survives the scene change as the same object, with the same data and exactly one
        // root named Main.
        Assert.Same(main, Main.Sington());
        Assert.Same(data, Main.Sington().GetGameDate());
        Assert.Single(EngineHost.RootObjects, g => g.name == "Main");
    }

    [Fact]
    public void Job02_CoverTogglesSettingsHelpAndPlay()
    {
        Load("Cover");
        Call("Cover", "OnPlayer");
        Assert.Equal("Help", Scene);
        Load("Cover");
        // Sound is switched off before the scene changes, so after Restart it can be seen kept off
        // while music stays on.
        Call("Cover", "OnSound", false);
        Call("Cover", "OnSetting");
        Wait(0.5f);
        Assert.Contains("Setting", Shown());
        Call("Cover", "OnSetting");
        Wait(0.5f);
        Assert.DoesNotContain("Setting", Shown());
        // OnPlayer goes to Help while the settings panel is open, as the earlier call shows, and
        // to Loading then Garage once it is closed.
        Call("Cover", "OnPlayer");
        Assert.Equal("Loading", Scene);
        Wait(2);
        Assert.Equal("Garage", Scene);
        Restart();
        Load("Cover");
        Assert.False((bool)Get("Sound", "isOn"));
        Assert.True((bool)Get("Music", "isOn"));
    }

    [Fact]
    public void Job03_EscapeOpensTheExitWindowOutsideLoadingAndLevels()
    {
        Load("Cover");
        Press(KeyCode.Escape);
        Assert.Contains("Question: Do you want to quit the game?", Show());
        Call("ExitGame", "No");
        Assert.Null(Find("ExitGame"));
        Press(KeyCode.Escape);
        Call("ExitGame", "ShowMoreGame");
        Assert.Null(Find("ExitGame"));
        Call("Cover", "OnSetting");
        Call("Cover", "OnPlayer");
        // Escape is ignored on the Loading scene and works again once the Garage has loaded 2 s
        // later.
        Press(KeyCode.Escape);
        Assert.Null(Find("ExitGame"));
        Wait(2);
        Press(KeyCode.Escape);
        Call("ExitGame", "Yes");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void Job04_CoinsShowSeparatedMoneyAndOpenTheShop()
    {
        Load("Cover");
        Wait(0.1f);
        Assert.Contains("Money: 5,000", Show());
        Assert.True((bool)Get("AddCoins", "enabled"));
        Call("Coins", "OnShop");
        Wait(0.1f);
        Assert.Equal("Shop", Scene);
        Assert.False((bool)Get("AddCoins", "enabled"));
    }

    [Fact]
    public void Job05_GarageBrowsesTrucksWithLockGaugesAndPrices()
    {
        Load("Garage");
        Wait(0.5f);
        Assert.Contains("TruckName: Truck 1", Show());
        Assert.DoesNotContain("CarLock", Shown());
        Call("Garage", "OnLeft");
        // At the first truck, OnLeft keeps the index at 0 and disables the Left button.
        Assert.Equal(0, Get("Garage", "nowCar"));
        Assert.False((bool)Get("Left", "enabled"));
        Wait(0.5f);
        Assert.Contains("Speed: 30/50\nHandling: 30/50", Show());
        Call("Garage", "OnRight");
        Wait(0.5f);
        string page = Show();
        foreach (string line in new[] { "TruckName: Truck 2", "CarPrice: 8000", "CarPurchasePrice: $1.99", "Speed: 35/60", "Handling: 32/52" })
        {
            Assert.Contains(line, page);
        }
        Assert.Contains("CarLock", Shown());
        Call("Garage", "OnRight");
        Call("Garage", "OnRight");
        Assert.Equal(2, Get("Garage", "nowCar"));
        // There are three trucks, so the index stops at 2 and Right is disabled.
        Assert.False((bool)Get("Right", "enabled"));
    }

    [Fact]
    public void Job06_GarageItemsAreAppliedOrBoughtAndKept()
    {
        Load("Garage");
        Call("Paint(Clone)#2", "OnClick");
        Assert.Contains("Do you wanna buy this paint?", Show());
        Call("InfoWindow", "OnYes");
        // Paint 2 costs 1000, so 5000 becomes 4000. Going back to it later applies it without
        // asking again.
        Assert.Equal(4000, Money);
        Assert.Equal("CarTex/car1_red", ShowTruckPaint());
        Call("Paint(Clone)#1", "OnClick");
        Assert.Equal("CarTex/car1_white", ShowTruckPaint());
        Call("Paint(Clone)#2", "OnClick");
        Assert.Null(Find("InfoWindow"));
        Call("Garage", "BoardClick");
        Call("Board(Clone)#2", "OnClick");
        Call("InfoWindow", "OnYes");
        // Board 2 costs another 1000, so 3000 is left after Restart.
        Assert.Equal(0.2f, Find("Lan").transform.localScale.y, 3);
        Restart();
        Load("Garage");
        Assert.Equal(3000, Money);
        Assert.Equal("CarTex/car1_red", ShowTruckPaint());
        Assert.True(Find("car1(Clone)").transform.Find("Board1").gameObject.activeSelf);
    }

    [Fact]
    public void Job07_GarageUpgradesAndBuysTrucksWithCash()
    {
        Load("Garage");
        Call("Garage", "OnClickUpdate");
        Call("No", "OnPointerClick");
        Assert.Null(Find("InfoWindow"));
        Call("Garage", "OnClickUpdate");
        Call("Yes", "OnPointerClick");
        // An upgrade costs 500 and raises speed from 30 to 34.
        Assert.Equal(4500, Money);
        Wait(0.5f);
        Assert.Contains("Speed: 34/50", Show());
        Money = 12000;
        Call("Garage", "OnRight");
        Call("Garage", "BuyCar");
        Call("InfoWindow", "OnYes");
        // Truck 2 costs 8000: 12000 - 8000 = 4000, with 4000 too little for the third truck.
        Assert.Equal(4000, Money);
        Assert.True((bool)Get("Garage", "cars.1.isunlcok"));
        Call("Garage", "OnRight");
        Call("Garage", "BuyCar");
        Call("InfoWindow", "OnYes");
        Assert.Contains("Not enough cash! Do you want to buy some?", Show());
        Call("InfoWindow", "OnYes");
        Assert.Equal("Shop", Scene);
    }

    [Fact]
    public void Job08_GarageBillingDailyBonusPlayAndBack()
    {
        Load("Garage");
        Call("Garage", "OnFullUpdate");
        Call("Garage", "OnRight");
        Call("Garage", "PurchaseCar");
        // The billing calls change nothing here: no level is raised and no truck is unlocked.
        Assert.Equal(0, Get("Garage", "cars.0.nowLevel"));
        Assert.False((bool)Get("Garage", "cars.1.isunlcok"));
        Assert.True(Find("Daily").activeSelf);
        Call("Daily", "Collect");
        // The daily bonus adds 500 once, and its panel stays hidden on the next Garage load.
        Assert.Equal(5500, Money);
        Load("Garage");
        Assert.False(Find("Daily").activeSelf);
        Call("Garage", "OnRight");
        Call("Garage", "Play");
        Assert.Equal("LevelSelect", Scene);
        Assert.Equal("car2", Main.Sington().GetUserData().nowcar);
        Call("LevelSelect", "Back");
        Wait(2);
        Assert.Equal("Garage", Scene);
        // Coming back from level select, the Garage reopens on the truck chosen before.
        Assert.Equal(1, Get("Garage", "nowCar"));
    }

    [Fact]
    public void Job09_LevelSelectShowsLevelsSwitchesDayAndStartsALevel()
    {
        Main.Sington().GetNowLevelData(1).nowStars = 2;
        Load("LevelSelect");
        Wait(0.5f);
        // All 40 icons exist, but only level 1 is unlocked, so only one "Level: " line shows. Its
        // 2 saved stars light the first two star objects.
        Assert.Equal(40, Commands.Hierarchy(false).Count(g => g.name == "LevelIcon"));
        Assert.Single(Show().Split('\n'), line => line.StartsWith("Level: "));
        Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(i => Find("LevelIcon").transform.Find("Stars/Star" + i).gameObject.activeSelf));
        Assert.Equal(4, ((IList)Get("PagePoints", "points")).Count);
        Assert.Contains("DayTime", Shown());
        Call("LevelSelect", "ToggleDayAndNight");
        Restart();
        Load("LevelSelect");
        // The day/night toggle is saved, so after Restart the DayTime panel is gone.
        Assert.DoesNotContain("DayTime", Shown());
        Call("LevelIcon#1", "OnClick");
        Assert.Equal("Loading", Scene);
        Wait(2);
        Assert.Equal("ingame", Scene);
    }

    [Fact]
    public void Job21_ShopOfferAndBackToTheLastScene()
    {
        Load("Cover");
        Call("RemoveAds", "OnPointerUp");
        Assert.Equal("Shop", Scene);
        Assert.Contains("Cash6Price: $34.99", Show());
        Call("SpecialOffer", "ClickBuy");
        Assert.NotNull(Find("SpecialOffer"));
        Assert.True(SDKManager.Instance().isAdmobInterstitialOpen);
        Call("Shop", "Back");
        Assert.Equal("Cover", Scene);
    }

    [Fact]
    public void Job22_HelpTipsAlternateAndBackGoesToCover()
    {
        Load("Help");
        Assert.Equal(new[] { "Help", "Tip1" }, Shown());
        // The help tips switch after about 8 s.
        Wait(8.2f);
        Assert.Equal(new[] { "Help", "Tip2" }, Shown());
        Call("HelpCtrl", "OnBack");
        Assert.Equal("Cover", Scene);
    }

    [Fact]
    public void Job23_ControlTypeFirstChoiceIsKept()
    {
        Load("Cover");
        Assert.Contains("FirstChoice: Choose your control type", Show());
        Assert.Contains("Check1", Show());
        Call("CtrlChoose", "Choose2");
        // Choosing type 2 moves the check mark off option 1 and is kept across a Restart.
        Assert.DoesNotContain("Check1", Show());
        Restart();
        Load("Cover");
        string page = Show();
        Assert.DoesNotContain("FirstChoice", page);
        Assert.Contains("Controls: Control type", page);
        Assert.Contains("Check2: Control type 2 chosen", page);
    }

    [Fact]
    public void Job28_HundredEscapesUnlockEverything()
    {
        Load("Cover");
        // The first 99 Escape presses leave the money alone, and the 100th sets it and unlocks
        // level 40.
        for (int i = 0; i < 99; i++)
        {
            Press(KeyCode.Escape);
        }
        Assert.Equal(5000, Money);
        Press(KeyCode.Escape);
        Assert.Equal(999999999, Money);
        Assert.True(Main.Sington().GetNowLevelData(40).isunlcok);
    }

    [Fact]
    public void MoneyIsSeparatedInThousands()
    {
        Assert.Equal("1,234,567", Coins.ToSeparatedNumber("1234567"));
        Assert.Equal("100", Coins.ToSeparatedNumber("100"));
        // Only the whole part is grouped by thousands, and the decimals are kept as given.
        Assert.Equal("12,345.67", Coins.ToSeparatedNumber("12345.67"));
    }

    [Fact]
    public void OnlyAPaidPurchaseAddsCoins()
    {
        Load("Shop");
        Call("Cash2", "OnClick");
        Assert.Equal(5000, Money);
        // TestPays is false at the start of each test, so a purchase pays only once it is set.
        // Cash2 then adds 22000.
        SDKManager.TestPays = true;
        Call("Cash2", "OnClick");
        Assert.Equal(27000, Money);
    }

    [Fact]
    public void AnItemWithoutEnoughCashLeadsToTheShop()
    {
        Load("Garage");
        Money = 1000;
        Call("Garage", "WheelClick");
        Call("Wheel(Clone)#2", "OnClick");
        Call("InfoWindow", "OnYes");
        Assert.Contains("Not enough cash! Do you wanna buy some?", Show());
        Call("InfoWindow", "OnYes");
        Assert.Equal("Shop", Scene);
        // Going to the shop leaves money unchanged and saves no unlock key for the wheel.
        Assert.Equal(1000, Money);
        Assert.False(PlayerPrefs.HasKey("car1_wheel2_isunlcok"));
    }

    [Fact]
    public void ALockedLevelIconDoesNothing()
    {
        Load("LevelSelect");
        Call("LevelIcon#2", "OnClick");
        Wait(0.5f);
        Assert.Equal("LevelSelect", Scene);
        // A locked icon keeps its level text hidden, does not change scene and leaves the saved
        // level at 1.
        Assert.False((bool)Get("LevelIcon#2", "levelText.enabled"));
        Assert.Equal(1, Main.Sington().GetUserData().nowlevel);
    }
}
