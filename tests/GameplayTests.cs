/*
 * Plays the driving scene 4 through Game's helpers and checks what it shows. Each test loads the
 * scene afresh, mostly through Drive, then sends button presses, slider moves and waits as command
 * lines. It then checks shown objects, PlayerPrefs, sounds, time scale and where the cars sit
 * along their splines. Load resets the host and the scripts' static flags, so no test depends on
 * another, but they must still run one at a time. The numbers in the asserts are positions along
 * the track, fuel fill fractions, speeds and seconds of game time.
 */
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Game;

public class GameplayTests
{
    /// <summary>
    /// The car behind the locomotive, which starts ten units behind it (370 against 380) and must
    /// always match the set speed.
    /// </summary>
    static SplineController Wagon => Find("Wagon").GetComponent<SplineController>();
    static AudioSource Sound(string name) => Find(name).GetComponent<AudioSource>();

    [Fact]
    public void LevelStartsWithTheChosenTrainOnItsTrack()
    {
        // Vehicle 1 is chosen, so Train1 must show and Train0 stay hidden, and the stored cash of
        // 700 must reach the Cash text unchanged.
        Load(4, ("levelno", 2), ("ModeNo", 1), ("vehicle", 1), ("cash", 700));
        Assert.True(Shown("ObjectiveDialoge") && Shown("Level2") && !Shown("Level1"));
        Assert.True(Shown("Train1") && !Shown("Train0"));
        Assert.Equal("700", Find("Cash").GetComponent<Text>().text);
        Assert.Equal((380f, 370f), (Head.Position, Wagon.Position));
        // A slider maximum of 30 is the top speed. With no shadows pref stored, the light must
        // cast none.
        Assert.Equal(30, Get<GameControl>().trainSlider.maxValue);
        Assert.Equal(LightShadows.None, Get<Light>().shadows);
        Assert.False(Constants.LevelOver);
    }

    [Fact]
    public void FreeModeShowsPracticeAndNoLevel()
    {
        Load(1);
        // Play is pressed straight after FreeMode, with no level pref stored, and must still reach
        // the drive scene, where no level object may show.
        Run("press ModeSelection.FreeMode", "press vehicleSelection.Play Play");
        Assert.Equal(4, Application.loadedLevel);
        Assert.Equal("Practice your driving skills and get ready for army challenges.", Find("ObjectiveText").GetComponent<Text>().text);
        Assert.False(Shown("Level1") || Shown("Level2"));
    }

    [Fact]
    public void ControlChoicesCloseTheirDialogsAndStartTheFuel()
    {
        Load(4, ("levelno", 1));
        // One second after a control is chosen the fuel must have begun to drain. Tilt control
        // shows the fake brake in place of the real one.
        Run("press GameControl.objectiveok", "press GameControl.TiltControl", "wait 1");
        Assert.False(Shown("ObjectiveDialoge") || Shown("controldialoge"));
        Assert.True(Constants.starttime && Constants.tiltcontrol && Shown("fakeBreak") && !Shown("originalBreak"));
        Assert.True(Fuel < 1);
        Run("press GameControl.SteeringControl");
        Assert.True(Constants.steercontrol && Shown("steerWheelUI") && Shown("originalBreak") && !Shown("fakeBreak"));
        Run("press GameControl.ButtonControl");
        Assert.True(!Constants.steercontrol && !Constants.tiltcontrol && Shown("steercontrols") && !Shown("steerWheelUI"));
    }

    [Fact]
    public void NoFuelRunsWhenTheControlsAreChosenDuringPause()
    {
        Load(4, ("levelno", 1));
        // The controls are chosen while time is stopped. Two seconds after resuming, the tank must
        // still be at least 0.99 full, so choosing them under pause must not start the drain.
        Run("press GameControl.PauseButtonClicked Pause", "press GameControl.objectiveok", "press GameControl.ButtonControl", "press GameControl.ResumeButtonClicked Resume", "wait 2");
        Assert.InRange(Fuel, 0.99f, 1);
    }

