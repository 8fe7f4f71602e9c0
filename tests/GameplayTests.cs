using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
    static Animator Anim(string name) => Game.Find(name).GetComponent<Animator>();
    static float Fuel => Game.Find("FuelBar").GetComponent<Image>().fillAmount;

    [Fact]
    public void LevelStartsWithTheChosenTrainOnItsTrack()
    {
        Game.Load(4, ("levelno", 2), ("ModeNo", 1), ("vehicle", 1), ("cash", 700));
        Assert.True(Game.Shown("ObjectiveDialoge") && Game.Shown("Level2") && !Game.Shown("Level1"));
        Assert.True(Game.Shown("Train1") && !Game.Shown("Train0"));
        Assert.Equal("700", Game.Find("Cash").GetComponent<Text>().text);
        Assert.Equal((380f, 370f), (Game.Head.Position, Game.Find("Wagon").GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>().Position));
        Assert.Equal(30, Game.Get<GameControl>().trainSlider.maxValue);
        Assert.Equal(LightShadows.None, Game.Get<Light>().shadows);
        Assert.False(Constants.LevelOver);
    }

    [Fact]
    public void FreeModeShowsPracticeAndNoLevel()
    {
        Game.Load(1);
        Game.Run("press ModeSelection.FreeMode", "press vehicleSelection.Play Play");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("Practice your driving skills and get ready for army challenges.", Game.Find("ObjectiveText").GetComponent<Text>().text);
        Assert.False(Game.Shown("Level1") || Game.Shown("Level2"));
    }

    [Fact]
    public void ControlChoicesCloseTheirDialogsAndStartTheFuel()
    {
        Game.Load(4, ("levelno", 1));
        Game.Run("press GameControl.objectiveok", "press GameControl.TiltControl", "wait 1");
        Assert.False(Game.Shown("ObjectiveDialoge") || Game.Shown("controldialoge"));
        Assert.True(Constants.starttime && Constants.tiltcontrol && Game.Shown("fakeBreak") && !Game.Shown("originalBreak"));
        Assert.True(Fuel < 1);
        Game.Run("press GameControl.SteeringControl");
        Assert.True(Constants.steercontrol && Game.Shown("steerWheelUI") && Game.Shown("originalBreak") && !Game.Shown("fakeBreak"));
        Game.Run("press GameControl.ButtonControl");
        Assert.True(!Constants.steercontrol && !Constants.tiltcontrol && Game.Shown("steercontrols") && !Game.Shown("steerWheelUI"));
    }

    [Fact]
    public void NoFuelRunsWhenTheControlsAreChosenDuringPause()
    {
        Game.Load(4, ("levelno", 1));
        Game.Run("press GameControl.PauseButtonClicked Pause", "press GameControl.objectiveok", "press GameControl.ButtonControl", "press GameControl.ResumeButtonClicked Resume", "wait 2");
        Assert.InRange(Fuel, 0.99f, 1);
    }

    [Fact]
    public void SpeedSliderDrivesTheTrainAndTheBrakeStopsItFaster()
    {
        Game.Drive(1);
        Game.Place(380);
        var control = Game.Get<GameControl>();
        Game.Run("slider SpeedSlider 20", "wait 0.5");
        Assert.InRange(control.currentSpeed, 5, 15);
        Game.Run("wait 5");
        Assert.InRange(control.currentSpeed, 19.8f, 20);
        float from = Game.Head.Position;
        Game.Run("wait 1");
        Assert.InRange(Game.Head.Position - from, 19.5f, 20.5f);
        Assert.Equal(control.currentSpeed, Game.Find("Wagon").GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>().Speed);
        Game.Run("press GameControl.ReverseButtonPressed", "wait 1");
        Assert.True(Game.Find("trainBrake").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, control.trainSlider.value);
        Assert.InRange(control.currentSpeed, 0.5f, 1.5f);
        Game.Run("press GameControl.ReverseButtonReleased");
        Assert.Equal(1, control.trainBrakeRatio);
        Game.Run("press GameControl.ReverseGearPress Reverse", "press GameControl.DriveGearPress Drive");
        Assert.Equal(2, control.trainBrakeRatio);
        Assert.True(Game.Shown("gearReverse") && !Game.Shown("gearDrive"));
    }

    [Theory]
    [InlineData(-1, "LeftTrack")]
    [InlineData(0.5f, "RightTrack")]
    public void JunctionSliderSpringsBackAndChoosesTheBranch(float push, string branch)
    {
        Game.Drive(1);
        Game.Place(590);
        Game.Run("press GameControl.SliderEnter", $"slider JunctionSlider {push}", "press GameControl.JunctionController JunctionSlider", "press GameControl.sliderReset JunctionSlider", "slider SpeedSlider 20", "wait 3");
        Assert.InRange(Game.Get<GameControl>().trainSliderLeftRight.value, -0.1f, 0.1f);
        Assert.Equal(branch, Game.Head.Spline.name);
        Assert.Equal(branch, Game.Find("Wagon").GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>().Spline.name);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeRestoresThem()
    {
        Game.Drive(1);
        var engine = Game.Find("Locomotive").GetComponent<AudioSource>();
        Game.Run("press GameControl.PauseButtonClicked Pause");
        Assert.True(Time.timeScale == 0 && Game.Shown("pauseDialoge") && AudioListener.pause && !engine.enabled && Advertisement.isShowing);
        Game.Run("press GameControl.ResumeButtonClicked Resume");
        Assert.True(Time.timeScale == 1 && !Game.Shown("pauseDialoge") && !AudioListener.pause && engine.enabled);
    }

    [Theory]
    [InlineData("RestartButtonClicked", 4, 2)]
    [InlineData("LevelCompleteRestart", 4, 1)]
    [InlineData("NextLevelButtonClicked", 4, 2)]
    [InlineData("MainMenuClicked", 0, 2)]
    public void DialogButtonsLoadTheirScene(string button, int scene, int levelno)
    {
        Game.Drive(2);
        Game.Run("press GameControl.PauseButtonClicked Pause", $"press GameControl.{button} Button");
        Assert.Equal((scene, levelno, 1f), (Application.loadedLevel, PlayerPrefs.GetInt("levelno"), Time.timeScale));
    }

    [Fact]
    public void HornRadioIndicatorsAndFastForward()
    {
        Game.Drive(1);
        Game.Run("press GameControl.HornBtnClick Horn");
        Assert.True(Game.Find("horn").GetComponent<AudioSource>().isPlaying);
        Game.Run("press GameControl.HornBtnOff Horn", "press GameControl.radiobtn");
        Assert.False(Game.Find("horn").GetComponent<AudioSource>().isPlaying);
        Assert.True(Game.Find("radio").GetComponent<AudioSource>().isPlaying);
        Game.Run("press GameControl.leftSignal Left");
        Assert.True(Game.Shown("LeftSignal") && Game.Shown("leftSignalActiveBtn") && Game.Find("signalBlink").GetComponent<AudioSource>().isPlaying);
        Game.Run("wait 0.4");
        Assert.False(Game.Shown("LeftSignal") || Game.Shown("leftSignalActiveBtn"));
        Game.Run("wait 0.5");
        Assert.True(Game.Shown("LeftSignal"));
        Game.Run("press GameControl.leftSignal Left", "wait 1");
        Assert.False(Game.Shown("LeftSignal") || Game.Shown("leftSignalActiveBtn"));
        Game.Run("press GameControl.ParkingSignal Hazard");
        Assert.True(Game.Shown("LeftSignal") && Game.Shown("RightSignal") && Game.Shown("parkingSignalActiveBtn"));
        Game.Run("press GameControl.FastForward 2");
        Assert.Equal(2, Time.timeScale);
        Constants.LevelOver = true;
        Game.Run("press GameControl.FastForward 4");
        Assert.Equal(2, Time.timeScale);
    }

    [Fact]
    public void RateUsButtons()
    {
        Game.Drive(1);
        Game.Find("rateUsDialoge").SetActive(true);
        Game.Run("press GameControl.RateUs_NotNow");
        Assert.False(Game.Shown("rateUsDialoge"));
        Game.Find("rateUsDialoge").SetActive(true);
        string printed = Game.Printed(() => Game.Run("press GameControl.RateUs_IlikeIt", "press GameControl.OpenOtherUrl https://example.com/x"));
        Assert.Equal($"open url: {Game.Get<AdsManager>().rateUsUrl}\nopen url: https://example.com/x\n", printed);
        Assert.Equal(-1, PlayerPrefs.GetInt("rateuscounter"));
        Game.Run("press GameCompleteScript.LevelComplete");
        Assert.False(Game.Shown("rateUsDialoge"));
    }

    [Fact]
    public void FuelRunsLowStopsPlayAndAnEmptyTankFails()
    {
        Game.Drive(1);
        Game.Run("wait 95");
        Assert.False(Game.Shown("fuelDialoge"));
        Game.Run("wait 1");
        Assert.True(Game.Shown("fuelDialoge") && Time.timeScale == 0 && Anim("fuelbar").GetBool("close"));
        Game.Run("wait 5");
        Assert.InRange(Fuel, 0.19f, 0.2f);
        Game.Run("press GameControl.FuelDialogeNo", "wait 23.9");
        Assert.False(Game.Shown("levelFailDialoge") || Game.Shown("fuelDialoge"));
        Game.Run("wait 0.2");
        Assert.True(Game.Shown("levelFailDialoge") && Constants.LevelOver);
    }

    [Fact]
    public void ARewardedAdRefillsTheFuel()
    {
        Game.Drive(1);
        Game.Run("wait 97", "press GameControl.FuelWatchVideo");
        Assert.True(Time.timeScale == 1 && !Game.Shown("fuelDialoge") && Anim("fuelbar").GetBool("open") && Advertisement.isShowing);
        Assert.InRange(Fuel, 0.99f, 1);
    }

    [Fact]
    public void CameraFollowsTheTrainAndCyclesItsPositions()
    {
        Game.Drive(1);
        Game.Run("wait 0.1");
        var camera = Game.Find("MainCamera").transform;
        Assert.Equal(Game.Find("ChasePoint").transform.position, camera.position);
        Game.Run("press CameraController.CamBtnClick");
        Assert.True(Game.Shown("InsideCamera") && !Game.Shown("MainCamera"));
        Game.Run("press CameraController.CamBtnClick");
        Assert.True(Game.Shown("MainCamera") && !Game.Shown("InsideCamera"));
        Assert.Equal(Game.Find("TopPoint").transform.position, camera.position);
        Game.Run("press CameraController.CamBtnClick");
        Assert.True(Game.Get<MouseOrbitImproved>().enabled && !Game.Get<ChaseCam>().enabled);
        Game.Run("press CameraController.CamBtnClick");
        Assert.True(!Game.Get<MouseOrbitImproved>().enabled && Game.Get<ChaseCam>().enabled);
        Assert.Equal(Game.Find("ChasePoint").transform.position, camera.position);
    }

    [Fact]
    public void MapStopsTimeAndCancelReturns()
    {
        Game.Drive(1);
        Game.Run("press MapManager.zoom");
        Assert.True(Game.Shown("mapCamera") && Game.Shown("CancelBtn") && !Game.Shown("MainCamera") && !Game.Shown("Canvas") && Time.timeScale == 0);
        Game.Run("press MapManager.Cancle");
        Assert.True(!Game.Shown("mapCamera") && Game.Shown("MainCamera") && Game.Shown("Canvas") && Time.timeScale == 1);
    }

    [Fact]
    public void EngineSoundFollowsTheSpeedUnlessSoundsAreOff()
    {
        Game.Drive(1);
        Game.Run("slider SpeedSlider 30", "wait 6");
        var engine = Game.Find("Locomotive").GetComponent<AudioSource>();
        Assert.Equal(Game.Head.Speed / 1.5f / 25, engine.volume, 3);
        Assert.Equal(1.2f, engine.pitch, 3);
        Game.Drive(1, ("sounds", 1));
        Assert.False(Game.Find("Locomotive").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void LevelCompleteOpensTheNextLevelOnce()
    {
        Game.Drive(1);
        Game.Run("press GameCompleteScript.LevelComplete", "press GameCompleteScript.LevelFail", "press GameCompleteScript.LevelComplete");
        Assert.True(Game.Shown("levelCompleteDialoge") && Game.Shown("rateUsDialoge") && !Game.Shown("levelFailDialoge"));
        Assert.Equal((1, 2), (PlayerPrefs.GetInt("mode1unlocklevelno2"), PlayerPrefs.GetInt("levelno")));
        Game.Run("press GameControl.NextLevelButtonClicked Next");
        Assert.True(Game.Shown("Level2") && !Constants.LevelOver);
    }
}
