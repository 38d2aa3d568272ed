// Stand-in for the level scene files (ingame, ingameDay, ingameNight) and their Resources prefabs (Level/Level1..40, Bus/car1..3, ParkInfo, Tip1, Tip1-2, Tip2, Tip3).
using System.Collections.Generic;
using ExtensityMethodLibrary;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using static Scenes;

public static class LevelScene
{
    public static void Register()
    {
        foreach (string scene in new[] { "ingame", "ingameDay", "ingameNight" })
        {
            EngineHost.RegisterScene(scene, Build);
        }
        for (int i = 1; i <= 40; i++)
        {
            int n = i;
            EngineHost.RegisterPrefab("Level/Level" + n, () => Level(n));
        }
        for (int i = 1; i <= 3; i++)
        {
            int n = i;
            EngineHost.RegisterPrefab("Bus/car" + n, () => Truck(n));
        }
        EngineHost.RegisterPrefab("ParkInfo", () =>
        {
            ParkInfo info = Add<ParkInfo>("ParkInfo");
            info.bar = Add<Image>("Bar", info.transform);
            return info.gameObject;
        });
        string[,] tips =
        {
            { "Tip1", "Drive into the load area and stop inside it." },
            { "Tip1-2", "The goods are loaded: park aligned in the unload area." },
            { "Tip2", "Deliver to every unload area in turn." },
            { "Tip3", "Some levels end at a final point: drive onto it." },
        };
        for (int i = 0; i < tips.GetLength(0); i++)
        {
            string name = tips[i, 0], text = tips[i, 1] + " (click to go on)";
            EngineHost.RegisterPrefab(name, () =>
            {
                Tip tip = Add<Tip>(name);
                Label("Text", tip.transform, text);
                return tip.gameObject;
            });
        }
    }

    static GameObject At(string name, Transform parent, float x, float y, float z)
    {
        GameObject g = Obj(name, parent);
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Box<T>(string name, Transform parent, Vector3 position, Vector3 size, bool trigger) where T : Component
    {
        GameObject g = At(name, parent, position.x, position.y, position.z);
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return g.GetComponent<T>() ?? g.AddComponent<T>();
    }

    static GameObject Panel(string name, Transform parent, string title)
    {
        Transform panel = Tween(name, parent);
        Label("Title", panel, title);
        panel.gameObject.SetActive(false);
        return panel.gameObject;
    }

    static void Build()
    {
        CarParkGameRule rule = Add<CarParkGameRule>("GameRule");
        rule.cameraList = new[] { "Camera1", "Camera3", "Camera4" };
        rule.followCamera = Add<SmoothFollow>("Camera");
        rule.followCamera.gameObject.AddComponent<Camera>();
        rule.followCamera.tag = "MainCamera";
        string[] views = { "Camera1", "Camera3", "Camera4", "Camera2", "Camera5", "Dead" };
        for (int i = 0; i < views.Length; i++)
        {
            rule.followCamera.cameraViews.Add(new SmoothFollow.CameraView { name = views[i], distance = 4 + 3 * i, height = 2 + i, isFirstPerson = views[i] == "Camera4" });
        }
        rule.traffic = Add<TrafficCtrlCenter>("TrafficCtrlCenter");

        Transform ui = Obj("Canvas").transform;
        CarParkUICtrl c = rule.uiCtrl = Add<CarParkUICtrl>("UICtrl", ui);
        c.gameRule = rule;
        c.gameTimeText = Label("Time", ui);
        c.goodText = Label("Goods", ui);
        c.infoText = Label("Info", Tween("ShowInfo", ui));
        c.blackmask = Add<Image>("BlackMask", ui).gameObject;
        rule.unloadBtn = Btn("UnloadButton", ui);
        c.pause = Panel("Pause", ui, "Paused");
        c.fail = Panel("Fail", ui, "Mission failed");
        c.win = Panel("win", ui, "Mission complete");
        for (int i = 1; i <= 3; i++)
        {
            Tween("Star" + i, c.win.transform);
        }
        Transform over = Tween("winOver", c.win.transform);
        c.starBonue = Label("StarBonus", over);
        c.starInfo = Label("StarInfo", over);
        c.timeBonus = Label("GoodsBonus", over);
        c.timeInfo = Label("GoodsInfo", over);
        c.totalBonus = Label("TotalBonus", over);
        Tween("RateOver", c.win.transform);
        Tween("OpenDoor", ui);
        Tween("UIDashboard", ui, true);

        CtrlChoose choose = Add<CtrlChoose>("CtrlChoose", ui);
        choose.firstSetControlType = Label("FirstChoice", choose.transform, "Choose your control type").gameObject;
        choose.hasSetControlType = Obj("Controls", choose.transform);
        choose.yess = new GameObject[3];
        choose.controlTypes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            choose.yess[i] = Label("Check" + (i + 1), choose.firstSetControlType.transform, "Control type " + (i + 1) + " chosen").gameObject;
            choose.controlTypes[i] = Label("ControlType" + (i + 1), choose.transform, "Control type " + (i + 1)).gameObject;
            DirCtrl dir = Add<DirCtrl>("DirCtrl", choose.controlTypes[i].transform);
            dir.button = Add<AxisTouchButton>("Throttle", dir.transform);
            dir.button.axisName = "Vertical";
            dir.dButton = Add<Image>("Drive", dir.transform);
            dir.rButton = Add<Image>("Reverse", dir.transform);
            dir.toggle = Tog("Direction", dir.transform);
        }

        VehicleBrakeSound brake = Add<VehicleBrakeSound>("BrakeSound");
        brake.skidSound = brake.gameObject.AddComponent<AudioSource>();
        brake.minSkdValue = 0.1f;
        Arrow arrow = Add<Arrow>("Arrow");
        arrow.target = Obj("ArrowCube").transform;
        arrow.offset = new Vector3(0, 4, 0);
    }

