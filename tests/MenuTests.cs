using FluffyUnderware.Curvy.Examples;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static bool Playing(string name) => Game.Find(name).GetComponent<AudioSource>().isPlaying;

    [Fact]
    public void MainMenuSplashHidesAfterThreeSecondsAndPlayOpensModeSelection()
    {
        Game.Load(0);
        Assert.True(Game.Shown("splash"));
        Game.Run("wait 2.9");
        Assert.True(Game.Shown("splash"));
        Game.Run("wait 0.2");
        Assert.False(Game.Shown("splash"));
        Game.Run("press MainMenuScipt.PlayClicked Play");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MainMenuOpensPagesDialogsAndQuits()
    {
        Game.Load(0);
        var ads = Game.Get<AdsManager>();
        string printed = Game.Printed(() => Game.Run("press MainMenuScipt.MoreApps MoreApps", "press MainMenuScipt.feedBack RateUs", "press MainMenuScipt.OpenOtherUrl https://example.com/other"));
        Assert.Equal($"open url: {ads.moreAppsUrl}\nopen url: {ads.rateUsUrl}\nopen url: https://example.com/other\n", printed);
        Assert.Equal(0.8f, Game.Find("MoreApps").transform.localScale.x);
        Game.Run("press MainMenuScipt.exitButton");
        Assert.True(Game.Shown("exitDialogue"));
        Assert.True(Advertisement.isShowing);
        Game.Run("press MainMenuScipt.noButton", "press MainMenuScipt.SettngBtn");
        Assert.False(Game.Shown("exitDialogue"));
        Assert.True(Game.Shown("SettingDialoge"));
        Game.Run("press MainMenuScipt.SettingDialoge_Cancle");
        Assert.False(Game.Shown("SettingDialoge"));
        Assert.False(Host.QuitRequested);
        Game.Run("press MainMenuScipt.yesButton");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SettingsStoreDefaultsAndToggle()
    {
        Game.Load(0);
        Assert.Equal((0, 0, 1f, 1, 0, 3), (PlayerPrefs.GetInt("sounds"), PlayerPrefs.GetInt("music"), PlayerPrefs.GetFloat("tiltsens"), PlayerPrefs.GetInt("transmission"), PlayerPrefs.GetInt("shadows"), QualitySettings.GetQualityLevel()));
        Assert.True(Game.Find("soundActive").activeSelf && Game.Find("musicActive").activeSelf && Game.Find("Automatic").activeSelf && Game.Find("ShadowOff").activeSelf);
        Assert.True(Playing("music"));

        Game.Run("press GameSettings.soundNext", "press GameSettings.MusicNext", "press GameSettings.ShadowNext", "press GameSettings.TransmissionControl", "press MainMenuScipt.SettngBtn");
        Assert.Equal((1, 1, 2, 1, 4), (PlayerPrefs.GetInt("sounds"), PlayerPrefs.GetInt("music"), PlayerPrefs.GetInt("transmission"), PlayerPrefs.GetInt("shadows"), QualitySettings.GetQualityLevel()));
        Assert.True(Game.Shown("soundInActive") && Game.Shown("musicInActive") && Game.Shown("Manual") && Game.Shown("ShadowOn"));
        Assert.False(Playing("music") || Playing("buttonClick"));

        Game.Run("press GameSettings.soundNext", "press GameSettings.MusicNext", "press GameSettings.ShadowNext", "press GameSettings.TransmissionControl", "press MainMenuScipt.SettngBtn");
        Assert.Equal((0, 0, 1, 0, 3), (PlayerPrefs.GetInt("sounds"), PlayerPrefs.GetInt("music"), PlayerPrefs.GetInt("transmission"), PlayerPrefs.GetInt("shadows"), QualitySettings.GetQualityLevel()));
        Assert.True(Playing("music") && Playing("buttonClick"));

        Game.Run("slider tiltslider 0.5", "press GameSettings.TiltSensitivity");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("tiltsens"));
    }

    [Fact]
    public void SettingsKeepStoredChoicesOnTheNextStart()
    {
        Game.Load(0, ("sounds", 1), ("music", 1), ("shadows", 1), ("transmission", 2));
        Assert.True(Game.Find("soundInActive").activeSelf && Game.Find("musicInActive").activeSelf && Game.Find("Manual").activeSelf && Game.Find("ShadowOn").activeSelf);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Game.Run("press MainMenuScipt.SettngBtn");
        Assert.False(Playing("music") || Playing("buttonClick"));
    }

    [Theory]
    [InlineData("CityMode", 2, 1, false)]
    [InlineData("DesertMode", 2, 2, false)]
    [InlineData("FreeMode", 3, 0, true)]
    public void ModeSelectionOpensTheNextScreen(string button, int scene, int modeNo, bool free)
    {
        Game.Load(1);
        ModeSelection.FreeMoode = !free;
        Game.Run("press ModeSelection." + button);
        Assert.Equal((scene, modeNo, free), (Application.loadedLevel, PlayerPrefs.GetInt("ModeNo"), ModeSelection.FreeMoode));
        if (free) Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
    }

    [Fact]
    public void LevelSelectionWrapsShowsLocksAndStarts()
    {
        Game.Load(2, ("ModeNo", 1));
        Assert.True(Game.Shown("CityLevel1") && !Game.Shown("Desertlevels") && !Game.Shown("levelsLock"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Assert.True(Advertisement.isShowing);
        Game.Run("press LevelSelectionScript.NextLevel");
        Assert.True(Game.Shown("CityLevel2") && !Game.Shown("CityLevel1") && Game.Shown("levelsLock"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelno"));
        Game.Run("press LevelSelectionScript.Start StartButton");
        Assert.True(Game.Shown("lockDialog"));
        Game.Run("press LevelSelectionScript.LockDialogeOkBtn LockOk", "press LevelSelectionScript.NextLevel");
        Assert.True(Game.Shown("CityLevel1") && !Game.Shown("lockDialog") && !Game.Shown("levelsLock"));
        Game.Run("press LevelSelectionScript.PrevLevel");
        Assert.True(Game.Shown("CityLevel2"));
        Game.Run("press LevelSelectionScript.PrevLevel", "press LevelSelectionScript.Start StartButton");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void DesertLevelsGoStraightToTheDrive()
    {
        Game.Load(2, ("ModeNo", 2), ("mode2unlocklevelno2", 1));
        Assert.True(Game.Shown("DesertLevel1") && !Game.Shown("Citylevels"));
        Game.Run("press LevelSelectionScript.NextLevel");
        Assert.False(Game.Shown("levelsLock"));
        Game.Run("press LevelSelectionScript.Start StartButton");
        Assert.Equal(4, Application.loadedLevel);
        Game.Load(2, ("ModeNo", 2));
        Game.Run("press LevelSelectionScript.BackClicked Back");
        Assert.Equal(1, Application.loadedLevel);
        Game.Load(2, ("ModeNo", 2));
        Game.Run("press LevelSelectionScript.LevelSelect 2");
        Assert.Equal((3, 2), (Application.loadedLevel, PlayerPrefs.GetInt("levelno")));
    }

    [Fact]
    public void WatchingAVideoOpensALevelOnceTheAdEnds()
    {
        Game.Load(2, ("ModeNo", 1));
        Game.Run("press LevelSelectionScript.WatchVideoToUnlock 2");
        Assert.True(Game.Shown("videoWarningText"));
        Game.Run("wait 2");
        Assert.False(Game.Shown("videoWarningText"));
        Game.Run("press LevelSelectionScript.WatchVideoToUnlock 2", "wait 0.5");
        Assert.Equal(0, PlayerPrefs.GetInt("mode1unlocklevelno2"));
        Game.Run("wait 1");
        Assert.Equal((1, 2), (PlayerPrefs.GetInt("mode1unlocklevelno2"), PlayerPrefs.GetInt("levelno")));
    }

    [Fact]
    public void TrainSelectionShowsEachTrainAndWraps()
    {
        Game.Load(3, ("cash", 700), ("ModeNo", 1));
        Assert.Equal("700", Game.Find("cashtext").GetComponent<Text>().text);
        Assert.False(Game.Shown("vehiclelock"));
        Game.Run("wait 1");
        Assert.InRange(Game.Find("SpeedBar").GetComponent<Image>().fillAmount, 0.5f, 0.53f);
        Assert.InRange(Game.Find("Powerbar").GetComponent<Image>().fillAmount, 0.3f, 0.33f);
        var camera = Game.Get<ChaseCam>().transform;
        Game.Run("press vehicleSelection.NextVehicle Next", "wait 2");
        Assert.True(Game.Shown("vehiclelock") && Game.Shown("Buybtn"));
        Assert.Equal("5000", Game.Find("vehicleprice").GetComponent<Text>().text);
        Assert.InRange(Game.Find("Powerbar").GetComponent<Image>().fillAmount, 0.9f, 0.93f);
        Assert.Equal(new Vector3(20, 5, -12), camera.position);
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle"));
        Game.Run("press vehicleSelection.NextVehicle Next");
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle"));
        Game.Run("press vehicleSelection.PrevVehicle Prev");
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle"));
        Game.Run("press vehicleSelection.Play Play");
        Assert.True(Game.Shown("lockedDialoge"));
        Game.Run("press vehicleSelection.lockedOKBtn Ok");
        Assert.False(Game.Shown("lockedDialoge"));
        Game.Run("press vehicleSelection.Back Back");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void BuyingATrainNeedsItsPrice()
    {
        Game.Load(3, ("cash", 4999), ("levelno", 1));
        Game.Run("press vehicleSelection.NextVehicle Next", "press vehicleSelection.BuyBtn Buy");
        Assert.True(Game.Shown("cashWaringDialoge"));
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle1lock"));
        Game.Run("press vehicleSelection.CashWarningBack");
        PlayerPrefs.SetInt("cash", 6000);
        Game.Run("press vehicleSelection.BuyBtn Buy");
        Assert.Equal((1000, 1), (PlayerPrefs.GetInt("cash"), PlayerPrefs.GetInt("vehicle1lock")));
        Assert.True(Game.Shown("ConratulationDialoge") && !Game.Shown("cashWaringDialoge") && !Game.Shown("vehiclelock"));
        Game.Run("press vehicleSelection.Congrats_Ok");
        Assert.False(Game.Shown("ConratulationDialoge"));
        Game.Run("press vehicleSelection.Play Play");
        Assert.Equal((4, 1), (Application.loadedLevel, PlayerPrefs.GetInt("vehicle")));
    }

    [Fact]
    public void UnlockAllOnlyOnAPaidAnswerForItsProduct()
    {
        Game.Load(3);
        Game.Run("press PurchaseHandler.BuyProduct unlockall", "press PurchaseHandler.RestorePurchases");
        Assert.Equal(0, PlayerPrefs.GetInt("UnLockAll"));
        var iap = Game.Get<Sdkbox.IAP>();
        iap.onSuccess(new Sdkbox.ProductDescription { name = "coins", id = "com.example.traingame.coins" });
        Assert.Equal(0, PlayerPrefs.GetInt("vehicle1lock"));
        iap.onRestored(new Sdkbox.ProductDescription { name = "unlockall", id = Game.Get<vehicleSelection>().UnlockAllBuses_Product_id });
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("vehicle1lock"), PlayerPrefs.GetInt("UnLockAll")));
        Assert.True(Game.Shown("ConratulationDialoge") && !Game.Shown("UnLockAllBtn"));
        PlayerPrefs.SetInt("vehicle1lock", 0);
        Game.Load(3, ("UnLockAll", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("vehicle1lock"));
        Assert.False(Game.Shown("UnLockAllBtn") || Game.Shown("Buybtn"));
    }

    [Fact]
    public void WatchingAVideoGivesCashOncePerTwelveSeconds()
    {
        Game.Load(3, ("cash", 100));
        Game.Run("wait 1.1", "press vehicleSelection.WatchVideo");
        Assert.Equal("600", Game.Find("cashtext").GetComponent<Text>().text);
        Game.Run("wait 2", "press vehicleSelection.WatchVideo");
        Assert.Equal(600, PlayerPrefs.GetInt("cash"));
        Game.Run("wait 10", "press vehicleSelection.WatchVideo");
        Assert.Equal(1100, PlayerPrefs.GetInt("cash"));
    }
}
