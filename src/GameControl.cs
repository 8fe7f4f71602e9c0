/*
 * Runs the in-level train HUD. Each frame, a speed slider is eased into the TrainManager speed and
 * broadcast through speedChangeEvent, and a second slider springs back to zero after release.
 * Button handlers choose the control scheme, scale the easing rate for gears and braking, and
 * blink signal lights through self-restarting coroutines. They also open the bus door and refill
 * fuel after a rewarded video. Pause sets Time.timeScale to 0; resume and every scene-load handler
 * set it back to 1. The static gameController exposes the enabled instance, and setDefaultControls
 * must hand over the train before the speed slider moves.
 */
using UnityEngine;
using System.Collections;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Examples;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameControl : MonoBehaviour
{



    public GameObject originalBreak;
    public GameObject fakeBreak;
    public GameObject gearDrive;
    public GameObject gearReverse;
    public GameObject gearDriveActive;
    public GameObject gearReverseActive;
    public GameObject HandBreak;

    public GameObject speedoNeedle; 

    public GameObject controldialoge;
    public GameObject steercontrols;
    public GameObject steerWheelUI;

    private int gearNo;

    public SoundManager sound;

    public GameObject backlights;
    public GameObject carsignals;

    public GameObject pauseDialoge;
    public GameObject ObjectiveDialoge;

    public GameObject leftSignalActiveBtn;
    public GameObject rightSignalActiveBtn;
    public GameObject parkingSignalActiveBtn;


    public static System.Action<bool> door;  // used for vehicle cargates door open/close event  
    public static System.Action<bool> BusDoorEvent;  // used for vehicle cargates door open/close event  

    /// <summary>
    /// Flipped by every signal button press in ResetSignalLights: true means the press just made
    /// should start blinking, false means it switched blinking off.
    /// </summary>
    private bool isactive = false;

    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so other scripts reach the currently enabled
    /// instance through it.
    /// </summary>
    public static GameControl gameController;

    public GameObject vehicleUiControls;
    public GameObject fuelDialoge;
    public TimeerScript timersScript;
    public GameObject fuelbar;

    bool isGamePause = false;

    public GameObject SpeedUppassengers;

    public Light directionalLight;

    public GameObject rateUsDialoge;


    public Slider trainSlider;
    public Slider trainSliderLeftRight;

    public float currentSpeed;
    float prevSpeed;
    /// <summary>
    /// Sets how fast currentSpeed chases the slider. Gear and reverse handlers halve, double or
    /// triple it and rely on the matching inverse call to restore it.
    /// </summary>
    public float trainBrakeRatio;

    TrainManager trainControls;
    public CurvySpline spline;

    public static System.Action<float> speedChangeEvent; // use to control anything for train speed change.
    /// <summary>
    /// Raised by JunctionController with true for a negative slider value and false otherwise.
    /// </summary>
    public static System.Action<bool> junctionControllerEvent;

    bool ApplyBrake = false;

    /// <summary>
    /// True from release of the left-right slider until it has eased back to exactly zero.
    /// </summary>
    bool isMove;
    public GameObject busdoorbtn;


    void Start()
    {
        // A stored 0, which GameSettings writes as the default, turns shadows off for the scene
        // light.
        if (PlayerPrefs.GetInt("shadows") == 0)
        {
            directionalLight.shadows = LightShadows.None;
        }
  

        currentSpeed = 0;
        trainSlider.value = 0;
        AdsManager.instance.HideBanner();

    }

    void OnEnable()
    {
        gameController = this;
    }


    void OnDisable()
    {
        // Clears the reference only if it still points here, so disabling an older instance does
        // not wipe a newer one set in its own OnEnable.
        if (gameController == this) gameController = null;
    }



    public void setDefaultControls(GameObject obj)
    {

        // Update writes the eased speed into this TrainManager as soon as the speed slider differs
        // from currentSpeed, so this must run first with an object that carries one.
        trainControls = obj.GetComponent<TrainManager>();
    }

    void Update()
    {
        if (currentSpeed != trainSlider.value)
        {
            // Each frame moves trainBrakeRatio * smoothDeltaTime of the remaining gap. For
            // example, speed 0, slider 10, ratio 2 and 0.02 s frames give 0.4, then 0.784. The
            // block runs every frame until the two values match.
            currentSpeed = Mathf.Lerp(currentSpeed, trainSlider.value, trainBrakeRatio * Time.smoothDeltaTime);
            trainControls.Speed = currentSpeed;
            // Listeners receive every intermediate value, not only the final target.
            speedChangeEvent(currentSpeed);
        }

        if (isMove)
        {
            if (trainSliderLeftRight.value > 0 || trainSliderLeftRight.value < 0)
            {
                // Eases toward zero by 1.5 * deltaTime of the remaining gap per frame. Once it
                // lands exactly on zero, the else branch stops the spring-back.
                trainSliderLeftRight.value = Mathf.Lerp(trainSliderLeftRight.value, 0, 1.5f * Time.deltaTime);
            }
            else
            {
                isMove = false;
            }
        }

    }

    public void trainControl()
    {

    }

    public void trainSpeedStart()
    {

    }

    public void trainSpeedEnd()
    {
    }

    public void JunctionController(Slider slider)
    {

        // Zero counts as the false side; only strictly negative values raise true.
        if (slider.value >= 0)
        {
            junctionControllerEvent(false);

        }
        else
        {
            junctionControllerEvent(true);
        }

    }

    void ResetVariable()
    {
        isMove = false;

    }

    public void SliderEnter()
    {

        // Called when the user grabs the slider. It stops the spring-back in Update so the drag is
        // not fought, and cancels any pending ResetVariable invoke.
        isMove = false;
        Debug.Log("slider enter");
        CancelInvoke("ResetVariable");
    }

    public void sliderReset(Slider slider)
    {
        // Starts the spring-back to zero handled in Update; the slider argument is not read.
        isMove = true;


    }

    public void VehicleControlsActive(bool isActive)
    {
        vehicleUiControls.SetActive(isActive);
    }


    public void DriveGearPress(GameObject obj)
    {
        gearDrive.SetActive(false);
        gearReverse.SetActive(true);
        // Halving makes currentSpeed follow the slider at half rate; ReverseGearPress doubles it,
        // so the two calls must stay balanced.
        trainBrakeRatio = trainBrakeRatio / 2;

    }

    public void DriveGearActivePress(GameObject obj)
    {
        gearDrive.SetActive(true);
        gearDriveActive.SetActive(false);
        gearReverseActive.SetActive(true);
        gearReverse.SetActive(false);

    }

    public void ReverseGearPress(GameObject obj)
    {
        // Zeroing the target lets Update ease the train to a stop, at double rate because of the
        // next line.
        trainSlider.value = 0;
        trainBrakeRatio = trainBrakeRatio * 2;

    }

    public void ReverseActivePress(GameObject obj)
    {
      
    }

    public void ButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    public void RaceButtonPressed()
    {

    }

    public void RaceButtonReleased()
    {
    }

    public void ReverseButtonPressed()
    {
               // Held reverse acts as a brake: the target speed becomes 0 and the easing rate
               // triples, e.g. a ratio of 2 becomes 6 until ReverseButtonReleased divides it back.
               trainSlider.value = 0;
        trainBrakeRatio = trainBrakeRatio * 3;
        // The brake sound takes the SplineController speed found on the first child of the train's
        // first child, so that hierarchy must exist.
        sound.trainBrakeSounds(trainControls.transform.GetChild(0).GetChild(0).GetComponent<SplineController>().Speed);
      
    }

    public void ReverseButtonReleased()
    {

        // Must pair with ReverseButtonPressed; an unmatched release leaves the ratio at a third of
        // its value.
        trainBrakeRatio = trainBrakeRatio / 3;
      
    }

    public void BreakButtonPressed()
    {
        if (backlights != null)
        {
            backlights.SetActive(true);
        }
    }

    public void BreakButtonReleased()
    {
        if (backlights != null)
        {
            backlights.SetActive(false);
        }
    }

    public void NosButtonPressed()
    {
    }

    public void NosButtonReleased()
    {
    }

    public void LeftButtonPressed(GameObject obj)
    {

        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    public void LeftButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    public void RightButtonPressed(GameObject obj)
    {

        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    public void RightButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    public void CameraSwitchPressed(GameObject obj)
    {

        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }

    public void CameraSwitchReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1, 1, 1);
    }

    public void PauseButtonClicked(GameObject obj)
    {
        // Read by the control-choice and objective handlers, so the level timer is not started
        // while the pause dialog is up.
        isGamePause = true;
        sound.ButtonClickSound();
        // A time scale of 0 also holds WaitForSeconds, so signal blinking freezes until resume.
        Time.timeScale = 0;
        pauseDialoge.SetActive(true);
        sound.pauseSounds(false);

        AdsManager.instance.ShowInterstitial();
    }

    public void ResumeButtonClicked(GameObject obj)
    {

        isGamePause = false;
        sound.ButtonClickSound();

        Time.timeScale = 1;
        pauseDialoge.SetActive(false);
        sound.pauseSounds(true);

    }

    public void RestartButtonClicked(GameObject obj)
    {
        sound.ButtonClickSound();

        // Time.timeScale is static and survives a scene load, so it is reset to 1 before loading.
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void LevelCompleteRestart(GameObject obj)
    {
        sound.ButtonClickSound();

        Time.timeScale = 1;
        // Lowers the stored level number by one before reloading. LevelManager.Awake picks
        // levelInfo[levelno - 1], so 4 becomes 3 and the reload uses levelInfo[2].
        PlayerPrefs.SetInt("levelno", PlayerPrefs.GetInt("levelno") - 1);
        Application.LoadLevel(Application.loadedLevel);
    }

    public void MainMenuClicked(GameObject obj)
    {
        sound.ButtonClickSound();
        Time.timeScale = 1;
        Application.LoadLevel(0);
        AdsManager.instance.ShowInterstitial();
    }

    public void NextLevelButtonClicked(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();    Time.timeScale = 1;
        // Reloads the same scene; the level it plays is whatever levelno already holds.
        Application.LoadLevel(Application.loadedLevel);
    }

    public void objectiveok()
    {
        sound.ButtonClickSound();
        ObjectiveDialoge.SetActive(false);
        Constants.starttime = true;
        if (!isGamePause)
        {
            // settime is skipped while paused, but Constants.starttime is set either way.
            timersScript.settime();
        }

    }

    public void TiltControl()
    {
        // The three control handlers set distinct Constants flags: tilt sets tiltcontrol, steering
        // sets steercontrol, buttons clear both. Tilt shows fakeBreak; the other two show
        // originalBreak.
        Constants.starttime = true;
        Constants.tiltcontrol = true;
        Constants.steercontrol = false;
        controldialoge.SetActive(false);
        steercontrols.SetActive(false);
        steerWheelUI.SetActive(false);
        fakeBreak.SetActive(true);
        originalBreak.SetActive(false);

        if (!isGamePause)
        {
            timersScript.settime();
        }
    }

    public void SteeringControl()
    {
        Constants.starttime = true;
        Constants.tiltcontrol = false;
        Constants.steercontrol = true;
        controldialoge.SetActive(false);
        steercontrols.SetActive(false);
        steerWheelUI.SetActive(true);
        fakeBreak.SetActive(false);
        originalBreak.SetActive(true);
        if (!isGamePause)
        {
            timersScript.settime();
        }

    }

    public void ButtonControl()
    {
        Constants.starttime = true;
        Constants.tiltcontrol = false;
        Constants.steercontrol = false;
        controldialoge.SetActive(false);
        steercontrols.SetActive(true);
        steerWheelUI.SetActive(false);
        originalBreak.SetActive(true);
        fakeBreak.SetActive(false);
        if (!isGamePause)
        {
            timersScript.settime();
        }

    }

   

    public void HornBtnClick(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.HornSound();
    }

    public void HornBtnOff(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        sound.HornSoundoff();
    }

   

    public void radiobtn()
    {
        sound.ButtonClickSound();
        sound.RadioSounds();
    }

    public void leftSignal(GameObject btn)
    {
        // Each press first stops every coroutine on this component and flips isactive. Pressing
        // any signal button while one is blinking therefore turns all of them off instead of
        // switching to the new one.
        ResetSignalLights();
        if (isactive)
        {
            carsignals.SetActive(true);
            // Child 1 of carsignals blinks for the left signal and child 0 for the right.
            StartCoroutine(Signalactivated(carsignals.transform.GetChild(1).gameObject,leftSignalActiveBtn));

        }
    }

    public void rightSignal(GameObject btn)
    {
        ResetSignalLights();
        if (isactive)
        {
            carsignals.SetActive(true);
            StartCoroutine(Signalactivated(carsignals.transform.GetChild(0).gameObject,rightSignalActiveBtn));

        }
    }

    public void ParkingSignal(GameObject btn)
    {
        ResetSignalLights();
       
        if (isactive)
        {
            // Both lamps are left on and their parent is what blinks, so parking mode flashes the
            // pair together.
            carsignals.transform.GetChild(0).gameObject.SetActive(true);
            carsignals.transform.GetChild(1).gameObject.SetActive(true);
            carsignals.SetActive(false);
            StartCoroutine(Signalactivated(carsignals,parkingSignalActiveBtn));

        }

    }

    void ResetSignalLights()
    {
        // Needed because each blink cycle restarts itself and would otherwise run forever.
        StopAllCoroutines();
        isactive = !isactive;
        carsignals.transform.GetChild(0).gameObject.SetActive(false);
        carsignals.transform.GetChild(1).gameObject.SetActive(false);
        leftSignalActiveBtn.SetActive(false);
        rightSignalActiveBtn.SetActive(false);
        parkingSignalActiveBtn.SetActive(false);
    }

    /// <summary>
    /// Shows the lamp and its button for 0.3 s, hides them for 0.5 s, then starts a fresh copy of
    /// itself. The result is a 0.8 s blink period that lasts until StopAllCoroutines runs.
    /// </summary>
    IEnumerator Signalactivated(GameObject signal,GameObject signalbtn)
    {
        signal.SetActive(true);
        signalbtn.SetActive(true);
        sound.signalBlinkSounds();
        yield return new WaitForSeconds(0.3f);
        signal.SetActive(false);
        signalbtn.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Signalactivated(signal,signalbtn));
    }

    bool doorOpen;
    public void BusDoor()
    {
        // doorOpen alternates on each press and goes to door listeners, while BusDoorEvent always
        // receives true.
        doorOpen = !doorOpen;
        door?.Invoke(doorOpen);
        BusDoorEvent(true);
        busdoorbtn.SetActive(false);
        SpeedUppassengers.SetActive(true);
    }

    public void feedBack(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.ButtonClickSound();
        AdsManager.instance.RateUs();
    }

    public void FuelDialogeNo()
    {
        sound.ButtonClickSound();
        Time.timeScale = 1;
        fuelDialoge.SetActive(false);
        timersScript.StartTimeAgain();
    }

    public void FuelWatchVideo()
    {
        // When a rewarded video is available, the fuel bar is animated open and the timer reset as
        // soon as the video is requested. Otherwise the dialog closes and the timer resumes.
        if (AdsManager.instance.CheckRewardedVideoIsAvailable())
        {
            
            AdsManager.instance.ShowRewardedVideo();
            fuelDialoge.SetActive(false);
            Time.timeScale = 1;
            fuelbar.GetComponent<Animator>().SetBool("close", false);
            fuelbar.GetComponent<Animator>().SetBool("open", true);
            timersScript.ResetTime();
        }
        else
        {
            timersScript.StartTimeAgain();
            fuelDialoge.SetActive(false);
            Time.timeScale = 1;
        }

    }
    
    IEnumerator CheckUnityAd()
    {
        yield return new WaitForSeconds(0.5f);
        if (!Advertisement.isShowing)
        {
            StopAllCoroutines();

            

            fuelbar.GetComponent<Animator>().SetBool("close", false);
            fuelbar.GetComponent<Animator>().SetBool("open", true);
            timersScript.ResetTime();
        }
        else
        {
            StartCoroutine(CheckUnityAd());
        }
    }

    public void FastForward(float speed)
    {
        if (!Constants.LevelOver)
        {
            // Ignored once Constants.LevelOver is set.
            Time.timeScale = speed;
        }
    }

    public void RateUs_IlikeIt()
    {
        sound.ButtonClickSound();
        rateUsDialoge.SetActive(false);    	
        AdsManager.instance.RateUs();
        // Stores -1 in rateuscounter once the player chooses to rate.
        PlayerPrefs.SetInt("rateuscounter", -1);


    }

    public void RateUs_NotNow()
    {
        sound.ButtonClickSound();
        rateUsDialoge.SetActive(false);


    }

    public void OpenOtherUrl(string url)
    {
        sound.ButtonClickSound();
        Application.OpenURL(url);
    }

}
