/*
 * Checks the menu scenes: 0 is the main menu, 1 mode selection, 2 level selection and 3 train
 * selection, with 4 being the drive. Each test loads a scene with chosen PlayerPrefs, presses its
 * buttons through Game.Run and checks the scene index loaded, the prefs stored, the objects shown
 * and the audio playing. Load resets the host and the scripts' static flags, so a test that loads
 * several times starts each part from a new start of the program. URLs opened are read from what
 * the game prints.
 */
using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    static bool Playing(string name) => Find(name).GetComponent<AudioSource>().isPlaying;
    static float Fill(string name) => Find(name).GetComponent<Image>().fillAmount;

    [Fact]
    public void MainMenuSplashHidesAfterThreeSecondsAndPlayOpensModeSelection()
    {
        Load(0);
        Assert.True(Shown("splash"));
        // The splash must still show at 2.9 seconds and be gone by 3.1.
        Run("wait 2.9");
        Assert.True(Shown("splash"));
        Run("wait 0.2");
        Assert.False(Shown("splash"));
        Run("press MainMenuScipt.PlayClicked Play");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MainMenuOpensPagesDialogsAndQuits()
    {
        Load(0);
        var ads = Get<AdsManager>();
        string printed = Printed(() => Run("press MainMenuScipt.MoreApps MoreApps", "press MainMenuScipt.feedBack RateUs", "press MainMenuScipt.OpenOtherUrl https://example.com/other"));
        // The three pages open in press order. The first two URLs come from the AdsManager's
        // fields, and the third is the one passed with the press.
        Assert.Equal($"open url: {ads.moreAppsUrl}\nopen url: {ads.rateUsUrl}\nopen url: https://example.com/other\n", printed);
        Run("press MainMenuScipt.exitButton");
        Assert.True(Shown("exitDialogue"));
        // Opening the exit dialog also shows an ad.
        Assert.True(Advertisement.isShowing);
        Run("press MainMenuScipt.noButton", "press MainMenuScipt.SettngBtn");
        Assert.False(Shown("exitDialogue"));
        Assert.True(Shown("SettingDialoge"));
        Run("press MainMenuScipt.SettingDialoge_Cancle");
        Assert.False(Shown("SettingDialoge"));
        // Quitting is requested only by yes; no and the settings cancel leave it unset.
        Assert.False(Host.QuitRequested);
        Run("press MainMenuScipt.yesButton");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SettingsStoreDefaultsAndToggle()
    {
        Load(0);
        // A first start stores the defaults sounds 0, music 0, tilt 1, transmission 1, shadows 0
        // and quality 3. A stored 0 means on for sound and music and off for shadows.
        Assert.Equal((0, 0, 1f, 1, 0, 3), (Pref("sounds"), Pref("music"), PlayerPrefs.GetFloat("tiltsens"), Pref("transmission"), Pref("shadows"), QualitySettings.GetQualityLevel()));
        Assert.True(Find("soundActive").activeSelf && Find("musicActive").activeSelf && Find("Automatic").activeSelf && Find("ShadowOff").activeSelf);
        Assert.True(Playing("music"));

        // One press of each toggle flips sounds and music to 1, transmission to 2 and shadows to
        // 1, which raises quality to 4. SettngBtn is pressed last so that its click sound can be
        // checked: with sounds off, it must not play.
        Run("press GameSettings.soundNext", "press GameSettings.MusicNext", "press GameSettings.ShadowNext", "press GameSettings.TransmissionControl", "press MainMenuScipt.SettngBtn");
        Assert.Equal((1, 1, 2, 1, 4), (Pref("sounds"), Pref("music"), Pref("transmission"), Pref("shadows"), QualitySettings.GetQualityLevel()));
        Assert.True(Shown("soundInActive") && Shown("musicInActive") && Shown("Manual") && Shown("ShadowOn"));
        Assert.False(Playing("music") || Playing("buttonClick"));

        // A second round of presses returns every pref to its default, and both music and the
        // click play again.
        Run("press GameSettings.soundNext", "press GameSettings.MusicNext", "press GameSettings.ShadowNext", "press GameSettings.TransmissionControl", "press MainMenuScipt.SettngBtn");
        Assert.Equal((0, 0, 1, 0, 3), (Pref("sounds"), Pref("music"), Pref("transmission"), Pref("shadows"), QualitySettings.GetQualityLevel()));
        Assert.True(Playing("music") && Playing("buttonClick"));

        // The slider value is stored only when TiltSensitivity is pressed.
        Run("slider tiltslider 0.5", "press GameSettings.TiltSensitivity");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("tiltsens"));
    }

    [Fact]
    public void SettingsKeepStoredChoicesOnTheNextStart()
    {
        // Prefs stored before the start must be shown on the settings objects, and shadows 1 must
        // raise quality to 4.
        Load(0, ("sounds", 1), ("music", 1), ("shadows", 1), ("transmission", 2));
        Assert.True(Find("soundInActive").activeSelf && Find("musicInActive").activeSelf && Find("Manual").activeSelf && Find("ShadowOn").activeSelf);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Run("press MainMenuScipt.SettngBtn");
        Assert.False(Playing("music") || Playing("buttonClick"));
    }

    [Theory]
    [InlineData("CityMode", 2, 1, false)]
    [InlineData("DesertMode", 2, 2, false)]
    [InlineData("FreeMode", 3, 0, true)]
    public void ModeSelectionOpensTheNextScreen(string button, int scene, int modeNo, bool free)
    {
        Load(1);
        // The flag is set opposite to the expected result, so the assert proves that the button
        // itself sets it.
        ModeSelection.FreeMoode = !free;
        Run("press ModeSelection." + button);
        Assert.Equal((scene, modeNo, free), (Application.loadedLevel, Pref("ModeNo"), ModeSelection.FreeMoode));
        // Free mode skips level selection, stores ModeNo 0 and always level 1.
        if (free) Assert.Equal(1, Pref("levelno"));
    }

    [Fact]
    public void LevelSelectionWrapsShowsLocksAndStarts()
    {
        Load(2, ("ModeNo", 1));
        // City mode shows level 1 open and stores levelno 1. Level 2 has no unlock pref, so it
        // shows the lock.
        Assert.True(Shown("CityLevel1") && !Shown("Desertlevels") && !Shown("levelsLock"));
        Assert.Equal(1, Pref("levelno"));
        Assert.True(Advertisement.isShowing);
        // There are two city levels, and both NextLevel and PrevLevel wrap between them. Start on
        // the locked level 2 only opens the lock dialog, while Start on level 1 loads train
        // selection.
        Run("press LevelSelectionScript.NextLevel");
        Assert.True(Shown("CityLevel2") && !Shown("CityLevel1") && Shown("levelsLock"));
        Assert.Equal(2, Pref("levelno"));
        Run("press LevelSelectionScript.Start StartButton");
        Assert.True(Shown("lockDialog"));
        Run("press LevelSelectionScript.LockDialogeOkBtn LockOk", "press LevelSelectionScript.NextLevel");
        Assert.True(Shown("CityLevel1") && !Shown("lockDialog") && !Shown("levelsLock"));
        Run("press LevelSelectionScript.PrevLevel");
        Assert.True(Shown("CityLevel2"));
        Run("press LevelSelectionScript.PrevLevel", "press LevelSelectionScript.Start StartButton");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void DesertLevelsGoStraightToTheDrive()
    {
        // Desert level 2 is unlocked by its pref. Start then skips train selection and loads the
        // drive directly.
        Load(2, ("ModeNo", 2), ("mode2unlocklevelno2", 1));
        Assert.True(Shown("DesertLevel1") && !Shown("Citylevels"));
        Run("press LevelSelectionScript.NextLevel");
        Assert.False(Shown("levelsLock"));
        Run("press LevelSelectionScript.Start StartButton");
        Assert.Equal(4, Application.loadedLevel);
        Load(2, ("ModeNo", 2));
        Run("press LevelSelectionScript.BackClicked Back");
        Assert.Equal(1, Application.loadedLevel);
        Load(2, ("ModeNo", 2));
        // LevelSelect 2 stores levelno 2 and loads scene 3.
        Run("press LevelSelectionScript.LevelSelect 2");
        Assert.Equal((3, 2), (Application.loadedLevel, Pref("levelno")));
    }

    [Fact]
    public void WatchingAVideoOpensALevelOnceTheAdEnds()
    {
        Load(2, ("ModeNo", 1));
        // The first press only shows a warning, which is gone within two seconds.
        Run("press LevelSelectionScript.WatchVideoToUnlock 2");
        Assert.True(Shown("videoWarningText"));
        Run("wait 2");
        Assert.False(Shown("videoWarningText"));
        Run("press LevelSelectionScript.WatchVideoToUnlock 2", "wait 0.5");
        // The unlock must wait for the ad to end. Half a second after the second press nothing is
        // stored, but by 1.5 seconds level 2 of mode 1 is unlocked and chosen.
        Assert.Equal(0, Pref("mode1unlocklevelno2"));
        Run("wait 1");
        Assert.Equal((1, 2), (Pref("mode1unlocklevelno2"), Pref("levelno")));
    }

    [Fact]
    public void TrainSelectionShowsEachTrainAndWraps()
    {
        Load(3, ("cash", 700), ("ModeNo", 1));
        Assert.Equal("700", Find("cashtext").GetComponent<Text>().text);
        Assert.False(Shown("vehiclelock"));
        // The stat bars fill over time: one second in, the free train 0 shows about 0.5 speed and
        // 0.3 power.
        Run("wait 1");
        Assert.InRange(Fill("SpeedBar"), 0.5f, 0.53f);
        Assert.InRange(Fill("Powerbar"), 0.3f, 0.33f);
        var camera = Get<ChaseCam>().transform;
        // Train 1 is locked at a price of 5000. Its power bar fills to about 0.9, and the camera
        // moves to (20, 5, -12).
        Run("press vehicleSelection.NextVehicle Next", "wait 2");
        Assert.True(Shown("vehiclelock") && Shown("Buybtn"));
        Assert.Equal("5000", Find("vehicleprice").GetComponent<Text>().text);
        Assert.InRange(Fill("Powerbar"), 0.9f, 0.93f);
        Assert.Equal(new Vector3(20, 5, -12), camera.position);
        Assert.Equal(1, Pref("vehicle"));
        // There are two trains, and Next and Prev wrap between them, storing the shown one in the
        // vehicle pref.
        Run("press vehicleSelection.NextVehicle Next");
        Assert.Equal(0, Pref("vehicle"));
        Run("press vehicleSelection.PrevVehicle Prev");
        Assert.Equal(1, Pref("vehicle"));
        Run("press vehicleSelection.Play Play");
        Assert.True(Shown("lockedDialoge"));
        Run("press vehicleSelection.lockedOKBtn Ok");
        Assert.False(Shown("lockedDialoge"));
        Run("press vehicleSelection.Back Back");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void BuyingATrainNeedsItsPrice()
    {
        // A cash of 4999 is one short of the 5000 price, so buying only warns. With 6000 the
        // purchase leaves 6000 - 5000 = 1000 and unlocks train 1, which Play then drives.
        Load(3, ("cash", 4999), ("levelno", 1));
        Run("press vehicleSelection.NextVehicle Next", "press vehicleSelection.BuyBtn Buy");
        Assert.True(Shown("cashWaringDialoge"));
        Assert.Equal(0, Pref("vehicle1lock"));
        Run("press vehicleSelection.CashWarningBack");
        PlayerPrefs.SetInt("cash", 6000);
        Run("press vehicleSelection.BuyBtn Buy");
        Assert.Equal((1000, 1), (Pref("cash"), Pref("vehicle1lock")));
        Assert.True(Shown("ConratulationDialoge") && !Shown("cashWaringDialoge") && !Shown("vehiclelock"));
        Run("press vehicleSelection.Congrats_Ok");
        Assert.False(Shown("ConratulationDialoge"));
        Run("press vehicleSelection.Play Play");
        Assert.Equal((4, 1), (Application.loadedLevel, Pref("vehicle")));
    }

    [Fact]
    public void UnlockAllOnlyOnAPaidAnswerForItsProduct()
    {
        Load(3);
        // Starting a purchase or a restore does nothing by itself. Only an answer from the IAP
        // callbacks can unlock.
        Run("press PurchaseHandler.BuyProduct unlockall", "press PurchaseHandler.RestorePurchases");
        Assert.Equal(0, Pref("UnLockAll"));
        var iap = Get<Sdkbox.IAP>();
        // A successful answer for another product must unlock nothing.
        iap.onSuccess(new Sdkbox.ProductDescription { name = "coins", id = "com.example.traingame.coins" });
        Assert.Equal(0, Pref("vehicle1lock"));
        // A restored answer with the unlock-all id from vehicleSelection unlocks train 1, stores
        // UnLockAll and hides the unlock-all button.
        iap.onRestored(new Sdkbox.ProductDescription { name = "unlockall", id = Get<vehicleSelection>().UnlockAllBuses_Product_id });
        Assert.Equal((1, 1), (Pref("vehicle1lock"), Pref("UnLockAll")));
        Assert.True(Shown("ConratulationDialoge") && !Shown("UnLockAllBtn"));
        // With UnLockAll stored, the next start must unlock train 1 again even after its lock pref
        // was reset to 0, and must hide both buy buttons.
        PlayerPrefs.SetInt("vehicle1lock", 0);
        Load(3, ("UnLockAll", 1));
        Assert.Equal(1, Pref("vehicle1lock"));
        Assert.False(Shown("UnLockAllBtn") || Shown("Buybtn"));
    }

    [Fact]
    public void WatchingAVideoGivesCashOncePerTwelveSeconds()
    {
        Load(3, ("cash", 100));
        // A video watched 1.1 seconds in adds 500 to the cash (100 to 600). One watched at 3.1
        // seconds adds nothing. One at 13.1 seconds, twelve after the first, adds 500 again.
        Run("wait 1.1", "press vehicleSelection.WatchVideo");
        Assert.Equal("600", Find("cashtext").GetComponent<Text>().text);
        Run("wait 2", "press vehicleSelection.WatchVideo");
        Assert.Equal(600, Pref("cash"));
        Run("wait 10", "press vehicleSelection.WatchVideo");
        Assert.Equal(1100, Pref("cash"));
    }
}
