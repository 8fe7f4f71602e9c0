/*
 * Builds each scene in code. Register maps scene numbers 0 to 4 to builder methods. Each builder
 * creates its objects with the Obj, Add and Label helpers and sets the script fields it needs; it
 * then lets Fill give each remaining GameObject or plain component field a blank object. Common
 * gives each scene its ads object and a SoundManager, and the builders wire that SoundManager into
 * the scene's scripts. Gameplay lays out a main track with a junction to two branches and places
 * stations and tagged trigger boxes along it by z position. It then builds TrainCount trains,
 * which share one set of UI, camera and fuel objects.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Examples;

/// <summary>
/// The five scenes in build order, each built in code with the objects that its scripts reference
/// and the hierarchies that they navigate.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The station passenger groups, the selection trains and the gameplay trains are all made
    /// TrainCount times, while the price and bar arrays in TrainSelection are written out with two
    /// entries each.
    /// </summary>
    public const int TrainCount = 2;

    /// <summary>
    /// The number is the scene index: ModeSelection loads 2 for level selection and 3 for train
    /// selection, which match the builders registered here.
    /// </summary>
    public static void Register()
    {
        Host.Register(0, MainMenu);
        Host.Register(1, ModeSelectionScene);
        Host.Register(2, LevelSelection);
        Host.Register(3, TrainSelection);
        Host.Register(4, Gameplay);
    }

    /// <summary>
    /// The parent is set before the local position, so the position is relative to the parent, or
    /// to the world for a root; the object is activated or hidden last.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", Vector3 position = default)
    {
        var obj = new GameObject(name) { tag = tag };
        if (parent != null) obj.transform.parent = parent.transform;
        obj.transform.localPosition = position;
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Makes a fresh object and returns only the new component; the object is reached through
    /// gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        var label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Trigger zones pass true; solid bodies such as the locomotive and the armed person pass
    /// false.
    /// </summary>
    public static Collider Box(GameObject obj, Vector3 size, bool trigger, Vector3 center = default)
    {
        var box = obj.AddComponent<Collider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return box;
    }

    // Fills a script's unset object fields with blank objects named after the fields. Dialogs and
    // the names given start hidden.
    static T Fill<T>(T script, GameObject parent, params string[] hidden) where T : MonoBehaviour
    {
        // Fields are read from the static type T and include those it inherits; non-public fields
        // are never filled.
        foreach (var field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields that are already set are kept, which is why builders assign sound and their
            // own objects before calling Fill.
            if (field.GetValue(script) != null) continue;
            // The substring "ialog" matches both spellings used in field names, such as
            // exitDialogue and SettingDialoge, in any letter case.
            bool active = !hidden.Contains(field.Name) && field.Name.IndexOf("ialog", StringComparison.OrdinalIgnoreCase) < 0;
            // A GameObject field gets a blank child of parent. A component field that is not a
            // script gets a new object holding that component, added by reflection because the
            // type is known only at run time. Script fields, arrays, strings and numbers are left
            // as they are.
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Obj(field.Name, parent, active));
            else if (typeof(Component).IsAssignableFrom(field.FieldType) && !typeof(MonoBehaviour).IsAssignableFrom(field.FieldType))
                field.SetValue(script, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(field.FieldType).Invoke(Obj(field.Name, parent, active), null));
        }
        // Returning the script lets a call such as the cash warning label chain off Fill.
        return script;
    }

    // Every scene has its ad service and its sounds.
    static SoundManager Common()
    {
        // Each scene gets its own AdsManager, whose Awake makes it the static instance.
        var ads = Add<AdsManager>("AdsManager");
        ads.rateUsUrl = "https://play.google.com/store/apps/details?id=com.example.traingame";
        ads.moreAppsUrl = "https://play.google.com/store/apps/developer?id=Example+Games";
        var sound = Add<SoundManager>("SoundManager");
        // The SoundManager's AudioSource fields become children of its own object, all active,
        // since no name is passed as hidden and none contains "ialog".
        return Fill(sound, sound.gameObject);
    }

    static void MainMenu()
    {
        var sound = Common();
        var canvas = Obj("Canvas");
        var menu = Add<MainMenuScipt>("MainMenu", canvas);
        menu.sound = sound;
        // Fill creates exitDialogue and SettingDialoge hidden, so both exist before the lines
        // below use them.
        Fill(menu, canvas);
        Label("ExitQuestion", menu.exitDialogue, "Do you want to exit?");
        var settings = Add<GameSettings>("Settings", canvas);
        settings.sound = sound;
        // The settings' blank objects go under the settings dialog, so they show and hide with it;
        // this needs the Fill of the menu to have run first.
        Fill(settings, menu.SettingDialoge);
        // tiltslider exists only after the Fill above, so its range is set here.
        settings.tiltslider.maxValue = 2;
    }

    static void ModeSelectionScene()
    {
        var sound = Common();
        var canvas = Obj("Canvas");
        Add<ModeSelection>("ModeSelection", canvas).sound = sound;
        Label("Title", canvas, "City - Desert - Free mode");
    }

    static void LevelSelection()
    {
        var sound = Common();
        var canvas = Obj("Canvas");
        var select = Add<LevelSelectionScript>("LevelSelection", canvas);
        select.sound = sound;
        // Both level groups and their labels start hidden.
        select.Citylevels = Obj("Citylevels", canvas, false);
        select.Desertlevels = Obj("Desertlevels", canvas, false);
        for (int i = 1; i <= 2; i++)
        {
            Label("CityLevel" + i, select.Citylevels, "City level " + i, false);
            Label("DesertLevel" + i, select.Desertlevels, "Desert level " + i, false);
        }
        // Set before Fill and hidden here; otherwise Fill would create it active.
        select.videoWarningText = Label("videoWarningText", canvas, "No video available right now", false).gameObject;
        Fill(select, canvas, "loading");
    }

    static void TrainSelection()
    {
        var sound = Common();
        var canvas = Obj("Canvas");
        var select = Add<vehicleSelection>("VehicleSelection", canvas);
        select.sound = sound;
        select.vehicle = Obj("Vehicles");
        for (int i = 0; i < TrainCount; i++)
        {
            // Train i stands at x = i × 20, so Train0 is at 0 and Train1 at 20; its LookAt sits 2
            // up, and its CameraPoint a further (0, 3, -12) from the LookAt.
            var look = Obj("LookAt", Obj("Train" + i, select.vehicle, position: new Vector3(i * 20, 0, 0)), position: new Vector3(0, 2, 0));
            Obj("CameraPoint", look, position: new Vector3(0, 3, -12));
        }
        select.vehicleprices = new[] { 0, 5000 };
        select.SpeedBarValue = new[] { 0.5f, 0.8f };
        select.EngineBarValue = new[] { 0.4f, 0.7f };
        select.SteerBarValue = new[] { 0.6f, 0.6f };
        select.PowerBarValue = new[] { 0.3f, 0.9f };
        select.UnlockAllBuses_Product_id = "com.example.traingame.unlockall";
        select.chaseCam = Add<ChaseCam>("Camera");
        // GetChild(0) twice reaches Train0's LookAt, and once more its CameraPoint, so the camera
        // starts on the first train.
        select.chaseCam.LookAt = select.vehicle.transform.GetChild(0).GetChild(0);
        select.chaseCam.MoveTo = select.vehicle.transform.GetChild(0).GetChild(0).GetChild(0);
        // Made before Fill and hidden by hand, so Fill leaves it alone.
        select.ConratulationDialoge = Obj("ConratulationDialoge", canvas, false);
        select.ConratulationDialoge_text = Label("ConratulationText", select.ConratulationDialoge, "");
        // Fill returns the script, and the cashWaringDialoge it creates starts hidden because its
        // name contains "ialog".
        Label("CashWarning", Fill(select, canvas).cashWaringDialoge, "Not enough cash");
        var purchases = Add<PurchaseHandler>("PurchaseHandler", canvas);
        purchases.sound = sound;
        purchases.iap = Add<Sdkbox.IAP>("IAP");
    }

    static CurvySpline Track(string name, params Vector3[] points)
    {
        var track = Add<CurvySpline>(name);
        // Each point becomes a child named P0, P1 and so on at that position.
        for (int i = 0; i < points.Length; i++) Obj("P" + i, track.gameObject, position: points[i]);
        return track;
    }

    static GameObject Trigger(string name, GameObject parent, string tag, float z, float length = 4)
    {
        var obj = Obj(name, parent, tag: tag, position: new Vector3(0, 0, z));
        // The box is 8 wide, 4 high and length deep, lifted 1; a length of 40 at z 150 covers z
        // 130 to 170.
        Box(obj, new Vector3(8, 4, length), true, new Vector3(0, 1, 0));
        return obj;
    }

    // A station: its marker (child 0) and its waiting passengers, a group of four for each train
    // standing together, so that those who are called board together.
    static void Station(string name, GameObject level, float z)
    {
        var station = Trigger(name, level, "parking", z, 40);
        Obj("Marker", station);
        var groups = Obj("passengers", station);
        for (int t = 0; t < TrainCount; t++)
        {
            var group = Obj("ForTrain" + t, groups);
            for (int p = 0; p < 4; p++)
            {
                // Train t's group stands at x = 6 + t, with each of its four passengers 0.1
                // further along z; each passenger carries the Animation that PassengerController
                // plays and a trigger box.
                var man = Obj("Passenger" + p, group, tag: "passenger", position: new Vector3(6 + t, 0, p * 0.1f));
                man.AddComponent<Animation>();
                man.AddComponent<PassengerController>();
                Box(man, new Vector3(0.5f, 2, 0.5f), true, new Vector3(0, 1, 0));
            }
        }
    }

    static void Gameplay()
    {
        var sound = Common();
        // The main track runs along z from 0 to 600, where both branches start; the left branch
        // ends at x -60 and the right at x 60, both at z 700.
        var main = Track("MainTrack", new Vector3(0, 0, 0), new Vector3(0, 0, 600));
        // TrackJunction looks up the CurvySpline on its own object, so it must sit on the main
        // track.
        var junction = main.gameObject.AddComponent<TrackJunction>();
        junction.leftTrack = Track("LeftTrack", new Vector3(0, 0, 600), new Vector3(-60, 0, 700));
        junction.rightTrack = Track("RightTrack", new Vector3(0, 0, 600), new Vector3(60, 0, 700));

        var canvas = Obj("Canvas");
        var control = Add<GameControl>("GameControl"); // outside the canvas that the map hides
        control.sound = sound;
        control.trainBrakeRatio = 1;
        control.vehicleUiControls = Obj("vehicleUiControls", canvas);
        control.trainSlider = Add<Slider>("SpeedSlider", control.vehicleUiControls);
        control.trainSliderLeftRight = Add<Slider>("JunctionSlider", control.vehicleUiControls);
        // With a minimum of -1 the junction slider has a negative side as well as a positive one.
        control.trainSliderLeftRight.minValue = -1;
        control.controldialoge = Obj("controldialoge", canvas);
        control.carsignals = Obj("carsignals", canvas);
        Obj("RightSignal", control.carsignals, false);
        Obj("LeftSignal", control.carsignals, false);
        control.fuelbar = Obj("fuelbar", canvas);
        // TimeerScript sets open and close on this Animator when fuel runs low, so the Animator
        // must be present.
        control.fuelbar.AddComponent<Animator>();
        control.directionalLight = Add<Light>("DirectionalLight");
        control.directionalLight.gameObject.AddComponent<Animator>();
        // Assigned inline and hidden; GameCompleteScript shows it after a completed level unless
        // rateuscounter is -1.
        Label("Rate", control.rateUsDialoge = Obj("rateUsDialoge", canvas, false), "Do you like the game? Rate us!");
        Fill(control, canvas, "leftSignalActiveBtn", "rightSignalActiveBtn", "parkingSignalActiveBtn", "SpeedUppassengers", "busdoorbtn", "backlights");

        var levels = Add<LevelManager>("LevelManager");
        // LevelManager and GameControl share one objective dialog.
        levels.objectivedialoge = control.ObjectiveDialoge = Obj("ObjectiveDialoge", canvas, false);
        Label("ObjectiveText", Obj("Panel", levels.objectivedialoge), "Pick up the passengers at the first station and take them to the next one.");
        levels.cashtext = Label("Cash", canvas, "");
        levels.parkingpos = Obj("ParkingPositions");
        levels.Civilians = Obj("Civilians");
        // Both levels start hidden, as children of LevelManager.
        var level1 = Obj("Level1", levels.gameObject, false);
        var level2 = Obj("Level2", levels.gameObject, false);
        // Two entries, both on the main track: the start at 20 lies before Level1's stations at
        // 150 and 350, and the one at 380 lies before Level2's first trigger at 400.
        levels.levelInfo.Add(new LevelInfo { spline = main, position = 20, maxSpeed = 30, Direction = 1 });
        levels.levelInfo.Add(new LevelInfo { spline = main, position = 380, maxSpeed = 30, Direction = 1 });

        Station("Station1", level1, 150);
        Station("Station2", level1, 350);

        Trigger("SpeedWarning", level2, "speedwarning", 400);
        Trigger("FuelPump", level2, "pumpparking", 420);
        Trigger("DirectionCheck", level2, "checkdirection", 440);
        Trigger("Rain", level2, "rain", 470, 20);
        // Gate is a child of the checkpost trigger and carries its own Animator.
        Add<Animator>("Gate", Trigger("Checkpost", level2, "checkpost", 500));
        Trigger("ArmyCheckpost", level2, "checkpostarmy", 515).AddComponent<Animator>();
        var signal = Trigger("Signal", level2, "signal", 530);
        Obj("Red", signal);
        // Only the red light starts active.
        Obj("Yellow", signal, false);
        Obj("Green", signal, false);
        Trigger("StopWarning", level2, "stopwarning", 545);
        var traffic = Obj("TrafficTrain", level2);
        traffic.AddComponent<TrainManager>().enabled = false;
        var trafficLoco = Add<SplineController>("Loco", traffic);
        // The traffic train runs on its own track, 10 to the left of the main one, starting at 570
        // with Direction -1.
        trafficLoco.Spline = Track("TrafficTrack", new Vector3(-10, 0, 0), new Vector3(-10, 0, 700));
        trafficLoco.Position = 570;
        trafficLoco.Direction = -1;
        var activate = Trigger("ActivateZone", Obj("Body", trafficLoco.gameObject), "activetrain", 0);
        activate.transform.localPosition = new Vector3(-10, 0, 0); // the traffic train faces back, so this is over the main track
        // Set in world space after creation; (-48, 0, 680) lies four fifths of the way along the
        // left branch from (0, 0, 600) to (-60, 0, 700).
        Trigger("Water", level2, "water", 0).transform.position = new Vector3(-48, 0, 680);
        var armed = Obj("ArmedPerson", level2, tag: "armedperson");
        // (24, 0, 640) lies two fifths of the way along the right branch, and the Crash trigger
        // below at (54, 0, 690) lies nine tenths along it.
        armed.transform.position = new Vector3(24, 0, 640);
        // A solid box, unlike the trigger zones around it.
        Box(armed, new Vector3(1, 2, 1), false, new Vector3(0, 1, 0));
        armed.AddComponent<Animator>();
        armed.AddComponent<SWS.splineMove>();
        Trigger("Crash", level2, "over", 0).transform.position = new Vector3(54, 0, 690);

        var complete = Add<GameCompleteScript>("GameComplete", canvas);
        Fill(complete, canvas);
        // Fill created levelFailDialoge hidden, and this label inside it is handed to every train
        // as failedReason.
        var failedReason = Label("FailedReason", complete.levelFailDialoge, "Level failed");
        var fuel = Add<TimeerScript>("Fuel", canvas);
        fuel.fuelBar = Add<Image>("FuelBar", control.fuelbar);
        fuel.gamecond = complete;
        // GameControl and every BusWorking share this one fuel script.
        control.timersScript = fuel;

        var camera = Obj("MainCamera");
        var cameras = Add<CameraController>("CameraController");
        cameras.smooth = camera.AddComponent<ChaseCam>();
        cameras.orbitCam = camera.AddComponent<MouseOrbitImproved>();
        // The orbit camera starts disabled, so only the chase camera is enabled.
        cameras.orbitCam.enabled = false;
        var map = Add<MapManager>("MapManager");
        map.MainCamera = camera;
        map.mainCanvas = canvas;
        // The map's blank objects go under a separate MapCanvas, with the named ones hidden.
        Fill(map, Obj("MapCanvas"), "mapCamera", "CancelBtn", "mapHint");

        // These UI objects exist once and are shared by every train's BusWorking below.
        var parkingbar = Add<Image>("parkingbar", canvas, false).gameObject;
        var turnAround = Label("TurnArround", canvas, "Wrong way! Turn around", false).gameObject;
        var warningText = Label("warningText", canvas, "Slow down, speed limit ahead", false).gameObject;
        var miniMap = Obj("MiniMap", canvas);
        var rainEffect = Obj("rainEffect", null, false);

        var vehicles = Add<VehicleManager>("VehicleManager");
        vehicles.levelManager = levels;
        vehicles.controller = control;
        vehicles.camController = cameras;
        vehicles.vehicles = new GameObject[TrainCount];
        for (int i = 0; i < TrainCount; i++)
        {
            var root = vehicles.vehicles[i] = Obj("Train" + i);
            root.AddComponent<Rigidbody>();
            root.AddComponent<TrainManager>();
            // The locomotive sits under Head and carries the audio, the sound controller and the
            // solid 3 × 3 × 14 box, centred 5 behind it.
            var loco = Add<SplineController>("Locomotive", Obj("Head", root)).gameObject;
            loco.AddComponent<AudioSource>();
            loco.AddComponent<TrainSoundController>();
            Box(loco, new Vector3(3, 3, 14), false, new Vector3(0, 1.5f, -5));
            var campos = Obj("campos", loco);
            Obj("ChasePoint", campos, position: new Vector3(0, 5, -15));
            Obj("InsideCamera", campos, false, position: new Vector3(0, 2, 1));
            Obj("TopPoint", campos, position: new Vector3(0, 12, -5));
            Obj("DoorCamera", campos, false, position: new Vector3(6, 2, -10));
            var wagon = Add<SplineController>("Wagon", Obj("Cars", root));
            // The wagon's spline position is set to -10.
            wagon.Position = -10;
            // PassengerController walks a passenger placed under this object to its position, so
            // this is where boarded passengers end up.
            Obj("passengers", wagon.gameObject, position: new Vector3(0, 1, 0));
            // Tagged door, the tag PassengerController looks up to find where to walk.
            Obj("Door", wagon.gameObject, tag: "door", position: new Vector3(1.5f, 1, 0));
            var working = root.AddComponent<BusWorking>();
            working.parkingbar = parkingbar;
            working.TurnArround = turnAround;
            working.warningText = warningText;
            working.MiniMap = miniMap;
            working.rainEffect = rainEffect;
            working.doors = Add<Animator>("doors", wagon.gameObject).gameObject;
            working.camcontrol = cameras;
            working.gamecond = complete;
            working.controller = control;
            working.fuelBars = control.fuelbar;
            working.time = fuel;
            working.SpeedUppassengers = control.SpeedUppassengers;
            working.vehicleControls = control.vehicleUiControls;
            working.busdoorbtn = control.busdoorbtn;
            working.sound = sound;
            working.directionalLight = control.directionalLight.gameObject;
            working.failedReason = failedReason;
        }
    }
}
