/*
 * Play-mode tests for the track and parking components. Each test builds a small scene inside
 * Build, then moves objects by setting their positions directly and waits with Run so triggers and
 * per-frame code can react. Each test then asserts on visible dialogs, shared static fields, prefs
 * or log text. Complete and MoveTo are the shared helpers: the game-over script's dialogs start
 * hidden, so Shown on "complete" or "fail" tells which outcome fired.
 */
using System.Text.RegularExpressions;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Examples;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class TrackComponentTests
{
    /// <summary>
    /// The dialogs start inactive, so a test can read the outcome from which one became shown.
    /// </summary>
    static GameCompleteScript Complete()
    {
        var complete = Scenes.Obj("GameComplete").AddComponent<GameCompleteScript>();
        complete.levelCompleteDialoge = Scenes.Obj("complete", active: false);
        complete.levelFailDialoge = Scenes.Obj("fail", active: false);
        return complete;
    }

    /// <summary>
    /// Teleports the object on the ground plane (y is always 0) and then waits, 0.1 s by default,
    /// so trigger events and Update run before the next assertion.
    /// </summary>
    static void MoveTo(string name, float x, float z = 0, float seconds = 0.1f)
    {
        Find(name).transform.position = new Vector3(x, 0, z);
        Run($"wait {seconds}");
    }

    /// <summary>
    /// A speed of 0 means the train stops inside the parking box and the level completes. A speed
    /// of 5 means it leaves and the level fails.
    /// </summary>
    [Theory]
    [InlineData(0, true)]
    [InlineData(5, false)]
    public void TrainWorkingCompletesStoppedOnParkingAndFailsLeavingIt(float speed, bool completed)
    {
        Build(() =>
        {
            var train = Scenes.Obj("Train");
            train.AddComponent<Rigidbody>();
            train.AddComponent<SplineController>().Speed = speed;
            Scenes.Box(train, Vector3.one, false);
            train.AddComponent<TrainWorking>().gameCond = Complete();
            Scenes.Box(Scenes.Obj("Parking", tag: "parking"), new Vector3(4, 4, 4), true);
        });
        // Lets the train, spawned at the origin inside the 4x4x4 parking trigger, settle there
        // before it is moved 10 units away.
        Run("wait 0.1");
        MoveTo("Train", 0, 10);
        Assert.Equal((completed, !completed), (Shown("complete"), Shown("fail")));
    }

    /// <summary>
    /// Bays sit 20 units apart on x, and each passes false as its third argument.
    /// </summary>
    static void Bay(GameObject bays, int number)
    {
        var bay = Scenes.Obj("Bay" + number, bays, false, position: new Vector3(number * 20, 0, 0));
        // Its first two children hold the corners, two each.
        var sides = new[] { Scenes.Obj("Front", bay), Scenes.Obj("Back", bay) };
        // Corner c goes to x = c%2*2-1 and z = c/2*4-2 with tag park(c+1). For example, c=3 gives
        // (1, 0, 2), tag park4, under Back.
        for (int c = 0; c < 4; c++)
            Scenes.Box(Scenes.Obj("corner", sides[c / 2], tag: "park" + (c + 1), position: new Vector3(c % 2 * 2 - 1, 0, c / 2 * 4 - 2)), Vector3.one, true);
        var walkers = Scenes.Obj("passenger", bay);
        // Three walkers stand at x=5, z=-1..1, turned -90 degrees to face the bay. They stay
        // disabled until boarding starts.
        for (int p = 0; p < 3; p++)
        {
            var walker = Scenes.Obj("Walker", walkers, position: new Vector3(5, 0, p - 1)).AddComponent<characterMovement>();
            walker.transform.rotation = Quaternion.Euler(0, -90, 0);
            walker.gameObject.AddComponent<Animation>();
            walker.dollar = Find("Dollar");
            walker.cashtext = Find("Cash").GetComponent<Text>();
            walker.enabled = false;
        }
    }

    [Fact]
    public void ParkingBaysBoardTheirPassengersThenTheLastBayCompletes()
    {
        LevelManager levels = null;
        Build(() =>
        {
            // Dollar and Cash must exist before Bay runs, because each walker looks them up with
            // Find.
            Scenes.Obj("Dollar").AddComponent<Animation>();
            Scenes.Obj("Cash").AddComponent<Text>();
            levels = Scenes.Obj("Levels", active: false).AddComponent<LevelManager>();
            levels.parkingpos = Scenes.Obj("ParkingPositions");
            for (int b = 0; b < 4; b++) Bay(levels.parkingpos, b);
            var camera = Scenes.Obj("Camera");
            var cameras = camera.AddComponent<CameraController>();
            cameras.smooth = camera.AddComponent<ChaseCam>();
            cameras.orbitCam = camera.AddComponent<MouseOrbitImproved>();
            var bus = Scenes.Obj("Bus", tag: "Player", position: new Vector3(0, 0, 50));
            bus.AddComponent<Rigidbody>();
            Scenes.Box(bus, new Vector3(2, 3, 4), false, new Vector3(0, 1.5f, 0));
            var cabCameras = Scenes.Obj("campos", Scenes.Obj("Cab", Scenes.Obj("Body", bus)));
            Scenes.Obj("Behind", cabCameras);
            Scenes.Obj("Inside", cabCameras);
            Scenes.Obj("Around", Scenes.Obj("campos", bus));
            Scenes.Obj("Sitting", Scenes.Obj("Passenger", bus), false);
            Scenes.Obj("Door", bus, tag: "door", position: new Vector3(1.2f, 0, 0));
            var parking = bus.AddComponent<checkparking>();
            parking.parkingbar = Scenes.Obj("Bar");
            parking.parkingbar.AddComponent<Image>().fillAmount = 0;
            parking.controls = Scenes.Obj("Controls");
            parking.gamecond = Complete();
            parking.campos = cameras;
            parking.controllers = Scenes.Obj("Control", active: false).AddComponent<GameControl>();
            // Three passengers matches the three walkers in each bay and the load count checked
            // later.
            LevelManager.passenger = 3;
            levels.SetParking(2);
        });
        // Picks an active bay that is not the final one. The bus is driven there first.
        var first = System.Linq.Enumerable.First(Host.Objects, g => g.name.StartsWith("Bay") && g.activeSelf && g != LevelManager.lastparking);
        // SetParking(2) is expected to leave exactly two of the four bays under parkingpos.
        Assert.Equal(2, levels.parkingpos.transform.childCount);
        Assert.True(first != LevelManager.lastparking && first.activeSelf && LevelManager.lastparking.activeSelf);
        var bar = Find("Bar").GetComponent<Image>();
        MoveTo("Bus", first.transform.position.x, 0, 0.3f);
        // A partial stay of 0.3 s should only partly fill the parking bar.
        Assert.InRange(bar.fillAmount, 0.3f, 0.9f);
        // Shifting the bus 1.5 units off the bay centre must reset the bar to empty.
        MoveTo("Bus", first.transform.position.x + 1.5f);
        Assert.Equal(0, bar.fillAmount);
        MoveTo("Bus", first.transform.position.x, 0, 1);
        // A full second in the bay should hide the controls and deactivate the bay's Front child.
        Assert.False(Shown("Controls") || first.transform.GetChild(0).gameObject.activeSelf);
        Run("wait 1.5");
        Assert.False(first.transform.FindChild("passenger").GetChild(2).GetComponent<characterMovement>().enabled);
        Run("wait 3.5");
        // After boarding, all three passengers are counted and 3000 cash is stored in prefs and
        // shown in the Cash text.
        Assert.Equal((3, 3000), (checkparking.passengerloadcount, Pref("cash")));
        Assert.Equal("3000", Find("Cash").GetComponent<Text>().text);
        Assert.True(Shown("Controls"));
        MoveTo("Bus", LevelManager.lastparking.transform.position.x, 0, 1);
        // At the last bay the seated passenger shows at once, but completion waits until after the
        // next 1.5 s.
        Assert.True(Shown("Sitting") && !Shown("Controls") && !Shown("complete"));
        Run("wait 1.5");
        Assert.True(Shown("complete"));
    }

    [Fact]
    public void ParkedBusStopsTrafficUntilItLeavesAndFailsOnAHit()
    {
        Build(() =>
        {
            var bus = Scenes.Obj("Bus");
            bus.AddComponent<Rigidbody>();
            Scenes.Box(bus, new Vector3(2, 3, 4), false);
            var parking = bus.AddComponent<checkparking>();
            parking.gamecond = Complete();
            // One passenger is enough for the bus to count as parked for this test.
            LevelManager.passenger = 1;
            var traffic = Scenes.Obj("Car", tag: "trafic", position: new Vector3(10, 0, 0));
            traffic.AddComponent<NavMeshAgent>().speed = 6;
            traffic.AddComponent<navMove>();
            Scenes.Box(traffic, Vector3.one, true);
            Scenes.Box(Scenes.Obj("Wreck", tag: "over", position: new Vector3(-10, 0, 0)), Vector3.one, false);
        });
        var agent = Find("Car").GetComponent<NavMeshAgent>();
        MoveTo("Car", 0);
        // A trafic-tagged car overlapping the bus is held at speed 0.
        Assert.Equal(0, agent.speed);
        MoveTo("Car", 10);
        // Once it moves away, its original speed of 6 returns, with no failure.
        Assert.Equal(6, agent.speed);
        Assert.False(Shown("fail"));
        // Touching an "over"-tagged solid box with the bus is what fails the level.
        MoveTo("Wreck", 0);
        Assert.True(Shown("fail"));
    }

    [Fact]
    public void CheckSigHoldsAtARedSignalUntilItTurns()
    {
        Build(() =>
        {
            Scenes.Obj("Car").AddComponent<NavMeshAgent>();
            Find("Car").AddComponent<checkSignals>();
            Scenes.Obj("Red", Scenes.Obj("Signal"));
        });
        // With Red active under Signal, CheckSig sets the static StopAtSignal flag.
        Run("press checkSignals.CheckSig Signal", "wait 1");
        Assert.True(checkSignals.StopAtSignal);
        Find("Red").SetActive(false);
        // After Red is hidden, the flag clears within 0.6 s. A later CheckSig with no red keeps it
        // false.
        Run("wait 0.6");
        Assert.False(checkSignals.StopAtSignal);
        Run("press checkSignals.CheckSig Signal");
        Assert.False(checkSignals.StopAtSignal);
    }

    [Fact]
    public void CheckSignalForPlayerLogsTheSignalAheadOncePerApproach()
    {
        Build(() =>
        {
            var look = Scenes.Obj("Driver").AddComponent<checkSignalForPlayer>();
            look.distance = 10;
            look.distance1 = 5;
            // The signal starts 20 units ahead, beyond both the 10 and 5 unit look distances.
            var signal = Scenes.Obj("Signal", position: new Vector3(0, 0, 20));
            Scenes.Obj("Red", signal);
            Scenes.Obj("Yellow", signal);
            Scenes.Box(Scenes.Obj("Stop", signal, tag: "sigstop"), Vector3.one, true);
        });
        string log = Printed(() => MoveTo("Signal", 0, 8, 1), log: true);
        // A full second of frames at 8 units must log each message once, not once per frame.
        Assert.Equal((1, 1), (Regex.Matches(log, "stop now").Count, Regex.Matches(log, "ruk jao").Count));
        Find("Red").SetActive(false);
        // Moving the signal back out to 20 resets the approach. With Red hidden, the second
        // approach logs "stop now" and "ready to go" once each and no red message.
        log = Printed(() => { MoveTo("Signal", 0, 20); MoveTo("Signal", 0, 8, 1); }, log: true);
        Assert.Equal((1, 1, 0), (Regex.Matches(log, "stop now").Count, Regex.Matches(log, "ready to go").Count, Regex.Matches(log, "ruk jao").Count));
    }

    [Fact]
    public void RotateTyresSpinsItsWheelEachFrame()
    {
        Build(() => Scenes.Obj("Wheel").AddComponent<rotateTyres>());
        Run("wait 0.034");
        var forward = Find("Wheel").transform.forward;
        // Forward starts as (0,0,1). A turn of 100 degrees about an axis perpendicular to z leaves
        // z = cos(100°), checked to three decimals.
        Assert.Equal(System.Math.Cos(100 * System.Math.PI / 180), forward.z, 3);
    }
}