    static TransformInfo Place(float x, float z, float angle)
    {
        return new TransformInfo { position = new Vector3(x, 0, z), rotation = new Vector3(0, angle, 0) };
    }

    // Layouts reused: 1 to 3 load/unload pairs (level 1: one), a final point on even levels.
    static GameObject Level(int n)
    {
        LevelCreator level = Add<LevelCreator>("Level" + n);
        level.loadAreaPrefab = Area(true);
        level.unloadAreaPrefab = Area(false);
        level.startPointPrefab = Obj("StartPoint");
        level.startPointInfo = Place(0, 0, 0);
        for (int i = 0; i < 1 + (n - 1) % 3; i++)
        {
            level.loadAreaListInfo.Add(Place(-20, 30 + 40 * i, 0));
            level.unloadAreaListInfo.Add(Place(20, 50 + 40 * i, 90 * ((n + i) % 4)));
        }
        if (n % 2 == 0)
        {
            level.finalPointInfo = Place(0, -30, 180);
        }
        EndTriger end = Box<EndTriger>("FinalPoint", null, Vector3.zero, new Vector3(5, 3, 12), true);
        FinalParkingPoint point = end.gameObject.AddComponent<FinalParkingPoint>();
        point.isActive = true;
        point.cube01 = Box<StopCube>("Cube01", end.transform, new Vector3(0, 1, 3), new Vector3(1, 1, 1), true);
        point.cube02 = Box<StopCube>("Cube02", end.transform, new Vector3(0, 1, -3), new Vector3(1, 1, 1), true);
        point.cube01.gameObject.AddComponent<MeshRenderer>();
        point.cube02.gameObject.AddComponent<MeshRenderer>();
        level.finalPointPrefab = end.gameObject;
        return level.gameObject;
    }

