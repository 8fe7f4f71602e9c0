/*
 * Switches the player camera between views stored as children of a "campos" object inside the bus.
 * Child 1 and child 3 are separate views that are shown or hidden, and the other indices serve as
 * move targets for a chase camera. SetDefaultCam must run first, since every other method reads
 * campositions.
 */
using UnityEngine;
using FluffyUnderware.Curvy.Examples;
using System.Collections;

public class CameraController : MonoBehaviour {

    public ChaseCam smooth;
    public MouseOrbitImproved orbitCam;
    int camnum = 0;
    GameObject campositions;
    int camAngle;
    bool rotatecam = false;
	void Start () {
	
	}

	
    /// <summary>
    /// camAngle comes from the number of children under "campos" and bounds the cycling done by
    /// CamBtnClick.
    /// </summary>
    public void SetDefaultCam(GameObject obj)
    {
        campositions = obj.transform.GetChild(0).GetChild(0).FindChild("campos").gameObject;
        camAngle = campositions.transform.childCount;
        smooth.LookAt = campositions.transform;
        smooth.MoveTo = campositions.transform.GetChild(0);
        smooth.RollTo = campositions.transform.GetChild(0);
        orbitCam.target = campositions.transform.GetChild(0);
    }

    IEnumerator RotateCamAround()
    {
        while(true)
        {
            // Rotating around its own position changes only the orientation of child 0, by 35
            // degrees per second about world up.
            campositions.transform.GetChild(0).RotateAround(campositions.transform.GetChild(0).position, Vector3.up, 35 * Time.deltaTime);
            yield return null;
        }
    }

    public void CamPosForPassengers(GameObject obj)
    {
    }

    /// <summary>
    /// Points campositions at the given object's "campos" and starts an endless spin, which keeps
    /// running until the component stops its coroutines.
    /// </summary>
    public void RotateCam(GameObject obj)
    {
        smooth.gameObject.SetActive(true);

        campositions.transform.GetChild(1).gameObject.SetActive(false);

        campositions = obj.transform.FindChild("campos").gameObject;

        rotatecam = true;
        StartCoroutine(RotateCamAround());
    }

    /// <summary>
    /// Reapplies the view for the current camnum after the door camera, along the same index cases
    /// as CamBtnClick.
    /// </summary>
    public void ResetCamPosition()
    {
        if(camnum==1)
        {
            smooth.gameObject.SetActive(false);
            campositions.transform.GetChild(3).gameObject.SetActive(false);

            campositions.transform.GetChild(camnum).gameObject.SetActive(true);
        }
        else if(camnum == 3)
        {
            smooth.gameObject.SetActive(false);
            campositions.transform.GetChild(3).gameObject.SetActive(true);
            campositions.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            smooth.gameObject.SetActive(true);
            campositions.transform.GetChild(1).gameObject.SetActive(false);
            campositions.transform.GetChild(3).gameObject.SetActive(false);
            smooth.MoveTo = campositions.transform.GetChild(camnum);
            smooth.RollTo = campositions.transform.GetChild(camnum);
        }
        
    }

    public void SetDoorCam()
    {
        smooth.gameObject.SetActive(false);
        campositions.transform.GetChild(1).gameObject.SetActive(false);
        campositions.transform.GetChild(3).gameObject.SetActive(true);
    }

	/// <summary>
	/// Cycles camnum and wraps to zero, e.g. with four views: 0, 1, 2, 3, 0.
	/// </summary>
	public void CamBtnClick () {
        if(camnum<camAngle-1)
        {
            camnum++;
        }
        else
        {
            camnum = 0;
        }
        if(camnum==1)
        {
            smooth.gameObject.SetActive(false);
            campositions.transform.GetChild(camnum).gameObject.SetActive(true);
        }
        else if(camnum == 3)
        {
            // View 3 hands control to the orbit camera by swapping which component is enabled.
            smooth.enabled = false;
            orbitCam.enabled = true;
        }
        else
        {
            smooth.enabled = true;
            orbitCam.enabled = false;
            smooth.gameObject.SetActive(true);
            campositions.transform.GetChild(1).gameObject.SetActive(false);

            campositions.transform.GetChild(3).gameObject.SetActive(false);
            smooth.MoveTo = campositions.transform.GetChild(camnum);
            smooth.RollTo = campositions.transform.GetChild(camnum);
        }

    }
}
