/*
 * Runs the bus's stop, boarding and hazard handling. Trigger and collision callbacks react to
 * tagged scene objects: they board passengers, raise warnings, animate checkposts and signals, and
 * fail or complete the level. Stopping inside a "parking" trigger turns off the driving controls,
 * switches to the door camera and marks a random number of passengers active. The bus-door event
 * opens or closes the doors. A once-per-second poll waits until every boarded passenger is seated,
 * then closes the doors and returns control to the driver.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class BusWorking : MonoBehaviour {

    public CameraController camcontrol;
    public GameObject doors;
    public GameObject passengers,parkingbar;
    /// <summary>
    /// Static, so it is shared by every instance and outlives a scene; Start and
    /// checkpassengerSitting reset it to zero.
    /// </summary>
    public static int passengerSittingCount=0;
    bool park1, park2, park3, park4, parkingcomplete,parkingCompletedCheck;
    public GameObject vehicleControls,busdoorbtn;
    int parkcount;
    float traficspeed;
    public int passengersTotalCount=0;
    public int inBusPassengersTotalCount = 0;
    public static int passengerStandingCount = 0;
    GameObject parkingobj, stationPassengers;
    int rand, taskTotal;
    int passengerInCount;
    public GameCompleteScript gamecond;
    bool checkDirection;
    public GameObject TurnArround;
    public GameControl controller;
    public GameObject fuelBars;
    public TimeerScript time;
    public GameObject SpeedUppassengers;
    public GameObject MiniMap;
    public SoundManager sound;
    public GameObject rainEffect,directionalLight;
    public GameObject warningText;
    bool checkPassengers = false;
    bool passengerLoaded = false;
    /// <summary>
    /// Spline follower whose speed decides when the bus counts as stopped in OnTriggerStay.
    /// </summary>
    FluffyUnderware.Curvy.Controllers.SplineController splineSpeed;
    public Text failedReason;
    
    /// <summary>
    /// Reads both references from fixed child indices, so the prefab hierarchy must keep the spline
    /// controller at child 0/0 and a "passengers" object under child 1/0.
    /// </summary>
    void Start()
    {
        passengersTotalCount = 0;
        passengerSittingCount = 0;
        splineSpeed = transform.GetChild(0).GetChild(0).GetComponent<FluffyUnderware.Curvy.Controllers.SplineController>();
        passengers = transform.GetChild(1).GetChild(0).FindChild("passengers").gameObject;
    }
    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps the static event from calling this
    /// handler while the object is inactive.
    /// </summary>
    private void OnEnable()
    {
        
        GameControl.BusDoorEvent += OpenDoor;
    }



    private void OnDisable()
    {
        
        GameControl.BusDoorEvent -= OpenDoor;
    }

    /// <summary>
    /// Opening the doors also detaches everyone parented under the in-bus passengers holder, so
    /// riders can leave the bus.
    /// </summary>
    void OpenDoor(bool open)
    {
        if (open)
        {
            doors.GetComponent<Animator>().SetBool("doorclose", false);
            doors.GetComponent<Animator>().SetBool("dooropen", true);
            if (passengers.transform.childCount > 0)
            {
                // The count is captured first because each unparent shrinks childCount; detaching
                // child 0 each pass walks through all of them, e.g. 4 riders take four passes.
                passengerInCount = passengers.transform.childCount;
                for (int i = 0; i < passengerInCount; i++)
                {
                    passengers.transform.GetChild(0).parent = null;
                }
            }
        }
        else
        {
            sound.BusDoorOpenSound(false);
            doors.GetComponent<Animator>().SetBool("dooropen", false);
            doors.GetComponent<Animator>().SetBool("doorclose", true);

        }
    }



    private void GameComplete()
    {
        gamecond.LevelComplete();
    }

    /// <summary>
    /// Each pass waits one frame and adds 0.05 until the fill reaches 0.9, which is about 18 frames
    /// from empty, then runs the parking completion.
    /// </summary>
    IEnumerator ParkingBarFillUp()
    {
        parkingbar.SetActive(true);
        while (true)
        {
            yield return new WaitForSeconds(0f);
            if (parkingbar.GetComponent<Image>().fillAmount < 0.9f)
            {
                parkingbar.GetComponent<Image>().fillAmount += 0.05f;
            }
            else
            {
                break;
            }
        }
        CheckParkingCompletion();

    }
    /// <summary>
    /// Needs parkingobj set first. When the stop has no "passengers" child, stationPassengers keeps
    /// whatever it held from the previous stop.
    /// </summary>
    void CheckParkingCompletion()
    {
            parkingcomplete = false;
            vehicleControls.SetActive(false);

            if (parkingobj.transform.FindChild("passengers") != null)
            {

                stationPassengers = parkingobj.transform.FindChild("passengers").gameObject;
            }


            camcontrol.SetDoorCam();
            selectPassengers();
    }

    private void miniMapDelay_Off()
    {
        MiniMap.SetActive(false);
    }



    /// <summary>
    /// Restores normal time scale, presses and releases the brake through the controller, and puts
    /// the camera back to the view selected before the door camera.
    /// </summary>
    void BackToControls()
    {
        vehicleControls.SetActive(true);
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        controller.BreakButtonPressed();
        controller.BreakButtonReleased();
        camcontrol.ResetCamPosition();
        SpeedUppassengers.SetActive(false);
        Time.timeScale = 1f;

    }

    /// <summary>
    /// Chooses at least three passengers where the group is large enough. Riders already in the bus
    /// are picked first; only when the bus is empty does it pick from this station's group for the
    /// current vehicle number.
    /// </summary>
    void selectPassengers()
    {
        if (passengers.transform.childCount > 0)
        {
            // Random.Range's int upper bound is exclusive, so with 5 riders the result is 3, 4 or
            // 5, and the Min caps it at the rider count.
            rand = Mathf.Min(Random.Range(3, passengers.transform.childCount + 1), passengers.transform.childCount);
            for (int i = 0; i < rand; i++)
            {
                passengers.transform.GetChild(i).GetComponent<PassengerController>().ActiveNow = true;
            }
            busdoorbtn.SetActive(true);
        }
        else
        {
            // Here the upper bound is the child count itself, so a group of 6 yields 3, 4 or 5.
            rand = Mathf.Min(Random.Range(3, stationPassengers.transform.GetChild(VehicleManager.vNo).childCount), stationPassengers.transform.GetChild(VehicleManager.vNo).childCount);
            for (int i = 0; i < rand; i++)
            {
                stationPassengers.transform.GetChild(VehicleManager.vNo).GetChild(i).GetComponent<PassengerController>().ActiveNow = true;
            }
            busdoorbtn.SetActive(true);
        }
    }
    void SetFuelBar()
    {
        time.ResetTime();
    }

    /// <summary>
    /// Polled every second once the first passenger boards. When the seated count catches up with
    /// the boarded count, it schedules the door close at 3 s and the return to driving at 5 s, then
    /// stops polling.
    /// </summary>
    void checkpassengerSitting()
    {
        if (passengersTotalCount == passengerSittingCount && passengersTotalCount > 0)
        {
            passengerSittingCount = 0;
            Invoke("BackToControls", 5f);
            checkPassengers = false;
            passengerLoaded = true;
            Invoke("DoorClose", 3f);
            CancelInvoke("checkpassengerSitting");
        }
    }

    void DoorClose()
    {
        // Raising the shared event rather than calling OpenDoor directly also notifies every other
        // subscriber.
        GameControl.BusDoorEvent.Invoke(false);
       
    }


    void OnCollisionEnter(Collision coll)
    {
        if(coll.gameObject.tag == "armedperson")
        {
            // Untagging first means a second contact with the same person does not start another
            // fail sequence.
            coll.gameObject.tag = "Untagged";
            coll.gameObject.GetComponent<SWS.splineMove>().Stop();
            coll.gameObject.GetComponent<Animator>().SetBool("isdead", true);
            warningText.SetActive(true);
            StartCoroutine(delayFail(coll.gameObject.GetComponent<Animator>()));
           
        }
    }

    IEnumerator delayFail(Animator anim)
    {
        // Waits the length of whichever animator state is current when the coroutine starts.
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
        warningText.SetActive(false);
        StartCoroutine(gamecond.gameFail());
    }

    /// <summary>
    /// The one-second delay before retagging keeps the passenger from matching the "inbuspassenger"
    /// exit check straight after boarding.
    /// </summary>
    IEnumerator InBusPassengersTag(GameObject obj)
    {
        yield return new WaitForSeconds(1f);
        obj.tag = "inbuspassenger";
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "passenger")
        {
            // Reparenting under the holder lets OpenDoor unload the passenger later; the tag is
            // cleared so the same passenger is not counted twice.
            coll.gameObject.GetComponent<PassengerController>().isInBus = true;
            coll.gameObject.transform.parent = passengers.transform;
            coll.gameObject.tag = "Untagged";
            StartCoroutine(InBusPassengersTag(coll.gameObject));
            passengersTotalCount++;
            if (!checkPassengers)
            {
                checkPassengers = true;
                InvokeRepeating("checkpassengerSitting", 1f, 1f);
            }
        }

        if (coll.gameObject.tag == "pumpparking")
        {
            VehicleManager.vehicleManager.StopVehicle(true);
            coll.gameObject.SetActive(false);
            fuelBars.GetComponent<Animator>().SetBool("open", true);
            // The fuel timer resets only after the fuel bar's opening animation state has had time
            // to play.
            Invoke("SetFuelBar", fuelBars.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        }
        if (coll.gameObject.tag == "checkdirection")
        {
            // A positive dot product means the bus faces within 90 degrees of the marker's
            // forward; anything else shows the turn-around prompt.
            if (Vector3.Dot(transform.forward, coll.gameObject.transform.forward) > 0)
            {
                checkDirection = true;
            }
            else
            {
                TurnArround.SetActive(true);
            }
        }

        if (coll.gameObject.tag == "water")
        {
            gamecond.LevelFail();
        }
        if (coll.gameObject.tag == "rain")
        {
            directionalLight.GetComponent<Animator>().SetBool("islight",false);
            directionalLight.GetComponent<Animator>().SetBool("isdim", true);
            rainEffect.SetActive(true);
        }
        if (coll.gameObject.tag == "checkpost")
        {
            coll.gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isclose", false);
            coll.gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isopen", true);
        }
        if(coll.gameObject.tag == "checkpostarmy")
        {
            coll.gameObject.GetComponent<Animator>().SetBool("salute", true);
            StartCoroutine(disableAnim(coll.gameObject.GetComponent<Animator>()));
            sound.CheckPostSound(true);
        }
        if(coll.gameObject.tag == "speedwarning")
        {
            coll.gameObject.tag = "Untagged";
            warningText.SetActive(true);
            Invoke("WarningDisable", 2f);
        }
        if(coll.gameObject.tag == "stopwarning")
        {
            coll.gameObject.tag = "Untagged";
            warningText.GetComponent<Text>().text = "Stop At Green Area";
            warningText.SetActive(true);
            Invoke("WarningDisable", 2f);
        }

        if(coll.gameObject.tag == "over")
        {
            coll.gameObject.tag = "Untagged";
            failedReason.text = "You Hit the train.";
            gamecond.LevelFail();
        }

        if (coll.gameObject.tag == "activetrain")
        {
            coll.gameObject.tag = "Untagged";
            // The train script sits three parents above the trigger collider, and is enabled here
            // and set to speed 25.
            coll.transform.parent.parent.parent.GetComponent<FluffyUnderware.Curvy.Examples.TrainManager>().enabled = true;
            coll.transform.parent.parent.parent.GetComponent<FluffyUnderware.Curvy.Examples.TrainManager>().Speed = 25f;
        }
        if(coll.gameObject.tag == "signal")
        { 
            coll.gameObject.tag = "Untagged";
            warningText.GetComponent<Text>().text = "Cross Ahead Follow Signals";
                warningText.SetActive(true);
                Invoke("WarningDisable", 2f);
                StartCoroutine(SignalActive(coll.gameObject));
        }
    }

    /// <summary>
    /// Steps the signal through its three child lights: child 0 to 1 after 2 s, then 1 to 2 after
    /// 0.5 s.
    /// </summary>
    IEnumerator SignalActive(GameObject obj)
    {
        yield return new WaitForSeconds(2f);
        obj.transform.GetChild(0).gameObject.SetActive(false);
        obj.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        obj.transform.GetChild(1).gameObject.SetActive(false);
        obj.transform.GetChild(2).gameObject.SetActive(true);
    }

    void WarningDisable()
    {
        warningText.SetActive(false);
    }

    IEnumerator disableAnim(Animator anim)
    {
        yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
        anim.SetBool("salute", false);
    }

    void OnTriggerStay(Collider coll)
    {
        // The cast truncates, so any speed below 1 counts as stopped, e.g. 0.8 becomes 0.
        if (coll.gameObject.tag == "parking" && (int)splineSpeed.Speed == 0)
        {
            // Untagging makes this fire once per stop, and it also keeps OnTriggerExit from
            // treating the departure as passing the station without stopping.
            coll.gameObject.tag = "Untagged";
            Destroy(coll.transform.GetChild(0).gameObject);
            parkingobj = coll.gameObject;
                CheckParkingCompletion();

                controller.currentSpeed = 0;
                controller.trainSlider.value = 0;
                GameControl.speedChangeEvent.Invoke(0);
                sound.passengerSounds();
            
        }
    }

    void CheckComplete()
    {
        if (park1 && park2 && park3 && park4 && !parkingcomplete)
        {
            parkingCompletedCheck = true;
            parkingcomplete = true;
            park1 = false;
            park2 = false;
            park3 = false;
            park4 = false;
            StartCoroutine(ParkingBarFillUp());
            parkcount = 0;
        }
    }

    void OnTriggerExit(Collider coll)
    {
        // Only a parking zone still tagged, meaning the bus never stopped inside it, reaches this
        // failure.
        if (coll.gameObject.tag == "parking")
        {
            failedReason.text = "You Crossed the station without Stoping the train";
            gamecond.LevelFail();
        }
        if (coll.gameObject.tag == "rain")
        {
            directionalLight.GetComponent<Animator>().SetBool("isdim", false);
            directionalLight.GetComponent<Animator>().SetBool("islight", true);
            rainEffect.SetActive(false);
        }
        if (coll.gameObject.tag == "checkpost")
        {
            coll.gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isopen", false);
            coll.gameObject.transform.GetChild(0).GetComponent<Animator>().SetBool("isclose", true);
        }
        if (coll.gameObject.tag == "checkpostarmy")
        {
            sound.CheckPostSound(false);
        }
        // Each boarded passenger leaving the trigger is counted once; when that count equals the
        // boarded total, the level completes.
        if (coll.gameObject.tag == "inbuspassenger")
        {
            coll.gameObject.tag = "Untagged";
            inBusPassengersTotalCount += 1;
            if(inBusPassengersTotalCount == passengersTotalCount)
            {
                gamecond.LevelComplete();
            }
        }
   }
}