    // Root > "Area" (ParkArea with the Item(Un)LoadArea: scaled to zero once parked), its workers, goods pile and final positions.
    static GameObject Area(bool load)
    {
        GameObject root = Obj(load ? "LoadArea" : "UnLoadArea");
        GameObject area = Obj("Area", root.transform);
        ParkArea park = area.AddComponent<ParkArea>();
        park.ParkCompleteSendMessge = load ? "ParkComplete" : "ParkInLoadArea";
        park.center = Box<ParkTriger>("Center", area.transform, new Vector3(0, 1, 0), new Vector3(5, 2, 12), true);
        park.Sides = new[]
        {
            Box<ParkTriger>("Left", area.transform, new Vector3(-2.6f, 1, 0), new Vector3(0.2f, 2, 12), true),
            Box<ParkTriger>("Right", area.transform, new Vector3(2.6f, 1, 0), new Vector3(0.2f, 2, 12), true),
            Box<ParkTriger>("Front", area.transform, new Vector3(0, 1, 6.1f), new Vector3(5, 2, 0.2f), true),
            Box<ParkTriger>("Back", area.transform, new Vector3(0, 1, -6.1f), new Vector3(5, 2, 0.2f), true),
        };
        Obj("effect", area.transform);
        List<DancePeople> workers = new List<DancePeople>();
        List<Transform> finals = new List<Transform>();
        for (int i = 0; i < 3; i++)
        {
            DancePeople worker = At("Worker" + i, root.transform, i - 1, 0, -6.5f).AddComponent<DancePeople>();
            worker.gameObject.AddComponent<Animator>();
            worker.itemRoot = Obj("Item", worker.transform);
            worker.itemPosiition = new Transform[3];
            for (int j = 0; j < 3; j++)
            {
                worker.itemPosiition[j] = Obj("Good" + j, worker.itemRoot.transform).transform;
            }
            workers.Add(worker);
            finals.Add(At("FinalPosition" + i, root.transform, i - 1, 0, -7.5f).transform);
        }
        LoadAreaGoodType pile = Add<LoadAreaGoodType>("GoodsPile", root.transform);
        pile.itemRoot = Obj("Items", pile.transform);
        pile.itemRoot.SetActive(false);
        pile.itemTypes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            pile.itemTypes[i] = Obj("car" + (i + 1) + "Goods", pile.itemRoot.transform);
        }
        if (load)
        {
            ItemLoadArea item = pile.loadArea = area.AddComponent<ItemLoadArea>();
            item.workers = workers;
        }
        else
        {
            ItemUnloadArea item = pile.unloadArea = area.AddComponent<ItemUnloadArea>();
            item.workers = workers;
            item.finalPositionList = finals;
        }
        return root;
    }

    static ImageSlot Gauge(string name, Transform parent, float max, string head, string trail)
    {
        ImageSlot slot = Add<ImageSlot>(name, parent);
        slot.maxSlot = max;
        slot.currentImage = slot.gameObject.AddComponent<Image>();
        slot.text = Label("Value", slot.transform);
        slot.head = head;
        slot.trail = trail;
        return slot;
    }

    static FrameImageAnimation Signal(string name, Transform parent)
    {
        FrameImageAnimation signal = Add<FrameImageAnimation>(name, parent);
        signal.image = signal.gameObject.AddComponent<Image>();
        signal.sprites = new[] { Art("UI/" + name + "Off"), Art("UI/" + name + "On") };
        return signal;
    }

    // The truck: tag Player, "ParkCube" for the park areas (BusRoadInfo: the workers' path in at the back door), "GoodTriger" with the goods, lights and dashboard.
    static GameObject Truck(int n)
    {
        GameObject truck = Obj("car" + n);
        truck.tag = "Player";
        truck.AddComponent<BoxCollider>().size = new Vector3(2.6f, 3, 8);
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<RCCCarControllerV2>();
        Transform t = truck.transform;
        At("CameraTarget", t, 0, 2, 0);
        At("CameraTarget2", t, 0, 3, -3);
        BusRoadInfo road = Box<BusRoadInfo>("ParkCube", t, new Vector3(0, 1, 0), new Vector3(2.4f, 2, 7), false);
        road.walkPoints = new[] { At("Door", road.transform, 0, -1, -4.5f).transform, At("Inside", road.transform, 0, 0, -2.5f).transform };
        GoodTriger goods = Box<GoodTriger>("GoodTriger", t, new Vector3(0, 1.5f, -0.5f), new Vector3(2.4f, 2, 5), true);
        goods.initParent = goods.transform;
        goods.goods = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            Vector3 p = new Vector3(i % 2 - 0.5f, -0.5f, i / 2 * 1.5f - 0.75f);
            GoodTypes good = Box<GoodTypes>("good", goods.transform, p, new Vector3(0.8f, 0.8f, 0.8f), false);
            good.typeIndex = i % 3;
            good.gameObject.AddComponent<Rigidbody>();
            goods.goods[i] = good.transform;
            goods.localPositionList.Add(p);
            goods.localRotation.Add(Vector3.zero);
        }
        Box<BoxCollider>("TriggerParking", t, new Vector3(0, 0.5f, 0), new Vector3(2, 1, 6), false).tag = "TriggerPatking";

        PartyBus bus = truck.AddComponent<PartyBus>();
        bus.CarName = "car" + n;
        // The truck's body and wheel materials are made with no shader here, unlike Unity, whose
        // Material constructors all need a Shader or another Material to copy.
        bus.body = new Material();
        bus.wheel = new Material();
        bus.borads = new GameObject[3];
        bus.boradHolders = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            bus.borads[i] = Obj("Board" + (i + 1), t);
            bus.boradHolders[i] = Obj("BoardHolder" + (i + 1), t);
        }

        VehicleDetailControl detail = truck.AddComponent<VehicleDetailControl>();
        detail.bodyMeshRendererList.Add(Add<MeshRenderer>("Body", t));
        detail.targetCompartment = Obj("Compartment", t).transform;
        detail.vehicleSteeringWheel = Obj("SteeringWheel", detail.targetCompartment).transform;
        detail.lowbeamLight = Add<Light>("LowBeam", t);
        detail.lowbeam = detail.lowbeamLight.gameObject;
        detail.highbeamLight = Add<Light>("HighBeam", t);
        detail.highbeam = detail.highbeamLight.gameObject;
        Transform dash = Obj("Dashboard", t).transform;
        detail.headLightNone = Add<Image>("HeadLightOff", dash).gameObject;
        detail.headLightDash = Add<Image>("HeadLight", dash).gameObject;
        detail.leftTurnWarningAnimation = Signal("LeftTurn", dash);
        detail.rightTurnWarningAnimation = Signal("RightTurn", dash);
        detail.bothTurnWarningAnimation = Signal("BothTurn", dash);
        detail.turnWarningAudioSource = dash.gameObject.AddComponent<AudioSource>();
        detail.speedSlot = Gauge("Speed", dash, 120, "Speed ", " km/h");
        detail.engineRmpSlot = Gauge("EngineRpm", dash, 8000, "RPM ", "");
        detail.hornButton = Btn("Horn", dash);
        detail.carHorns = new[] { detail.hornButton.gameObject.AddComponent<AudioSource>(), detail.hornButton.gameObject.AddComponent<AudioSource>(), detail.hornButton.gameObject.AddComponent<AudioSource>() };
        return truck;
    }
}
