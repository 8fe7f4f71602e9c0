using UnityEngine;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;

/// <summary>
/// The junction at the end of its track: each train car that reaches the end goes on along the
/// left branch when the junction slider was last pushed left, along the right branch otherwise.
/// </summary>
public class TrackJunction : MonoBehaviour
{
    public CurvySpline leftTrack;
    public CurvySpline rightTrack;
    bool goLeft;

    void OnEnable()
    {
        GameControl.junctionControllerEvent += SwitchJunction;
    }

    void OnDisable()
    {
        GameControl.junctionControllerEvent -= SwitchJunction;
    }

    void SwitchJunction(bool left)
    {
        goLeft = left;
    }

    void Update()
    {
        CurvySpline track = GetComponent<CurvySpline>();
        foreach (SplineController car in FindObjectsOfType<SplineController>())
        {
            if (car.Spline == track && car.Direction > 0 && car.Position >= track.Length)
            {
                car.Spline = goLeft ? leftTrack : rightTrack;
                car.Position = 0;
            }
        }
    }
}