    [Fact]
    public void SpeedSliderDrivesTheTrainAndTheBrakeStopsItFaster()
    {
        Drive(1);
        Place(380);
        var control = Get<GameControl>();
        // The speed climbs toward the slider value rather than jumping to it: about 10 after half
        // a second, and within 0.2 of 20 after five and a half.
        Run("slider SpeedSlider 20", "wait 0.5");
        Assert.InRange(control.currentSpeed, 5, 15);
        Run("wait 5");
        Assert.InRange(control.currentSpeed, 19.8f, 20);
        float from = Head.Position;
        Run("wait 1");
        // Position units per second equal currentSpeed: one second at 20 moves the head between
        // 19.5 and 20.5.
        Assert.InRange(Head.Position - from, 19.5f, 20.5f);
        Assert.Equal(control.currentSpeed, Wagon.Speed);
        // One second of braking from 20 must leave a speed near 1 and snap the slider back to 0,
        // with the brake sound playing.
        Run("press GameControl.ReverseButtonPressed", "wait 1");
        Assert.True(Sound("trainBrake").isPlaying);
        Assert.Equal(0, control.trainSlider.value);
        Assert.InRange(control.currentSpeed, 0.5f, 1.5f);
        Run("press GameControl.ReverseButtonReleased");
        Assert.Equal(1, control.trainBrakeRatio);
        Run("press GameControl.ReverseGearPress Reverse");
        // The brake ratio is 1 in drive and 2 in reverse gear. After Drive is pressed, the reverse
        // gear button is the one shown.
        Assert.Equal(2, control.trainBrakeRatio);
        Run("press GameControl.DriveGearPress Drive");
        Assert.Equal(1, control.trainBrakeRatio);
        Assert.True(Shown("gearReverse") && !Shown("gearDrive"));
    }

