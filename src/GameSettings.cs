/*
 * Keeps sound, music, shadow, tilt sensitivity and transmission choices in PlayerPrefs, each
 * mirrored by a pair of toggled icons. Start writes defaults for any missing key, then applies the
 * stored values to the icons, the SoundManager and the quality level. Each toggle handler flips
 * the stored value and updates the icons, sound or quality together.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettings : MonoBehaviour
{

    public SoundManager sound;
    public GameObject soundActive;
    public GameObject soundInActive;
    public GameObject musicActive;
    public GameObject musicInActive;
    public Slider tiltslider;
    public GameObject Manual;
    public GameObject Automatic;
    public GameObject ShadowOn;
    public GameObject ShadowOff;
    // Use this for initialization
    void Start()
    {

        // Must run first so the reads below never meet a missing key. Defaults are sounds 0, music
        // 0, tiltsens 1, transmission 1 and shadows 0.
        SetDefaultPrefs();
        // A stored 1 shows the inactive icon and calls PauseSound(false); any other value shows
        // the active icon and calls PauseSound(true). Music follows the same pattern below.
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            soundActive.SetActive(false);
            soundInActive.SetActive(true);
            sound.PauseSound(false);
        }
        else
        {
            soundActive.SetActive(true);
            soundInActive.SetActive(false);
            sound.PauseSound(true);
        }



        if (PlayerPrefs.GetInt("music") == 1)
        {
            musicActive.SetActive(false);
            musicInActive.SetActive(true);
            sound.PauseMusic(false);
        }
        else
        {
            musicActive.SetActive(true);
            musicInActive.SetActive(false);
            sound.PauseMusic(true);
        }

        // Shadows on maps to quality level 4 and off to level 3. GameControl.Start reads the same
        // key to drop shadows on its light.
        if (PlayerPrefs.GetInt("shadows") == 1)
        {
            ShadowOn.SetActive(true);
            ShadowOff.SetActive(false);
            QualitySettings.SetQualityLevel(4);
        }
        else
        {
            ShadowOn.SetActive(false);
            ShadowOff.SetActive(true);
            QualitySettings.SetQualityLevel(3);
        }

        // Restores the value TiltSensitivity last saved.
        tiltslider.value = PlayerPrefs.GetFloat("tiltsens");

        // Only 1 means automatic; TransmissionControl writes 2 for manual, and any other value
        // also shows manual here.
        if (PlayerPrefs.GetInt("transmission") == 1)
        {
            Automatic.SetActive(true);
            Manual.SetActive(false);
        }
        else
        {
            Automatic.SetActive(false);
            Manual.SetActive(true);
        }
    }

    void SetDefaultPrefs()
    {
        if (!PlayerPrefs.HasKey("sounds"))
        {

            PlayerPrefs.SetInt("sounds", 0);
        }

        if (!PlayerPrefs.HasKey("music"))
        {

            PlayerPrefs.SetInt("music", 0);
        }

        if (!PlayerPrefs.HasKey("tiltsens"))
        {
            PlayerPrefs.SetFloat("tiltsens", 1f);
        }

        if (!PlayerPrefs.HasKey("transmission"))
        {
            PlayerPrefs.SetInt("transmission", 1);
        }

        if (!PlayerPrefs.HasKey("shadows"))
        {
            QualitySettings.SetQualityLevel(3);
            PlayerPrefs.SetInt("shadows", 0);
        }
    }

    public void soundNext()
    {
        Debug.Log("sound pref in fun: " + PlayerPrefs.GetInt("sounds"));
        // Toggles between 1 and 0, treating any value other than 1 as 0.
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            soundActive.SetActive(true);
            soundInActive.SetActive(false);

            PlayerPrefs.SetInt("sounds", 0);
            sound.PauseSound(true);
        }
        else
        {
            soundActive.SetActive(false);
            soundInActive.SetActive(true);
            PlayerPrefs.SetInt("sounds", 1);
            sound.PauseSound(false);
        }

    }

    public void MusicNext()
    {
        Debug.Log("music pref in fun: " + PlayerPrefs.GetInt("music"));
        if (PlayerPrefs.GetInt("music") == 1)
        {
            musicActive.SetActive(true);
            musicInActive.SetActive(false);

            PlayerPrefs.SetInt("music", 0);
            sound.PauseMusic(true);
        }
        else
        {

            musicActive.SetActive(false);
            musicInActive.SetActive(true);
            PlayerPrefs.SetInt("music", 1);
            sound.PauseMusic(false);
        }
    }

    public void TiltSensitivity()
    {
        PlayerPrefs.SetFloat("tiltsens", tiltslider.value);
    }

    public void TransmissionControl()
    {
        Debug.Log("trans pref in fun: " + PlayerPrefs.GetInt("transmission"));
        // Decides from which icon is visible, not from the stored value, then writes 1 for
        // automatic or 2 for manual.
        if (Manual.activeSelf)
        {
            Automatic.SetActive(true);
            Manual.SetActive(false);
            PlayerPrefs.SetInt("transmission", 1);
        }
        else
        {

            Automatic.SetActive(false);
            Manual.SetActive(true);
            PlayerPrefs.SetInt("transmission", 2);
        }

    }

    public void ShadowNext()
    {
        Debug.Log("shadows pref in fun: " + PlayerPrefs.GetInt("shadows"));
        if (PlayerPrefs.GetInt("shadows") == 1)
        {

            ShadowOn.SetActive(false);
            ShadowOff.SetActive(true);
            QualitySettings.SetQualityLevel(3);
            PlayerPrefs.SetInt("shadows", 0);
        }
        else
        {

            ShadowOn.SetActive(true);
            ShadowOff.SetActive(false);
            QualitySettings.SetQualityLevel(4);
            PlayerPrefs.SetInt("shadows", 1);
        }
    }



}
