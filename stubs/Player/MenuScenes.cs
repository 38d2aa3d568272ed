// Stand-in for the menu scene files (Cover, Help, Shop, Garage, LevelSelect, Loading) and their prefabs (ExitGame, ShowBus/<car>).
using System.Collections.Generic;
using System.Linq;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

public static class MenuScenes
{
    static List<string> carKeys;

    public static void Register()
    {
        EngineHost.RegisterScene("Cover", CoverScene);
        EngineHost.RegisterScene("Help", HelpScene);
        EngineHost.RegisterScene("Shop", ShopScene);
        EngineHost.RegisterScene("Garage", GarageScene);
        EngineHost.RegisterScene("LevelSelect", LevelSelectScene);
        EngineHost.RegisterScene("Loading", LoadingScene);
        EngineHost.RegisterPrefab("ExitGame", ExitGamePrefab);
        GDEDataManager.Init("gde_data");
        GDEDataManager.GetAllDataKeysBySchema("Car", out carKeys);
        foreach (string key in carKeys)
        {
            Dictionary<string, object> car = (Dictionary<string, object>)GDEDataManager.DataDictionary[key];
            string show = (string)car["toshow"];
            int boards = ((List<object>)car["borad_list"]).Count - 1;
            EngineHost.RegisterPrefab("ShowBus/" + show, () => ShowBus(show, key, boards));
        }
    }

    static void CoinsBar()
    {
        Coins coins = Add<Coins>("Coins");
        coins.bg = coins.gameObject.AddComponent<Image>();
        coins.text = Label("Money", coins.transform);
        coins.addButton = Btn("AddCoins", coins.transform);
        coins.addButtonImage = coins.addButton.GetComponent<Image>();
        coins.normalSprite = Art("UI/coins_bg");
        coins.disableAddButtonSprite = Art("UI/coins_bg_noadd");
        coins.separatedNumber = true;
    }

    static void CoverScene()
    {
        Transform panel = Tween("Cover");
        Label("Title", panel, "Truck Parking");
        Transform setting = Tween("Setting");
        Cover cover = panel.gameObject.AddComponent<Cover>();
        cover.sound = Tog("Sound", setting);
        cover.music = Tog("Music", setting);
        CoinsBar();
        CtrlChoose choose = Add<CtrlChoose>("CtrlChoose");
        choose.hasSetControlType = Label("Controls", choose.transform, "Control type").gameObject;
        choose.firstSetControlType = Label("FirstChoice", choose.transform, "Choose your control type").gameObject;
        choose.yess = Enumerable.Range(1, 3).Select(i => Label("Check" + i, choose.transform, "Control type " + i + " chosen").gameObject).ToArray();
        choose.controlTypes = new GameObject[0];
        Add<Image>("RemoveAds").gameObject.AddComponent<RemoveAdButton>();
        Add<UnlockAll>("UnlockAll");
    }

    static GameObject ExitGamePrefab()
    {
        GameObject window = Obj("ExitGame");
        window.AddComponent<ExitGame>();
        Label("Question", window.transform, "Do you want to quit the game?");
        return window;
    }

    static void HelpScene()
    {
        Transform help = Tween("Help");
        Label("Title", help, "How to play");
        Label("Tip", Tween("Tip1", help, true), "Drive into the load area and stop there: the workers load the goods.");
        Label("Tip", Tween("Tip2", help), "Park aligned in the unload area to deliver the goods before the time runs out.");
        GameObject ctrl = Obj("HelpCtrl");
        ctrl.AddComponent<HelpCtrl>();
        ctrl.AddComponent<TipCtrl>();
    }

    static void ShopScene()
    {
        CoinsBar();
        Shop shop = Add<Shop>("Shop");
        for (int i = 1; i <= 6; i++)
        {
            BuyCashButton pack = Add<BuyCashButton>("Cash" + i, shop.transform);
            pack.gameObject.AddComponent<Image>();
            pack.icon = Add<Image>("Icon", pack.transform);
            pack.hotImage = Add<Image>("Hot", pack.transform);
            pack.priceText = Label("Cash" + i + "Price", pack.transform);
            pack.coinText = Label("Cash" + i + "Coins", pack.transform);
            pack.tempCoinText = Label("Cash" + i + "Was", pack.transform);
            shop.itemsPurchaseKey.Add("coins" + i);
            shop.cashButtonsIcons.Add(Art("Shop/cash" + i));
        }
        shop.itemsPurchasePrice.AddRange(new[] { 0.99f, 1.99f, 3.99f, 7.99f, 14.99f, 34.99f });
        shop.itemsAddCoinCount.AddRange(new[] { 10000, 22000, 50000, 110000, 240000, 650000 });
        shop.itemsTempAddCoinCount.AddRange(new[] { 10000, 20000, 40000, 80000, 160000, 400000 });
        shop.GetCashButtons();
        shop.FillInfos();
        SpecialOffer offer = Add<SpecialOffer>("SpecialOffer");
        offer.key = "special_offer";
        offer.AddCoin = 50000;
        offer.removeAd = true;
        Label("Offer", offer.transform, "Special offer: 50,000 coins and no ads for $4.99");
    }

