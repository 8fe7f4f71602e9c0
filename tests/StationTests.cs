using System.Linq;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StationTests
{
    static Animator Anim(string name) => Game.Find(name).GetComponent<Animator>();
    static string Warning => Game.Find("warningText").GetComponent<Text>().text;

    // Drives on for two seconds from there and brakes: the train stops 30 on.
    static void StopAfter(float place)
    {
        Game.Place(place);
        Game.Run("slider SpeedSlider 20", "wait 2", "press GameControl.ReverseButtonPressed", "wait 2", "press GameControl.ReverseButtonReleased");
    }

    [Fact]
    public void PassengersBoardAtTheFirstStopAndLeaveAtTheNextToCompleteTheLevel()
    {
        Game.Drive(1);
        var bus = Game.Get<BusWorking>();
        StopAfter(130);
        Assert.Equal("Untagged", Game.Find("Station1").tag);
        Assert.Null(Game.Find("Station1").transform.FindChild("Marker"));
        Assert.True(Game.Shown("DoorCamera") && Game.Shown("busdoorbtn") && !Game.Shown("MainCamera") && !Game.Shown("vehicleUiControls"));
        Assert.True(Game.Find("passenger").GetComponent<AudioSource>().isPlaying);
        Assert.Equal((0f, 0f), (Game.Get<GameControl>().trainSlider.value, Game.Head.Speed));
        Game.Run("press GameControl.BusDoor");
        Assert.True(Anim("doors").GetBool("dooropen") && Game.Shown("SpeedUppassengers") && !Game.Shown("busdoorbtn"));
        Game.Run("wait 4");
        Assert.Equal(3, bus.passengers.transform.childCount);
        Assert.True(bus.passengers.transform.GetChild(0).GetComponent<PassengerController>().isInBus);
        Game.Run("wait 2");
        Assert.True(Anim("doors").GetBool("doorclose"));
        Game.Run("wait 3");
        Assert.True(Game.Shown("vehicleUiControls") && Game.Shown("MainCamera") && !Game.Shown("DoorCamera"));

        StopAfter(330);
        Assert.True(Game.Shown("busdoorbtn"));
        Game.Run("press GameControl.BusDoor", "wait 0.5");
        Assert.False(Game.Shown("levelCompleteDialoge"));
        Game.Run("wait 1.5");
        Assert.Equal(0, bus.passengers.transform.childCount);
        Assert.Equal(3, bus.inBusPassengersTotalCount);
        Assert.True(Game.Shown("levelCompleteDialoge"));
    }

    [Fact]
    public void PassingAStationWithoutStoppingFails()
    {
        Game.Drive(1);
        Game.Place(100);
        Game.Run("slider SpeedSlider 30", "wait 4");
        Assert.True(Game.Shown("levelFailDialoge"));
        Assert.Equal("You Crossed the station without Stoping the train", Game.Find("FailedReason").GetComponent<Text>().text);
    }

    [Fact]
    public void FuelPumpStopsTheTrainAndRefillsAfterItsAnimation()
    {
        Game.Drive(2);
        Game.Place(417);
        Game.Run("slider SpeedSlider 10", "wait 0.5");
        Assert.False(Game.Shown("FuelPump"));
        Assert.Equal((0f, 0f, 0f), (Game.Get<GameControl>().trainSlider.value, Game.Get<GameControl>().currentSpeed, Game.Head.Speed));
        Assert.True(Anim("fuelbar").GetBool("open"));
        Assert.True(Game.Find("FuelBar").GetComponent<Image>().fillAmount < 1);
        Game.Run("wait 0.6");
        Assert.True(Game.Find("FuelBar").GetComponent<Image>().fillAmount > 0.999f);
    }

    [Fact]
    public void WarningsShowOnceAndTheSignalAndTrafficTrainStart()
    {
        Game.Drive(2);
        Game.Place(399);
        Game.Run("wait 0.1");
        Assert.True(Game.Shown("warningText"));
        Game.Run("wait 2");
        Assert.False(Game.Shown("warningText"));
        Game.Place(390);
        Game.Place(399);
        Game.Run("wait 0.1");
        Assert.False(Game.Shown("warningText"));
        Game.Place(545);
        Game.Run("wait 0.1");
        Assert.Equal("Stop At Green Area", Warning);
        Game.Place(530);
        Game.Run("wait 1.9");
        Assert.Equal("Cross Ahead Follow Signals", Warning);
        Assert.True(Game.Shown("Red") && !Game.Shown("Yellow"));
        Game.Run("wait 0.2");
        Assert.True(Game.Shown("Yellow") && !Game.Shown("Red"));
        Game.Run("wait 0.5");
        Assert.True(Game.Shown("Green") && !Game.Shown("Yellow"));
        Game.Place(570);
        Game.Run("wait 1");
        var traffic = Game.Find("TrafficTrain").GetComponent<TrainManager>();
        Assert.True(traffic.enabled && traffic.Speed == 25);
        Assert.InRange(Game.Find("Loco").GetComponent<SplineController>().Position, 544, 546);
    }

    [Fact]
    public void RainAndCheckpostsLastWhileInside()
    {
        Game.Drive(2);
        Game.Place(470);
        Game.Run("wait 0.1");
        Assert.True(Anim("DirectionalLight").GetBool("isdim") && Game.Shown("rainEffect"));
        Game.Place(500);
        Game.Run("wait 0.1");
        Assert.True(Anim("DirectionalLight").GetBool("islight") && !Game.Shown("rainEffect"));
        Assert.True(Anim("Gate").GetBool("isopen"));
        Game.Place(515);
        Game.Run("wait 0.1");
        Assert.True(Anim("Gate").GetBool("isclose") && !Anim("Gate").GetBool("isopen"));
        Assert.True(Anim("ArmyCheckpost").GetBool("salute") && Game.Find("checkPost").GetComponent<AudioSource>().isPlaying);
        Game.Run("wait 1");
        Assert.False(Anim("ArmyCheckpost").GetBool("salute"));
        Game.Place(530);
        Game.Run("wait 0.1");
        Assert.False(Game.Find("checkPost").GetComponent<AudioSource>().isPlaying);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(180, true)]
    public void DirectionCheckWarnsOnTheWrongWay(float turn, bool warned)
    {
        Game.Drive(2);
        Game.Find("DirectionCheck").transform.Rotate(0, turn, 0);
        Game.Place(440);
        Game.Run("wait 0.1");
        Assert.Equal(warned, Game.Shown("TurnArround"));
    }

    [Theory]
    [InlineData("LeftTrack", 93, false, "Level failed")]
    [InlineData("RightTrack", 105, false, "You Hit the train.")]
    [InlineData("RightTrack", 47, true, "Level failed")]
    public void HazardsOnTheBranchesFail(string track, float place, bool armedPerson, string reason)
    {
        Game.Drive(2);
        foreach (var car in Game.Find("Train0").GetComponentsInChildren<SplineController>()) car.Spline = Game.Find(track).GetComponent<CurvySpline>();
        Game.Place(place);
        Game.Run("wait 0.1");
        Assert.Equal(armedPerson, Game.Shown("warningText"));
        Assert.Equal(!armedPerson, Game.Shown("levelFailDialoge"));
        Game.Run("wait 2");
        Assert.True(Game.Shown("levelFailDialoge"));
        Assert.Equal(reason, Game.Find("FailedReason").GetComponent<Text>().text);
    }
}
