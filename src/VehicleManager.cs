using UnityEngine;
using FluffyUnderware.Curvy.Controllers;
using FluffyUnderware.Curvy.Examples;

/// <summary>
/// Shows the train chosen in the train selection, puts it on the level's track and hands it to the
/// controls and the camera. The cars keep their places behind the head of the train.
/// </summary>
public class VehicleManager : MonoBehaviour
{
    public static int vNo;
    public static VehicleManager vehicleManager;

    public GameObject[] vehicles;
    public LevelManager levelManager;
    public GameControl controller;
    public CameraController camController;

    GameObject vehicle;

    void OnEnable()
    {
        vehicleManager = this;
        GameControl.speedChangeEvent += SpeedChange;
    }

    void OnDisable()
    {
        GameControl.speedChangeEvent -= SpeedChange;
    }

    void Start()
    {
        vNo = PlayerPrefs.GetInt("vehicle");
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(i == vNo);
        }
        vehicle = vehicles[vNo];

        LevelInfo info = levelManager.currentLevelInfo;
        controller.trainSlider.maxValue = info.maxSpeed;
        foreach (SplineController car in vehicle.GetComponentsInChildren<SplineController>())
        {
            car.Spline = info.spline;
            car.Position += info.position;
            car.Direction = info.Direction;
        }
        controller.setDefaultControls(vehicle);
        camController.SetDefaultCam(vehicle);
    }

    void SpeedChange(float speed)
    {
        vehicle.GetComponent<TrainManager>().Speed = speed;
    }

    public void StopVehicle(bool stop)
    {
        if (stop)
        {
            controller.trainSlider.value = 0;
            controller.currentSpeed = 0;
            SpeedChange(0);
        }
    }
}
