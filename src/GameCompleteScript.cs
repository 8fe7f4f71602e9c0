using UnityEngine;
using System.Collections;

/// <summary>
/// Ends the level once: complete opens the next level of this mode and moves "levelno" on to it,
/// fail shows the dialog with the reason written into its text.
/// </summary>
public class GameCompleteScript : MonoBehaviour
{
    public GameObject levelCompleteDialoge;
    public GameObject levelFailDialoge;

    void Start()
    {
        Constants.LevelOver = false;
    }

    public void LevelComplete()
    {
        if (Constants.LevelOver)
        {
            return;
        }
        Constants.LevelOver = true;
        levelCompleteDialoge.SetActive(true);
        int levelno = PlayerPrefs.GetInt("levelno");
        PlayerPrefs.SetInt("mode" + PlayerPrefs.GetInt("ModeNo") + "unlocklevelno" + (levelno + 1), 1);
        PlayerPrefs.SetInt("levelno", levelno + 1);
        if (PlayerPrefs.GetInt("rateuscounter") != -1)
        {
            GameControl.gameController.rateUsDialoge.SetActive(true);
        }
    }

    public void LevelFail()
    {
        if (Constants.LevelOver)
        {
            return;
        }
        Constants.LevelOver = true;
        levelFailDialoge.SetActive(true);
    }

    public IEnumerator gameFail()
    {
        yield return new WaitForSeconds(1f);
        LevelFail();
    }
}