    [Theory]
    [InlineData(-1, "LeftTrack")]
    [InlineData(0.5f, "RightTrack")]
    public void JunctionSliderSpringsBackAndChoosesTheBranch(float push, string branch)
    {
        Drive(1);
        Place(590);
        // The junction slider is pushed, applied and released before driving three seconds at 20
        // from 590. A push of -1 must put both cars on LeftTrack, and a push of 0.5 on RightTrack,
        // and the slider must spring back to within 0.1 of 0.
        Run("press GameControl.SliderEnter", $"slider JunctionSlider {push}", "press GameControl.JunctionController JunctionSlider", "press GameControl.sliderReset JunctionSlider", "slider SpeedSlider 20", "wait 3");
        Assert.InRange(Get<GameControl>().trainSliderLeftRight.value, -0.1f, 0.1f);
        Assert.Equal(branch, Head.Spline.name);
        Assert.Equal(branch, Wagon.Spline.name);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeRestoresThem()
    {
        Drive(1);
        var engine = Sound("Locomotive");
        Run("press GameControl.PauseButtonClicked Pause");
        // Pausing must stop time, pause all audio, disable the engine source and show an ad.
        // Resuming must undo everything except the ad.
        Assert.True(Time.timeScale == 0 && Shown("pauseDialoge") && AudioListener.pause && !engine.enabled && Advertisement.isShowing);
        Run("press GameControl.ResumeButtonClicked Resume");
        Assert.True(Time.timeScale == 1 && !Shown("pauseDialoge") && !AudioListener.pause && engine.enabled);
    }

    [Theory]
    [InlineData("RestartButtonClicked", 4, 2)]
    [InlineData("LevelCompleteRestart", 4, 1)]
    [InlineData("NextLevelButtonClicked", 4, 2)]
    [InlineData("MainMenuClicked", 0, 2)]
    public void DialogButtonsLoadTheirScene(string button, int scene, int levelno)
    {
        Drive(2);
        // Each button is pressed from the pause dialog of level 2, and time must run again after
        // its scene loads. levelno stays 2 except after LevelCompleteRestart, where it becomes 1.
        // MainMenu loads scene 0 and the rest reload scene 4.
        Run("press GameControl.PauseButtonClicked Pause", $"press GameControl.{button} Button");
        Assert.Equal((scene, levelno, 1f), (Application.loadedLevel, Pref("levelno"), Time.timeScale));
    }

    [Fact]
    public void HornRadioIndicatorsAndFastForward()
    {
        Drive(1);
        Run("press GameControl.HornBtnClick Horn");
        Assert.True(Sound("horn").isPlaying);
        Run("press GameControl.HornBtnOff Horn", "press GameControl.radiobtn");
        Assert.False(Sound("horn").isPlaying);
        Assert.True(Sound("radio").isPlaying);
        Run("press GameControl.leftSignal Left");
        Assert.True(Shown("LeftSignal") && Shown("leftSignalActiveBtn") && Sound("signalBlink").isPlaying);
        // The signal blinks: hidden at 0.4 seconds and shown again by 0.9. A second press on Left
        // switches it off for good.
        Run("wait 0.4");
        Assert.False(Shown("LeftSignal") || Shown("leftSignalActiveBtn"));
        Run("wait 0.5");
        Assert.True(Shown("LeftSignal"));
        Run("press GameControl.leftSignal Left", "wait 1");
        Assert.False(Shown("LeftSignal") || Shown("leftSignalActiveBtn"));
        Run("press GameControl.ParkingSignal Hazard");
        Assert.True(Shown("LeftSignal") && Shown("RightSignal") && Shown("parkingSignalActiveBtn"));
        Run("press GameControl.FastForward 2");
        Assert.Equal(2, Time.timeScale);
        // Once the level is over, FastForward is ignored: the time scale stays at the 2 set
        // before.
        Constants.LevelOver = true;
        Run("press GameControl.FastForward 4");
        Assert.Equal(2, Time.timeScale);
    }

    [Fact]
    public void RateUsButtons()
    {
        Drive(1);
        // The rate-us dialog is opened directly here, so its buttons can be tested without
        // finishing the level.
        Find("rateUsDialoge").SetActive(true);
        Run("press GameControl.RateUs_NotNow");
        Assert.False(Shown("rateUsDialoge"));
        Find("rateUsDialoge").SetActive(true);
        string printed = Printed(() => Run("press GameControl.RateUs_IlikeIt", "press GameControl.OpenOtherUrl https://example.com/x"));
        // Each open-url call prints one line to standard output, which Printed captures in order.
        Assert.Equal($"open url: {Get<AdsManager>().rateUsUrl}\nopen url: https://example.com/x\n", printed);
        Assert.Equal(-1, Pref("rateuscounter"));
        // Liking the game stores -1 in rateuscounter, and after that a level complete no longer
        // shows the dialog.
        Run("press GameCompleteScript.LevelComplete");
        Assert.False(Shown("rateUsDialoge"));
    }

    [Fact]
    public void FuelRunsLowStopsPlayAndAnEmptyTankFails()
    {
        Drive(1);
        // The low-fuel dialog appears between 95 and 96 seconds, pausing time at a fill of about
        // 0.2. Draining 0.8 in 96 seconds is about 0.0083 per second, so the remaining 0.2 lasts
        // about 24 seconds. That is why, after No, the level must not yet fail at 23.9 seconds but
        // must have failed by 24.1.
        Run("wait 95");
        Assert.False(Shown("fuelDialoge"));
        Run("wait 1");
        Assert.True(Shown("fuelDialoge") && Time.timeScale == 0 && Anim("fuelbar").GetBool("close"));
        Run("wait 5");
        // Five seconds of waiting under the paused dialog leaves the fuel where it was.
        Assert.InRange(Fuel, 0.19f, 0.2f);
        Run("press GameControl.FuelDialogeNo", "wait 23.9");
        Assert.False(Shown("levelFailDialoge") || Shown("fuelDialoge"));
        Run("wait 0.2");
        Assert.True(Shown("levelFailDialoge") && Constants.LevelOver);
    }

    [Fact]
    public void ARewardedAdRefillsTheFuel()
    {
        Drive(1);
        // The wait of 97 seconds is past the point where the dialog appeared in the test above.
        // Watching the rewarded video must refill the tank, resume time and close the dialog.
        Run("wait 97", "press GameControl.FuelWatchVideo");
        Assert.True(Time.timeScale == 1 && !Shown("fuelDialoge") && Anim("fuelbar").GetBool("open") && Advertisement.isShowing);
        Assert.InRange(Fuel, 0.99f, 1);
    }

    [Fact]
    public void CameraFollowsTheTrainAndCyclesItsPositions()
    {
        Drive(1);
        // A tenth of a second lets the chase camera settle on ChasePoint.
        Run("wait 0.1");
        var camera = Find("MainCamera").transform;
        Assert.Equal(Find("ChasePoint").transform.position, camera.position);
        // The camera button cycles through four views: inside camera, the main camera at TopPoint,
        // the orbit camera, and then back to the chase camera at ChasePoint.
        Run("press CameraController.CamBtnClick");
        Assert.True(Shown("InsideCamera") && !Shown("MainCamera"));
        Run("press CameraController.CamBtnClick");
        Assert.True(Shown("MainCamera") && !Shown("InsideCamera"));
        Assert.Equal(Find("TopPoint").transform.position, camera.position);
        Run("press CameraController.CamBtnClick");
        Assert.True(Get<MouseOrbitImproved>().enabled && !Get<ChaseCam>().enabled);
        Run("press CameraController.CamBtnClick");
        Assert.True(!Get<MouseOrbitImproved>().enabled && Get<ChaseCam>().enabled);
        Assert.Equal(Find("ChasePoint").transform.position, camera.position);
    }

    [Fact]
    public void MapStopsTimeAndCancelReturns()
    {
        Drive(1);
        Run("press MapManager.zoom");
        // Opening the map swaps the cameras, hides the canvas and stops time. Cancel restores all
        // of it, and pausing afterwards must still work.
        Assert.True(Shown("mapCamera") && Shown("CancelBtn") && !Shown("MainCamera") && !Shown("Canvas") && Time.timeScale == 0);
        Run("press MapManager.Cancle");
        Assert.True(!Shown("mapCamera") && Shown("MainCamera") && Shown("Canvas") && Time.timeScale == 1);
        Run("press GameControl.PauseButtonClicked Pause");
        Assert.True(Shown("pauseDialoge") && Time.timeScale == 0);
    }

    [Fact]
    public void EngineSoundFollowsTheSpeedUnlessSoundsAreOff()
    {
        Drive(1);
        Run("slider SpeedSlider 30", "wait 6");
        var engine = Sound("Locomotive");
        // After six seconds at slider 30, the volume must equal speed / 1.5 / 25 (0.8 at speed 30)
        // and the pitch 1.2, to three decimal places.
        Assert.Equal(Head.Speed / 1.5f / 25, engine.volume, 3);
        Assert.Equal(1.2f, engine.pitch, 3);
        // A second Drive reloads the scene with sounds set to 1, which is off, so the engine
        // source must be disabled.
        Drive(1, ("sounds", 1));
        Assert.False(Sound("Locomotive").enabled);
    }

    [Fact]
    public void LevelCompleteOpensTheNextLevelOnce()
    {
        Drive(1);
        // Complete, then Fail, then Complete: only the first result counts. The rate-us dialog
        // shows, level 2 of mode 1 is unlocked, and levelno becomes 2.
        Run("press GameCompleteScript.LevelComplete", "press GameCompleteScript.LevelFail", "press GameCompleteScript.LevelComplete");
        Assert.True(Shown("levelCompleteDialoge") && Shown("rateUsDialoge") && !Shown("levelFailDialoge"));
        Assert.Equal((1, 2), (Pref("mode1unlocklevelno2"), Pref("levelno")));
        Run("press GameControl.NextLevelButtonClicked Next");
        // Next must show Level2 and clear LevelOver.
        Assert.True(Shown("Level2") && !Constants.LevelOver);
    }
}
