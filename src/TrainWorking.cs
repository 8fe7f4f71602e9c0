/*
 * Reports level results from "parking"-tagged triggers: stopping inside one destroys it and calls
 * LevelComplete, while leaving one calls LevelFail.
 */
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;

public class TrainWorking : MonoBehaviour {

    public GameCompleteScript gameCond;
    SplineController splineSpeed;
	// Use this for initialization
	void Start () {
        splineSpeed = GetComponent<SplineController>();
    }
	
	void OnTriggerStay(Collider coll)
    {
        Debug.Log("trigger stay with : " + coll.gameObject.tag);
        Debug.Log("Speed : " + splineSpeed.Speed);
        // The int cast truncates, so any speed between -1 and 1 exclusive counts as stopped.
        if (coll.gameObject.tag == "parking" && (int)splineSpeed.Speed == 0)
        {
            Destroy(coll.gameObject);
            gameCond.LevelComplete();
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == "parking")
        {
            gameCond.LevelFail();
        }
    }
}
