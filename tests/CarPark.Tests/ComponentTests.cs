using System;
using System.Collections.Generic;
using System.Linq;
using ExtensityMethodLibrary;
using PromotSystemLibrary;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using static Scenes;
using Object = UnityEngine.Object;

// The components no scene holds (JOBS.md 24-27), set up as the editor would, then the rules they rest on.
namespace ComponentTests
{
    public abstract class ComponentTest : TestHost
    {
        // A scene built by the test: Awake runs after the build, as in a loaded scene.
        protected static void Scene(string name, Action build)
        {
            EngineHost.RegisterScene(name, build);
            SceneManager.LoadScene(name);
            EngineHost.Step();
        }

        protected static GameObject At(string name, float x, float y, float z, Transform parent = null)
        {
            GameObject g = Obj(name, parent);
            g.transform.position = new Vector3(x, y, z);
            return g;
        }

        protected static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
        }
    }

    public class RideTests : ComponentTest
    {
        static VehicleControl Car(string name)
        {
            VehicleControl car = Add<VehicleControl>(name);
            car.gameObject.AddComponent<Rigidbody>();
            car.allWheels = Enumerable.Range(0, 4).Select(i => Add<WheelCollider>("Wheel" + i, car.transform)).ToArray();
            car.steeringWheels = car.allWheels.Take(2).ToArray();
            car.capstanWheels = car.allWheels.Skip(2).ToArray();
            car.wheelObjects = car.allWheels.Select(w => Obj("Mesh", w.transform)).ToArray();
            return car;
        }

        [Fact]
        public void Job24_VRidesTheCarOnceFadedAndCLeavesIt()
        {
            VehicleControl truck = Car("Truck"), bike = Car("Bike");
            Add<RideTriger>("Ride").car = truck.gameObject;
            Add<GoUpTriger>("GoUp").car = bike.gameObject;
            Press(KeyCode.V);
            Wait(0.3f);
            Assert.False(truck.isCanUse);
            Wait(0.5f);
            Assert.True(truck.isCanUse && bike.isCanUse);
            Press(KeyCode.C);
            Wait(1);
            Assert.False(truck.isCanUse || bike.isCanUse);
        }

        [Fact]
        public void Job25_VehicleControlDrivesBrakesSteersCapsSpeedAndResets()
        {
            Scene("Drive", () => Car("Truck").transform.position = new Vector3(1, 0, 2));
            VehicleControl car = Object.FindObjectOfType<VehicleControl>();
            car.motorTorque = 300;
            car.brakeTorque = 900;
            car.normalBrakeTorque = 10;
            car.maxSteeringAngle = 30;
            car.maxSpeed = 20;
            Call("Truck", "OnAcceleratorDown", -1);
            Call("Truck", "OnBrakeDown");
            Call("Truck", "SteeringAngle", 0.5f);
            car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 50);
            Wait(1);
            Assert.Equal(-300, car.capstanWheels[1].motorTorque);
            Assert.Equal(900, car.allWheels[3].brakeTorque);
            Assert.Equal(15, car.steeringWheels[0].steerAngle, 1);
            Assert.Equal(15, car.wheelObjects[0].transform.localEulerAngles.y, 1);
            Assert.Equal(20, car.GetComponent<Rigidbody>().velocity.magnitude, 1);
            Call("Truck", "OnAcceleratorUp");
            Call("Truck", "OnBrakeUp");
            Assert.Equal(0, car.capstanWheels[0].motorTorque);
            Assert.Equal(10, car.allWheels[0].brakeTorque);
            Call("Truck", "ResetVehicle");
            Assert.False(car);
            Near(new Vector3(1, 0, 2), Object.FindObjectOfType<VehicleControl>().transform.position);
        }
    }

    public class SceneryTests : ComponentTest
    {
        [Fact]
        public void Job26_SceneryAnimatesPlacesAndReplacesItself()
        {
            SceneChanger.index = 2;
            Material belt = new Material { mainTextureOffset = new Vector2(0, 0.25f) };
            Scene("Scenery", () =>
            {
                MeshRenderer door = Add<MeshRenderer>("Door");
                door.material = new Material();
                door.gameObject.AddComponent<ColorDoor>();
                Add<Light>("Lamp").gameObject.AddComponent<LightChange>();
                Test conveyor = Add<Test>("Belt");
                conveyor.aa = belt;
                conveyor.beltOffsetMoveSpeed = new Vector2(0, 0.6f);
                TurbinePropeller fan = Add<TurbinePropeller>("Fan");
                fan.rotationSpeedRange = new Vector2(90, 90);
                fan.rotationDirection = Vector3.up;
                Add<Animator>("Driver").gameObject.AddComponent<DriverMan>();
                At("Truck", 0, 0, 30).tag = "Player";
                Arrow arrow = Add<Arrow>("Arrow", Obj("Hud").transform);
                arrow.target = Obj("Goal").transform;
                arrow.offset = new Vector3(0, 3, 0);
                Transform props = Obj("Props").transform;
                At("Old", 5, 0, 7, props).AddComponent<Replace>().replaceObj = Obj("Post");
                At("Palm", 3, 0, 4, props).AddComponent<ItemSkin>().transform.localScale = Vector3.one * 2;
                Add<RoadPoint>("RoadPoint");
                Add<Dontde>("Keep");
                Transform ground = Add<Map>("Ground").transform;
                for (int i = 0; i < 4; i++)
                {
                    Add<MeshRenderer>(i.ToString(), ground);
                }
            });
            GameObject keep = Find("Keep");
            Wait(0.3f);
            Assert.Equal(Color.red * 0.5f, Find("Door").GetComponent<Renderer>().material.color);
            Wait(0.2f);
            Assert.Equal(Color.red, Find("Lamp").GetComponent<Light>().color);
            CrossPlatformInputManager.SetAxis("Horizontal", -1);
            Wait(0.1f);
            CrossPlatformInputManager.SetAxis("Horizontal", 0);
            Assert.True(Find("Driver").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DriveTurnLeft"));
            Assert.Equal(0.25f + 0.6f * 0.6f, belt.mainTextureOffset.y, 2);
            Assert.Equal(54, Find("Fan").transform.eulerAngles.y, 0);
            Near(new Vector3(0, 3, 30), Find("Arrow").transform.position);
            Assert.Null(Find("Arrow").transform.parent);
            Find("Truck").transform.position = new Vector3(0, 0, 5);
            Wait(0.1f);
            Assert.Equal(Vector3.zero, Find("Arrow").transform.localScale);
            Find("Belt").SetActive(false);
            Assert.Equal(0.25f, belt.mainTextureOffset.y);
            Assert.Null(Find("Old"));
            Near(new Vector3(5, 0, 7), Find("Post(Clone)").transform.position);
            Assert.Null(Find("RoadPoint"));
            Assert.Equal(new[] { "2" }, Find("Ground").GetComponentsInChildren<MeshRenderer>().Select(r => r.name));
            Call("Palm", "ChangeSkin", 1);
            Transform tree = (Find("Tree1A(Clone)") ?? Find("Tree1B(Clone)")).transform;
            Assert.Null(Find("Palm"));
            Assert.Equal("Props", tree.parent.name);
            Near(new Vector3(3, 0, 4), tree.position);
            Assert.Equal(Vector3.one * 2, tree.localScale);
            SceneChanger.index = 0;
            Load("Scenery");
            Assert.True(keep);
        }

        [Fact]
        public void Job26_HudWidgetsFollowTheirValues()
        {
            ImageSlot slot = Add<ImageSlot>("Slot");
            slot.text = Label("SlotText", slot.transform);
            slot.currentImage = Add<Image>("Fill", slot.transform);
            slot.warningImage = Add<Image>("Warning", slot.transform);
            slot.warningFillValue = new Vector2(0.8f, 1);
            slot.maxDelataSpeed = 0.5f;
            slot.Init(10, 8);
            slot.FreshInfo(9);
            PagePoint1 dots = Add<PagePoint1>("Dots");
            dots.selector = dots.gameObject.AddComponent<PageSelect>();
            dots.selector.maxPage = 3;
            dots.choosePoint = new Sprite();
            LayoutElementAdjust cell = Add<LayoutElementAdjust>("Cell");
            cell.gameObject.AddComponent<LayoutElement>();
            cell.gameObject.AddComponent<Image>().rectTransform.sizeDelta = new Vector2(40, 60);
            cell.rectAdjustValue = new Vector2(4, 2);
            MiniMap map = Add<MiniMap>("MiniMap");
            foreach (string name in new[] { "0LoadArea", "1LoadArea" })
            {
                MiniMapPoint point = Add<MiniMapPoint>(name);
                point.type = MiniMapPoint.MiniPointType.LoadArea;
                point.inMiniMapUI = Add<Image>("Icon", map.transform);
                point.inMiniMapUI.transform.position = new Vector3(map.points.Count, 2, 0);
                map.points.Add(point);
            }
            MiniMapPointTrack pin = Add<MiniMapPointTrack>("Pin");
            pin.currentTransform = pin.gameObject.AddComponent<Image>().rectTransform;
            pin.transform.position = new Vector3(0, 0, 5);
            pin.keyWord = "0Load";
            pin.targetMapType = MiniMapPoint.MiniPointType.LoadArea;
            pin.alwayTrack = true;
            Wait(1);
            Assert.Equal(0.5f, slot.currentImage.fillAmount, 1);
            Assert.Equal(Vector3.zero, slot.warningImage.transform.localScale);
            Assert.Equal(new Vector3(0, 2, 5), pin.transform.position);
            Call("Dots", "NextPage");
            Assert.Equal(3, dots.points.Count);
            Assert.Same(dots.choosePoint, dots.points[1].sprite);
            Assert.Null(dots.points[2].sprite);
            map.points[0].inMiniMapUI.transform.position = new Vector3(7, 8, 0);
            Wait(1);
            Assert.Equal("9/8t", slot.text.text);
            Assert.Equal(Vector3.one, slot.warningImage.transform.localScale);
            Assert.Equal(new Vector3(7, 8, 5), pin.transform.position);
            Call("Cell", "Reset");
            Assert.Equal(new[] { 44f, 62f, 44f, 62f }, new[] { cell.targetLayoutElement.minWidth, cell.targetLayoutElement.minHeight,
                cell.targetLayoutElement.preferredWidth, cell.targetLayoutElement.preferredHeight });
        }

        [Fact]
        public void ImageNumberFontShowsDigitsFromTheRightWithoutLeadingZeros()
        {
            ImageNumberFontData data = Add<ImageNumberFontData>("Font");
            data.numberSpriteArray = "0123456789".Select(c => new Sprite { name = c.ToString() }).ToList();
            data.dotSpriteArray = new List<Sprite> { new Sprite { name = "." } };
            data.dollarSpriteArray = new List<Sprite> { new Sprite { name = "$" } };
            ImageNumberFont font = Add<ImageNumberFont>("Score");
            font.fontData = data;
            font.limitWidth = 50;
            for (int i = 0; i < 4; i++)
            {
                Add<LayoutElement>("Cell", font.transform).minWidth = 20;
                Add<Image>("Digit", font.transform.GetChild(i));
            }
            Call("Score", "GetItems");
            Func<string, string> show = text =>
            {
                font.SetText(text);
                return string.Concat(font.elements.Select((e, i) => e.activeSelf ? font.elementImages[i].sprite.name : "_"));
            };
            Assert.Equal("__40", show("0040"));
            Assert.Equal(Vector3.one, font.transform.localScale);
            Assert.Equal("$9.5", show("$9.5"));
            Assert.Equal(Vector3.one * 50 / 80, font.transform.localScale);
            Assert.Equal("__70", show("70"));
            font.fillinfoFromRight = false;
            Assert.Equal("70__", show("70"));
        }

        [Fact]
        public void MapTurnsToAnExitOfItsRoadPiece()
        {
            Map road = Add<Map>("Road");
            road.is90 = true;
            HashSet<string> seen = new HashSet<string>();
            for (int i = 0; i < 40; i++)
            {
                road.ChooseRotateRandom(new Vector2(0, 1));
                seen.Add(Mathf.RoundToInt(road.transform.eulerAngles.y) + " " + road.outMapVec.x);
            }
            Assert.Equal(new[] { "0 1", "90 -1" }, seen.OrderBy(x => x));
            road.is90 = false;
            road.ChooseRotateRandom(new Vector2(-1, 0));
            Assert.Equal(new Vector2(-1, 0), road.outMapVec);
            Assert.Contains(Mathf.RoundToInt(road.transform.eulerAngles.y), new[] { 90, 270 });
        }
    }
}
