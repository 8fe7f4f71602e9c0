/*
 * Drives levels 1 and 2 through the track's zones: stations, the fuel pump, warnings, signals,
 * rain, a checkpoint, a direction check and hazards on the branches. Each test jumps the train
 * with Place or stops it with StopAfter, then waits briefly so the zone can react. It then checks
 * the UI, animator flags, sounds and the failure text. StopAfter moves the train 30 on from where
 * it is placed, so StopAfter(130) halts it at 160.
 */
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class StationTests
{
    static string Warning => Find("warningText").GetComponent<Text>().text;
    static bool CheckpostSound => Find("checkPost").GetComponent<AudioSource>().isPlaying;
    static string Reason => Find("FailedReason").GetComponent<Text>().text;

    // Drives on for two seconds from there and brakes: the train stops 30 on.
    static void StopAfter(float place)
    {
        Place(place);
        Run("slider SpeedSlider 20", "wait 2", "press GameControl.ReverseButtonPressed", "wait 2", "press GameControl.ReverseButtonReleased");
    }

    [Theory]
    [InlineData(0, "MainCamera")]
    [InlineData(3, "DoorCamera")]
    public void PassengersBoardAtTheFirstStopAndLeaveAtTheNextToCompleteTheLevel(int cameraPresses, string camera)
    {
        Drive(1);
        // Presses before the stop choose the camera. With none pressed the main camera must return
        // after boarding, and with three pressed the door camera stays.
        for (int press = 0; press < cameraPresses; press++) Run("press CameraController.CamBtnClick");
        var bus = Get<BusWorking>();
        StopAfter(130);
        // Stopping at the first station clears its tag and removes its marker. It then swaps to
        // the door camera, hides the driving controls and zeroes both the slider and the speed.
        Assert.Equal("Untagged", Find("Station1").tag);
        Assert.Null(Find("Station1").transform.FindChild("Marker"));
        Assert.True(Shown("DoorCamera") && Shown("busdoorbtn") && !Shown("MainCamera") && !Shown("vehicleUiControls"));
        Assert.True(Find("passenger").GetComponent<AudioSource>().isPlaying);
        Assert.Equal((0f, 0f), (Get<GameControl>().trainSlider.value, Head.Speed));
        Run("press GameControl.BusDoor");
        Assert.True(Anim("doors").GetBool("dooropen") && Shown("SpeedUppassengers") && !Shown("busdoorbtn"));
        // Four seconds after the door opens, three passengers are aboard. Two seconds later the
        // doors close, and three seconds after that the controls return.
        Run("wait 4");
        Assert.Equal(3, bus.passengers.transform.childCount);
        Assert.True(bus.passengers.transform.GetChild(0).GetComponent<PassengerController>().isInBus);
        Run("wait 2");
        Assert.True(Anim("doors").GetBool("doorclose"));
        Run("wait 3");
        Assert.True(Shown("vehicleUiControls") && Shown(camera) && Shown("MainCamera") != Shown("DoorCamera"));

        // At the next stop the passengers leave within two seconds, and only then does the level
        // complete, having counted all three.
        StopAfter(330);
        Assert.True(Shown("busdoorbtn"));
        Run("press GameControl.BusDoor", "wait 0.5");
        Assert.False(Shown("levelCompleteDialoge"));
        Run("wait 1.5");
        Assert.Equal(0, bus.passengers.transform.childCount);
        Assert.Equal(3, bus.inBusPassengersTotalCount);
        Assert.True(Shown("levelCompleteDialoge"));
    }

    [Fact]
    public void PassingAStationWithoutStoppingFails()
    {
        Drive(1);
        Place(100);
        // From 100 at speed 30, four seconds carry the train through the station without a stop,
        // which fails the level with this reason.
        Run("slider SpeedSlider 30", "wait 4");
        Assert.True(Shown("levelFailDialoge"));
        Assert.Equal("You Crossed the station without Stoping the train", Reason);
    }

    [Fact]
    public void FuelPumpStopsTheTrainAndRefillsAfterItsAnimation()
    {
        Drive(2);
        Place(417);
        // Half a second at speed 10 from 417 reaches the pump. The pump hides, the train is held
        // at zero and the fuel bar opens. The tank is full within the next 0.6 seconds.
        Run("slider SpeedSlider 10", "wait 0.5");
        Assert.False(Shown("FuelPump"));
        Assert.Equal((0f, 0f, 0f), (Get<GameControl>().trainSlider.value, Get<GameControl>().currentSpeed, Head.Speed));
        Assert.True(Anim("fuelbar").GetBool("open"));
        Assert.True(Fuel < 1);
        Run("wait 0.6");
        Assert.True(Fuel > 0.999f);
    }

    [Fact]
    public void WarningsShowOnceAndTheSignalAndTrafficTrainStart()
    {
        Drive(2);
        Place(399);
        Run("wait 0.1");
        Assert.True(Shown("warningText"));
        Run("wait 2");
        Assert.False(Shown("warningText"));
        // Leaving the zone and coming back in must not show the warning a second time.
        Place(390);
        Place(399);
        Run("wait 0.1");
        Assert.False(Shown("warningText"));
        Place(545);
        Run("wait 0.1");
        Assert.Equal("Stop At Green Area", Warning);
        // At 530 the signal runs from red to yellow between 1.9 and 2.1 seconds, and to green by
        // 2.6.
        Place(530);
        Run("wait 1.9");
        Assert.Equal("Cross Ahead Follow Signals", Warning);
        Assert.True(Shown("Red") && !Shown("Yellow"));
        Run("wait 0.2");
        Assert.True(Shown("Yellow") && !Shown("Red"));
        Run("wait 0.5");
        Assert.True(Shown("Green") && !Shown("Yellow"));
        // From 570, the traffic train must be running at 25 within a second, with its loco near
        // 545.
        Place(570);
        Run("wait 1");
        var traffic = Find("TrafficTrain").GetComponent<TrainManager>();
        Assert.True(traffic.enabled && traffic.Speed == 25);
        Assert.InRange(Find("Loco").GetComponent<SplineController>().Position, 544, 546);
    }

    [Fact]
    public void RainAndCheckpostsLastWhileInside()
    {
        Drive(2);
        // Entering the rain zone at 470 dims the light and starts the rain. At 500 the light
        // returns and the gate opens. At 515 the gate closes and the post salutes with sound for
        // under a second. Reaching 530 stops the sound.
        Place(470);
        Run("wait 0.1");
        Assert.True(Anim("DirectionalLight").GetBool("isdim") && Shown("rainEffect"));
        Place(500);
        Run("wait 0.1");
        Assert.True(Anim("DirectionalLight").GetBool("islight") && !Shown("rainEffect"));
        Assert.True(Anim("Gate").GetBool("isopen"));
        Place(515);
        Run("wait 0.1");
        Assert.True(Anim("Gate").GetBool("isclose") && !Anim("Gate").GetBool("isopen"));
        Assert.True(Anim("ArmyCheckpost").GetBool("salute") && CheckpostSound);
        Run("wait 1");
        Assert.False(Anim("ArmyCheckpost").GetBool("salute"));
        Place(530);
        Run("wait 0.1");
        Assert.False(CheckpostSound);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(180, true)]
    public void DirectionCheckWarnsOnTheWrongWay(float turn, bool warned)
    {
        Drive(2);
        // Turning the direction check by 180 degrees makes the train pass it the wrong way, which
        // shows the turn-around warning. Turning by 0 does not.
        Find("DirectionCheck").transform.Rotate(0, turn, 0);
        Place(440);
        Run("wait 0.1");
        Assert.Equal(warned, Shown("TurnArround"));
    }

    [Theory]
    [InlineData("LeftTrack", 93, false, "Level failed")]
    [InlineData("RightTrack", 105, false, "You Hit the train.")]
    [InlineData("RightTrack", 47, true, "Level failed")]
    public void HazardsOnTheBranchesFail(string track, float place, bool armedPerson, string reason)
    {
        Drive(2);
        // Every car of Train0 is moved onto the branch spline before placing. Hitting the train at
        // 105 fails with its own reason. The armed person at 47 first shows a warning, and the
        // level fails within 2.1 seconds.
        foreach (var car in Find("Train0").GetComponentsInChildren<SplineController>()) car.Spline = Find(track).GetComponent<CurvySpline>();
        Place(place);
        Run("wait 0.1");
        Assert.Equal(armedPerson, Shown("warningText"));
        Assert.Equal(!armedPerson, Shown("levelFailDialoge"));
        Run("wait 2");
        Assert.True(Shown("levelFailDialoge"));
        Assert.Equal(reason, Reason);
    }
}
