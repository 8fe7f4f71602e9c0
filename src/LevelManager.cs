/*
 * Sets up a level from the stored levelno. Awake picks the matching LevelInfo entry. Start resets
 * the static passenger and parking state, shows the cash and the objective dialog, and outside
 * free mode activates the level's own child object. SetParking turns on randomly chosen parking
 * spots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using FluffyUnderware.Curvy;
using System;


[System.Serializable]
public class LevelInfo
{
    public CurvySpline spline;
    public float position;
    public float maxSpeed;
    public int Direction;

}

public class LevelManager : MonoBehaviour
{

    public static int LevelNumber = 0;
    public static int LevelTotalCoin;

    public GameObject objectivedialoge;
    public GameObject Civilians;
    int rand;

    public GameObject parkingpos;
    public static int passenger;

    public Text cashtext;

    public Sprite redpoint;
    public static GameObject lastparking;
    public static int TotalsParking = 0;

    public LevelInfo currentLevelInfo;
    public List<LevelInfo> levelInfo = new List<LevelInfo>();

    IEnumerator objectivedisappear()
    {
        yield return new WaitForSeconds(2f);
    }

    public void SetParking(int num)
    {
        TotalsParking = num;
        for (int a = 0; a < num; a++)
        {
            // The integer Random.Range excludes its upper bound. Detaching the chosen child
            // removes it from parkingpos, so later picks cannot repeat it; num must not exceed the
            // child count.
            rand = UnityEngine.Random.Range(0, parkingpos.transform.childCount);
            parkingpos.transform.GetChild(rand).gameObject.SetActive(true);
            lastparking = parkingpos.transform.GetChild(rand).gameObject;
            parkingpos.transform.GetChild(rand).parent = null;
        }
    }

    void Awake()
    {
        LevelNumber = PlayerPrefs.GetInt("levelno");
        // levelno is 1-based and must lie between 1 and the number of levelInfo entries, e.g. 3
        // selects levelInfo[2].
        currentLevelInfo = levelInfo[LevelNumber - 1];
    }

    void Start()
    {
        lastparking = null;
        passenger = 0;
        cashtext.text = PlayerPrefs.GetInt("cash").ToString();

        if (!ModeSelection.FreeMoode)
        {
            objectivedialoge.SetActive(true);
            StartCoroutine(objectivedisappear());
            // Children of this object are the levels, in the same 1-based order as levelno.
            transform.GetChild(LevelNumber - 1).gameObject.SetActive(true);
            TotalsParking = 2;
        }
        else
        {
            objectivedialoge.SetActive(true);
            objectivedialoge.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "Practice your driving skills and get ready for army challenges.";
            StartCoroutine(objectivedisappear());
        }
    }
}