    static void GarageScene()
    {
        CoinsBar();
        Transform busSpace = Obj("BusSpace").transform;
        Transform carLock = Tween("CarLock");
        Transform upgrade = Tween("UpgradeButton");
        Garage garage = Add<Garage>("Garage");
        Transform t = garage.transform;
        garage.busSpace = busSpace;
        garage.leftButton = Btn("Left", t);
        garage.leftImage = garage.leftButton.GetComponent<Image>();
        garage.rightButton = Btn("Right", t);
        garage.rightImage = garage.rightButton.GetComponent<Image>();
        garage.disableColor = new Color(0.5f, 0.5f, 0.5f, 1);
        garage.enableColor = Color.white;
        garage.motorNameText = Label("TruckName", t);
        garage.carsName = carKeys.Select((k, i) => "Truck " + (i + 1)).ToArray();
        garage.speedInfo = Gauge("Speed", t);
        garage.handlInfo = Gauge("Handling", t);
        garage.carNeedMoney = Label("CarPrice", carLock);
        garage.carPurchasePrice = Label("CarPurchasePrice", carLock);
        garage.upDateNeedMoney = Label("UpgradePrice", upgrade);
        garage.fullDateNeedMoney = Label("FullUpgradePrice", upgrade);
        garage.paints = Items("Paints", Tween("PaintBanner"), ItemBuyButton.ItemType.paint, "Paint");
        garage.wheels = Items("Wheels", Tween("WheelBanner"), ItemBuyButton.ItemType.wheel, "Wheel");
        garage.borads = Items("Boards", Tween("BoardBanner"), ItemBuyButton.ItemType.board, "Board");
        Add<Image>("PaintOutline", t);
        Add<Image>("WheelOutline", t);
        Add<Image>("BoardOutline", t);
        DailyBonusCtrl daily = Add<DailyBonusCtrl>("Daily");
        Label("DailyBonus", daily.transform, "Daily bonus: " + daily.bonus + " coins");
        daily.gameObject.SetActive(false);
        garage.daily = daily.gameObject;
    }

    // A gauge whose own Text reads "now/full".
    static ImageSlot Gauge(string name, Transform parent)
    {
        ImageSlot slot = Add<ImageSlot>(name, parent);
        slot.text = slot.gameObject.AddComponent<Text>();
        slot.trail = string.Empty;
        slot.currentImage = Add<Image>("Now", slot.transform);
        slot.targetImage = Add<Image>("Full", slot.transform);
        return slot;
    }

    // An item list whose template button is cloned into the list itself.
    static ItemListCtrl Items(string name, Transform parent, ItemBuyButton.ItemType type, string itemName)
    {
        ItemListCtrl list = Add<ItemListCtrl>(name, parent);
        list.plane = list.gameObject.AddComponent<RectTransform>();
        ItemBuyButton item = Add<ItemBuyButton>(itemName, list.transform);
        item.type = type;
        item.button = item.gameObject.AddComponent<Image>();
        item.paintColor = Add<Image>("Color", item.transform);
        item.carlock = Add<Image>("Lock", item.transform);
        item.needmoney = Label("Price", item.carlock.transform);
        list.copyobj = item.gameObject;
        return list;
    }

    static GameObject ShowBus(string name, string key, int boards)
    {
        GameObject bus = Obj(name);
        PartyBus party = bus.AddComponent<PartyBus>();
        party.CarName = key;
        // The materials are made with no shader and get only a name, unlike Unity, whose Material
        // constructors all need a Shader or another Material to copy.
        party.body = new Material { name = key + "_body" };
        party.wheel = new Material { name = key + "_wheel" };
        party.borads = Enumerable.Range(1, boards).Select(i => Obj("Board" + i, bus.transform)).ToArray();
        party.boradHolders = Enumerable.Range(1, boards).Select(i => Obj("BoardHolder" + i, bus.transform)).ToArray();
        party.boradItems = new GameObject[0];
        party.lan = Obj("Lan", bus.transform).transform;
        return bus;
    }

    static void LevelSelectScene()
    {
        Label("Mode", Tween("DayTime"), "Day");
        LevelListMaker maker = Add<LevelListMaker>("LevelList");
        maker.parent = Obj("Content", maker.transform).transform;
        LevelIcon icon = Add<LevelIcon>("LevelIcon", maker.transform);
        icon.gameObject.AddComponent<Image>();
        icon.levelText = Label("Level", icon.transform);
        icon.lockimage = Add<Image>("Lock", icon.transform);
        icon.star = Add<Image>("Stars", icon.transform);
        icon.stars = Enumerable.Range(1, 3).Select(i => Add<Image>("Star" + i, icon.star.transform)).ToArray();
        icon.lightStar = Art("UI/star_light");
        icon.darkStar = Art("UI/star_dark");
        icon.gameObject.SetActive(false);
        maker.template = icon.gameObject;
        SelectType1 pages = Add<SelectType1>("PageSelect");
        pages.content = maker.parent;
        PagePoint1 points = Add<PagePoint1>("PagePoints");
        points.selector = pages;
        points.choosePoint = Art("UI/point_on");
        points.noChoosePoint = Art("UI/point_off");
        points.xDistance = 30;
        LevelSelect select = Add<LevelSelect>("LevelSelect");
        select.maker = maker;
        select.pageSelect = pages;
    }

    static void LoadingScene()
    {
        Loading loading = Add<Loading>("Loading");
        Label("Text", loading.transform, "Loading...");
        LoadingAnimate animate = Add<LoadingAnimate>("LoadingAnimate");
        animate.loading = loading;
        animate.car = Add<Image>("Car", animate.transform).rectTransform;
    }
}
