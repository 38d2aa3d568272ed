/*
 * Sets up game components in code, mostly outside any loaded scene, and checks their behaviour
 * through the TestHost helpers. Those helpers press keys, wait out time, call methods on objects
 * found by name, and look objects up by name. ComponentTest adds three shared helpers: one builds
 * and loads a named scene from a lambda, one places objects at a world position, and one compares
 * vectors with a tolerance. Each test fills in the references a component reads before calling
 * into it, so the order of the setup lines matters wherever a call reads those fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExtensityMethodLibrary;
using PromotSystemLibrary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Xunit.Assert;
using static Scenes;
using Object = UnityEngine.Object;

// The components no scene holds, set up as the editor would, then the rules they rest on.
namespace ComponentTests;

public abstract class ComponentTest : TestHost
{
    // A scene built by the test: Awake runs after the build, as in a loaded scene.
    protected static void Scene(string name, Action build)
    {
        // The builder is registered first, so the name is known by the time LoadScene runs.
        EngineHost.RegisterScene(name, build);
        SceneManager.LoadScene(name);
        EngineHost.Step();
    }

    /// <summary>
    /// Sets the world position after parenting, so the local position under a parent follows from
    /// the parent's transform.
    /// </summary>
    protected static GameObject At(string name, float x, float y, float z, Transform parent = null)
    {
        GameObject g = Obj(name, parent);
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Passes when the points are closer than 0.01 units; otherwise the failure message shows both
    /// vectors.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual)
    {
        True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }
}

public class RideTests : ComponentTest
{
    /// <summary>
    /// A bare car with a Rigidbody and four WheelCollider children: wheels 0 and 1 steer, wheels 2
    /// and 3 are the capstan wheels that Job25 expects to get the motor torque, and no wheel meshes
    /// are given.
    /// </summary>
    static VehicleControl Car(string name)
    {
        VehicleControl car = Add<VehicleControl>(name);
        car.gameObject.AddComponent<Rigidbody>();
        car.allWheels = Enumerable.Range(0, 4).Select(i => Add<WheelCollider>("Wheel" + i, car.transform)).ToArray();
        car.steeringWheels = car.allWheels.Take(2).ToArray();
        car.capstanWheels = car.allWheels.Skip(2).ToArray();
        car.wheelObjects = new GameObject[0];
        return car;
    }

    [Fact]
    public void Job24_VRidesTheCarOnceFadedAndCLeavesIt()
    {
        VehicleControl truck = Car("Truck"), bike = Car("Bike");
        Add<RideTriger>("Ride").car = truck.gameObject;
        Add<GoUpTriger>("GoUp").car = bike.gameObject;
        foreach (GameObject door in new[] { Find("Ride"), Find("GoUp") })
        {
            door.transform.position = new Vector3(10, 0, door.name == "Ride" ? 0 : 3);
            door.AddComponent<BoxCollider>().isTrigger = true;
        }
        // The driver's box is 4 long in z, so at z 1.5 it spans -0.5 to 3.5 and covers both
        // trigger positions once it stands at x 10, but reaches neither from x 20.
        GameObject driver = At("Driver", 20, 0, 1.5f);
        driver.AddComponent<BoxCollider>().size = new Vector3(1, 1, 4);
        // Pressing V while out of reach must leave both cars unusable.
        Press(KeyCode.V);
        Wait(1);
        False(truck.isCanUse || bike.isCanUse);
        driver.transform.position = new Vector3(10, 0, 1.5f);
        Wait(0.1f);
        // Inside both triggers, V enables the cars only after a delay: they are still off at 0.3 s
        // and on by 0.8 s. C then turns both off again within a second.
        Press(KeyCode.V);
        Wait(0.3f);
        False(truck.isCanUse);
        Wait(0.5f);
        True(truck.isCanUse && bike.isCanUse);
        Press(KeyCode.C);
        Wait(1);
        False(truck.isCanUse || bike.isCanUse);
    }

    [Fact]
    public void Job25_VehicleControlDrivesBrakesSteersCapsSpeedAndResets()
    {
        Scene("Drive", () => Car("Truck").transform.position = new Vector3(1, 0, 2));
        VehicleControl car = Object.FindObjectOfType<VehicleControl>();
        car.motorTorque = 300;
        car.brakeTorque = 900;
        car.maxSteeringAngle = 30;
        car.maxSpeed = 20;
        // Accelerator -1 with motorTorque 300 should give -300 on the capstan wheels, and steering
        // 0.5 of the 30 degree maximum should give 15. The brake should put the full 900 on wheel
        // 3, one of the rear pair.
        Call("Truck", "OnAcceleratorDown", -1);
        Call("Truck", "OnBrakeDown");
        Call("Truck", "SteeringAngle", 0.5f);
        // The 50 units/s set after the inputs must be cut back to maxSpeed 20 within the waited
        // second; the check compares to one decimal place.
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 50);
        Wait(1);
        Equal(-300, car.capstanWheels[1].motorTorque);
        Equal(900, car.allWheels[3].brakeTorque);
        Equal(15, car.steeringWheels[0].steerAngle, 1);
        Equal(20, car.GetComponent<Rigidbody>().velocity.magnitude, 1);
        // ResetVehicle destroys this car, so the old reference tests false. A new VehicleControl
        // is expected back at (1, 0, 2), the position the scene builder gave.
        Call("Truck", "ResetVehicle");
        False(car);
        Near(new Vector3(1, 0, 2), Object.FindObjectOfType<VehicleControl>().transform.position);
    }
}

public class SceneryTests : ComponentTest
{
    [Fact]
    public void Job26_SceneryAnimatesPlacesAndReplacesItself()
    {
        // The belt material is made outside the builder so the test keeps a reference to it; its
        // offset starts at 0.25.
        Material belt = new Material { mainTextureOffset = new Vector2(0, 0.25f) };
        Scene("Scenery", () =>
        {
            MeshRenderer door = Add<MeshRenderer>("Door");
            door.material = new Material();
            door.gameObject.AddComponent<ColorDoor>();
            Test conveyor = Add<Test>("Belt");
            conveyor.aa = belt;
            conveyor.beltOffsetMoveSpeed = new Vector2(0, 0.6f);
            TurbinePropeller fan = Add<TurbinePropeller>("Fan");
            fan.rotationSpeedRange = new Vector2(90, 90);
            fan.rotationDirection = Vector3.up;
            // The Player tag marks the truck the arrow follows; while the truck is far from the
            // goal at the origin, the arrow is expected 3 above it.
            At("Truck", 0, 0, 30).tag = "Player";
            Arrow arrow = Add<Arrow>("Arrow");
            arrow.target = Obj("Goal").transform;
            arrow.offset = new Vector3(0, 3, 0);
            Transform props = Obj("Props").transform;
            At("Old", 5, 0, 7, props).AddComponent<Replace>().replaceObj = Obj("Post");
            At("Palm", 3, 0, 4, props).AddComponent<ItemSkin>().transform.localScale = Vector3.one * 2;
            Add<RoadPoint>("RoadPoint");
            Add<Dontde>("Keep");
        });
        GameObject keep = Find("Keep");
        Wait(0.3f);
        // After 0.3 s the door's color should be red at half strength; Color * 0.5 scales all four
        // channels, alpha included.
        Equal(Color.red * 0.5f, Find("Door").GetComponent<Renderer>().material.color);
        Wait(0.3f);
        // By 0.6 s in total, the belt offset has moved 0.6 * 0.6 = 0.36 from 0.25, giving 0.61 at
        // two decimals. The fan, turning at 90 degrees a second, reaches 54.
        Equal(0.25f + 0.6f * 0.6f, belt.mainTextureOffset.y, 2);
        Equal(54, Find("Fan").transform.eulerAngles.y, 0);
        Near(new Vector3(0, 3, 30), Find("Arrow").transform.position);
        // With the truck only 5 from the goal, the arrow is expected to shrink to zero scale.
        Find("Truck").transform.position = new Vector3(0, 0, 5);
        Wait(0.1f);
        Equal(Vector3.zero, Find("Arrow").transform.localScale);
        // Turning the belt off puts its offset back to the 0.25 it started with.
        Find("Belt").SetActive(false);
        Equal(0.25f, belt.mainTextureOffset.y);
        // By now Old has been swapped for a Post clone at Old's position, and the road point has
        // removed itself.
        Null(Find("Old"));
        Near(new Vector3(5, 0, 7), Find("Post(Clone)").transform.position);
        Null(Find("RoadPoint"));
        // ChangeSkin(1) replaces the palm with one of two tree variants, named A or B, which keeps
        // the palm's position and its scale of 2.
        Call("Palm", "ChangeSkin", 1);
        Transform tree = (Find("Tree1A(Clone)") ?? Find("Tree1B(Clone)")).transform;
        Null(Find("Palm"));
        Near(new Vector3(3, 0, 4), tree.position);
        Equal(Vector3.one * 2, tree.localScale);
        // Reloading the scene must leave the object carrying Dontde alive.
        Load("Scenery");
        True(keep);
    }

    [Fact]
    public void ImageNumberFontShowsDigitsFromTheRightWithoutLeadingZeros()
    {
        ImageNumberFontData data = Add<ImageNumberFontData>("Font");
        // Each sprite is named after its character, so the shown sprites can be read back as text.
        data.numberSpriteArray = "0123456789".Select(c => new Sprite { name = c.ToString() }).ToList();
        data.dotSpriteArray = new List<Sprite> { new Sprite { name = "." } };
        data.dollarSpriteArray = new List<Sprite> { new Sprite { name = "$" } };
        ImageNumberFont font = Add<ImageNumberFont>("Score");
        font.fontData = data;
        for (int i = 0; i < 4; i++)
        {
            // Four cells, each with an Image child, fix the width at four places; GetItems is
            // expected to collect them into elements and elementImages at matching indexes.
            Add<Image>("Digit", Obj("Cell", font.transform).transform);
        }
        Call("Score", "GetItems");
        Func<string, string> show = text =>
        {
            font.SetText(text);
            // A hidden cell prints as "_", so the string mirrors the four cells from left to
            // right.
            return string.Concat(font.elements.Select((e, i) => e.activeSelf ? font.elementImages[i].sprite.name : "_"));
        };
        // Leading zeros are hidden ("0040" gives "__40"). "$9.5" fills all four cells with dollar,
        // digit, dot and digit. A shorter "70" is aligned to the right.
        Equal("__40", show("0040"));
        Equal("$9.5", show("$9.5"));
        Equal("__70", show("70"));
    }

    [Fact]
    public void MapTurnsToAnExitOfItsRoadPiece()
    {
        Map road = Add<Map>("Road");
        road.is90 = true;
        HashSet<string> seen = new HashSet<string>();
        for (int i = 0; i < 40; i++)
        {
            // With entry (0, 1), the forty draws may give only two outcomes: no turn with exit x
            // 1, or a 90 degree turn with exit x -1. The sorted set must hold both, so each has to
            // appear at least once.
            road.ChooseRotateRandom(new Vector2(0, 1));
            seen.Add(Mathf.RoundToInt(road.transform.eulerAngles.y) + " " + road.outMapVec.x);
        }
        Equal(new[] { "0 1", "90 -1" }, seen.OrderBy(x => x));
    }
}

public class EditorToolTests : ComponentTest
{
    [Fact]
    public void Job27_ContextMenusFillTheShopSearchAndSave()
    {
        Shop shop = Add<Shop>("Shop");
        for (int i = 0; i < 2; i++)
        {
            BuyCashButton pack = Add<BuyCashButton>("Pack" + i, shop.transform);
            pack.icon = Add<Image>("Icon", pack.transform);
            pack.hotImage = Add<Image>("Hot", pack.transform);
            pack.priceText = Label("Price", pack.transform);
            pack.coinText = Label("Coins", pack.transform);
            pack.tempCoinText = Label("Bonus", pack.transform);
        }
        // The lists are indexed like the packs, so pack 1 gets key cash2, price 4.99, 8000 coins
        // and 2000 bonus coins.
        shop.itemsPurchaseKey = new List<string> { "cash1", "cash2" };
        shop.itemsPurchasePrice = new List<float> { 0.99f, 4.99f };
        shop.itemsAddCoinCount = new List<int> { 1000, 8000 };
        shop.itemsTempAddCoinCount = new List<int> { 0, 2000 };
        shop.cashButtonsIcons = new List<Sprite> { new Sprite(), new Sprite() };
        shop.hotCount = 1;
        Call("Shop", "GetCashButtons");
        Call("Shop", "FillInfos");
        // The texts come back in child order (Price, Coins, Bonus), so they read "$4.99", "8000",
        // "2000".
        Equal(new[] { "$4.99", "8000", "2000" }, shop.cashButtons[1].GetComponentsInChildren<Text>().Select(t => t.text));
        // With hotCount 1, only the second pack shows its hot image.
        Equal(new[] { false, true }, shop.cashButtons.Select(b => b.hotImage.gameObject.activeSelf));
        GameObjectSelector selector = shop.gameObject.AddComponent<GameObjectSelector>();
        selector.Reset();
        // The selector searches for SDKComponent, and the two buy buttons are expected as its
        // results, in the same order.
        selector.targetTypeName = "SDKComponent";
        shop.gameObject.AddComponent<SelectorEditorFlagCondition>().Reset();
        Call("Shop", "CullResultWithResearch");
        Equal(shop.cashButtons, selector.results);
        // Money is expected to be 5000 in memory but not yet in PlayerPrefs; the UserData_money
        // key appears only after Main's SaveUserData.
        Equal(5000, Money);
        False(PlayerPrefs.HasKey("UserData_money"));
        Call("Main", "SaveUserData");
        Equal(5000, PlayerPrefs.GetInt("UserData_money"));
        GameObject rule = Obj("GameRule");
        rule.SetActive(false);
        // AddLevelId on an inactive rule object should open a MessageBox reading "Show Button";
        // clicking the object named Button then removes the box.
        rule.AddComponent<CarParkGameRule>().AddLevelId();
        Equal("Show Button", Find("MessageBox").GetComponentInChildren<Text>().text);
        Call("Button", "OnPointerClick");
        Null(Find("MessageBox"));
    }

    /// <summary>
    /// Uses empty objects as the four prefabs and blank TransformInfo records for the start and the
    /// finish.
    /// </summary>
    static LevelCreator Creator()
    {
        LevelCreator level = Add<LevelCreator>("Level");
        level.loadAreaPrefab = Obj("Load");
        level.unloadAreaPrefab = Obj("Unload");
        level.startPointPrefab = Obj("Start");
        level.finalPointPrefab = Obj("Final");
        level.startPointInfo = new TransformInfo();
        level.finalPointInfo = new TransformInfo();
        return level;
    }

    /// <summary>
    /// Instantiates the prefab under the level, on the ground at local x and z, turned by angle
    /// degrees around y.
    /// </summary>
    static GameObject Place(GameObject prefab, LevelCreator level, float x, float z, float angle)
    {
        GameObject g = (GameObject)Object.Instantiate(prefab, level.transform);
        g.transform.localPosition = new Vector3(x, 0, z);
        g.transform.localEulerAngles = new Vector3(0, angle, 0);
        return g;
    }

    /// <summary>
    /// Names of the direct children, in sibling order.
    /// </summary>
    static string[] Children(Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToArray();
    }

    [Fact]
    public void LevelCreatorSavesClearsAndRebuildsTheLevel()
    {
        LevelCreator level = Creator();
        level.transform.position = new Vector3(100, 0, 0);
        for (int i = 0; i < 2; i++)
        {
            // Insert(0, …) puts each new area first, so the load list holds the z 70 area before
            // the z 30 one, and the unload list the z 90 area before the z 50 one.
            level.loadAreaList.Insert(0, Place(level.loadAreaPrefab, level, -20, 30 + 40 * i, 0));
            level.unloadArealist.Insert(0, Place(level.unloadAreaPrefab, level, 20, 50 + 40 * i, 90));
        }
        level.startpoint = Place(level.startPointPrefab, level, 0, 5, 180).transform;
        level.finalPoint = Place(level.finalPointPrefab, level, 0, -30, 0);
        Call("Level", "SaveLevel");
        // SaveLevel should rename and reorder the children: the start first, then load and unload
        // areas paired by index, then the final point.
        string[] order = { "Start(Clone)", "0LoadArea", "0UnLoadArea", "1LoadArea", "1UnLoadArea", "Final(Clone)" };
        Equal(order, Children(level.transform));
        Call("Level", "ClearLevel");
        Empty(Children(level.transform));
        Call("Level", "InstanceLevel");
        Equal(order, Children(level.transform));
        // After the rebuild, index 1 of the unload list is the area placed at local (20, 0, 90).
        // Under the level at x 100 it stands at (120, 0, 90) and keeps its 90 degree yaw.
        Near(new Vector3(120, 0, 90), level.unloadArealist[1].transform.position);
        Equal(90, level.unloadArealist[1].transform.eulerAngles.y, 1);
        // Start and final keep their local z values, 5 and -30, shifted by the level's x of 100.
        Near(new Vector3(100, 0, 5), level.startpoint.position);
        Near(new Vector3(100, 0, -30), level.finalPoint.transform.position);
    }

    [Fact]
    public void CreateLevelKeepsNumberAreasAndPicksStartAndFinalFromThePoints()
    {
        LevelCreator level = Creator();
        // With number 2, two of the four load and unload areas should be kept and renamed 0 and 1.
        level.number = 2;
        for (int i = 0; i < 4; i++)
        {
            level.loadAreaList.Add(Place(level.loadAreaPrefab, level, -20, 10 * i, 0));
            level.unloadArealist.Add(Place(level.unloadAreaPrefab, level, 20, 10 * i, 0));
            // The points sit at local z 5, 6, 7 and 8, so start and final must land in 5..8 and
            // differ.
            level.startAndFinalPoints.Add(At("Point", 0, 0, 5 + i, level.transform).transform);
        }
        Call("Level", "CreartLevel");
        Equal(new[] { "0LoadArea", "1LoadArea" }, level.loadAreaList.Select(a => a.name));
        Equal(new[] { "0UnLoadArea", "1UnLoadArea" }, level.unloadArealist.Select(a => a.name));
        // The point list is emptied and its objects destroyed, so a second CreartLevel has nothing
        // to pick from and the start stays where it was.
        Empty(level.startAndFinalPoints);
        Null(Find("Point"));
        float start = level.startpoint.localPosition.z, final = level.finalPoint.transform.localPosition.z;
        InRange(start, 5, 8);
        InRange(final, 5, 8);
        NotEqual(start, final);
        Call("Level", "CreartLevel");
        Equal(start, level.startpoint.localPosition.z);
    }

    [Fact]
    public void GoodTrigerListsSavesAndResetsItsGoods()
    {
        Transform truck = Obj("Truck").transform;
        BoxCollider box = Add<BoxCollider>("Cargo", truck);
        // A trigger 4 wide and 10 long holds the three boxes placed at local z -2, 0 and 2.
        box.size = new Vector3(4, 4, 10);
        box.isTrigger = true;
        GoodTriger triger = box.gameObject.AddComponent<GoodTriger>();
        triger.initParent = Obj("Goods", truck).transform;
        for (int i = 0; i < 3; i++)
        {
            At("Box" + i, 0, 0, 2 * i - 2, triger.initParent).AddComponent<GoodTypes>();
            Find("Box" + i).AddComponent<BoxCollider>().size = Vector3.one * 0.5f;
        }
        Call("Cargo", "GetGoodList");
        Call("Cargo", "SaveGoodTransfomInfo");
        // GetGoodList followed by SaveGoodTransfomInfo renames each good to "good".
        Equal(new[] { "good", "good", "good" }, triger.goods.Select(g => g.name));
        Wait(0.2f);
        // Within 0.2 s every good should be hidden and detached from its parent.
        All(triger.goods, g => False(g.gameObject.activeSelf || g.parent));
        truck.position = new Vector3(50, 0, 0);
        // After the truck moves to x 50, ResetGood puts goods[2] back at its saved offset, (50, 0,
        // 2), and all three count as inside the cargo box.
        Call("Cargo", "ResetGood");
        Wait(0.1f);
        Near(new Vector3(50, 0, 2), triger.goods[2].position);
        Equal(3, triger.totleGoods);
        // A good moved to the origin, 50 away from the truck, leaves the box, so the count drops
        // to 2.
        triger.goods[0].position = new Vector3(0, 0, 0);
        Wait(0.1f);
        Equal(2, triger.totleGoods);
    }

    [Fact]
    public void MaterialReplaceSwapsMaterialsAndLightsForDayAndNight()
    {
        Material day = new Material(), night = new Material(), glass = new Material();
        Transform city = Obj("City").transform;
        MeshRenderer house = Add<MeshRenderer>("House", Obj("Building1", city).transform);
        // The day material is in slot 0 and glass in slot 1; only the slot holding a listed day
        // material should change.
        house.sharedMaterials = new[] { day, glass };
        MeshRenderer car = Add<MeshRenderer>("Car", Obj("Road", city).transform);
        car.sharedMaterial = day;
        Light bulb = Add<Light>("Bulb", Obj("Building2", city).transform);
        MaterialReplace tool = Add<MaterialReplace>("Tool");
        tool.root = city;
        // Only renderers and lights under a parent whose name holds "Building" are collected, so
        // the car under Road is left out.
        tool.parentKeyStr = "Building";
        tool.dayMaterialList.Add(day);
        tool.nightMaterialList.Add(night);
        Call("Tool", "SearchChildrenTargetType");
        Call("Tool", "SearchChildrenPointLightTargetType");
        Equal(new[] { house }, tool.mapRendererList);
        Equal(new[] { bulb }, tool.mapPointLightList);
        // Night swaps day for night at the same list index and switches the bulb on; day swaps
        // back and switches it off.
        Call("Tool", "ChangeToNight");
        Equal(new[] { night, glass }, house.sharedMaterials);
        True(bulb.gameObject.activeSelf);
        Call("Tool", "ChangeToDay");
        Equal(new[] { day, glass }, house.sharedMaterials);
        False(bulb.gameObject.activeSelf);
    }

    [Fact]
    public void LevelMapFindsPointsUnderKeyParentsAndFiltersByFlatDistance()
    {
        LevelMap map = Add<LevelMap>("LevelMap");
        map.root = map.transform;
        map.parentKeyStr = "Trash";
        Transform trash = Obj("TrashPoints", map.root).transform;
        At("Near", 10, 0, 0, trash).AddComponent<MotorMissionPoint>();
        At("High", 18, 30, 0, trash).AddComponent<MotorMissionPoint>();
        At("Parked", 22, 0, 0, Obj("Parking", map.root).transform).AddComponent<MotorMissionPoint>();
        // Corner sits two levels down, under Block and then TrashCorner, and is still found, while
        // Parked under Parking is not.
        At("Corner", 0, 0, 22, Obj("TrashCorner", Obj("Block", map.root).transform).transform).AddComponent<MotorMissionPoint>();
        Call("LevelMap", "SearchChildrenTrashPointList");
        Equal(new[] { "Near", "High", "Corner" }, map.searchResultList.Select(p => p.name));
        Transform player = Obj("Player").transform;
        // With the player at the origin and 25 and 15 passed, Near at 10 drops out while High at
        // 18 and Corner at 22 stay. High's height of 30 is left out of the distance; counted in,
        // the distance would be about 35.
        Equal(new[] { "High", "Corner" }, map.GetAvailableMotorMissionPointList(map.searchResultList, player, 25, 15).Select(p => p.name));
        map.copyObjectPrefab = Obj("Marker");
        map.copyObjectTargetParent = Obj("Copies").transform;
        // Copies go under the target parent in result order, so child 1 stands at High's position.
        Call("LevelMap", "CopySearchResult");
        Near(new Vector3(18, 30, 0), map.copyObjectTargetParent.GetChild(1).position);
    }
}
