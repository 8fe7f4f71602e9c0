using UnityEngine;

/// <summary>
/// Scene 1. City (ModeNo 1) and desert (ModeNo 2) go to level selection; free mode drives level 1
/// with no objective and goes straight to the train selection.
/// </summary>
public class ModeSelection : MonoBehaviour
{
    public static bool FreeMoode;
    public SoundManager sound;

    void SelectMode(int modeNo)
    {
        sound.ButtonClickSound();
        FreeMoode = false;
        PlayerPrefs.SetInt("ModeNo", modeNo);
        Application.LoadLevel(2);
    }

    public void CityMode()
    {
        SelectMode(1);
    }

    public void DesertMode()
    {
        SelectMode(2);
    }

    public void FreeMode()
    {
        sound.ButtonClickSound();
        FreeMoode = true;
        PlayerPrefs.SetInt("levelno", 1);
        Application.LoadLevel(3);
    }
}
