/*
 * Plays the game's sounds, one AudioSource per sound, and applies the player's sound, music and
 * pause settings. Effects go through PlayEffect, which checks the sounds pref on each play, so a
 * changed setting applies to the next play. PauseSound also disables the effect sources and tells
 * the trains through PauseTrainEvent. Music follows the music pref from Start on, and pauseSounds
 * silences all audio through AudioListener.pause.
 */
using UnityEngine;

/// <summary>
/// One in every scene. Each sound has its own AudioSource: effects play only while the "sounds"
/// setting is not 1, the music only while "music" is not 1.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource music;
    public AudioSource buttonClick;
    public AudioSource trainBrake;
    public AudioSource horn;
    public AudioSource radio;
    public AudioSource signalBlink;
    public AudioSource busDoor;
    public AudioSource passenger;
    public AudioSource checkPost;

    void Start()
    {
        // PlayerPrefs.GetInt gives 0 for an unset key, so music plays unless the pref has been set
        // to 1.
        PauseMusic(PlayerPrefs.GetInt("music") != 1);
    }

    void PlayEffect(AudioSource effect)
    {
        // The same rule holds for effects: an unset pref means sound is on.
        if (PlayerPrefs.GetInt("sounds") != 1)
        {
            effect.Play();
        }
    }

    void SwitchEffect(AudioSource effect, bool play)
    {
        if (play)
        {
            PlayEffect(effect);
        }
        else
        {
            effect.Stop();
        }
    }

    public void ButtonClickSound()
    {
        PlayEffect(buttonClick);
    }

    // The sounds setting: off stops the effects and the trains' engine sound.
    public void PauseSound(bool active)
    {
        foreach (AudioSource effect in new[] { buttonClick, trainBrake, horn, radio, signalBlink, busDoor, passenger, checkPost })
        {
            // Disabling a source silences it regardless of the pref check in PlayEffect.
            effect.enabled = active;
        }
        // The event is null while no train has subscribed.
        if (TrainSoundController.PauseTrainEvent != null)
        {
            TrainSoundController.PauseTrainEvent(active);
        }
    }

    public void PauseMusic(bool active)
    {
        if (active)
        {
            music.Play();
        }
        else
        {
            music.Stop();
        }
    }

    // The game's pause: everything falls silent until it resumes.
    public void pauseSounds(bool active)
    {
        // pauseSounds(false) pauses every source through the listener, and pauseSounds(true)
        // resumes them.
        AudioListener.pause = !active;
        if (TrainSoundController.PauseTrainEvent != null)
        {
            // On resume, the trains' engine sound comes back only if the sounds setting is not
            // off.
            TrainSoundController.PauseTrainEvent(active && PlayerPrefs.GetInt("sounds") != 1);
        }
    }

    public void trainBrakeSounds(float speed)
    {
        // Only a positive speed plays the brake; zero or less does nothing.
        if (speed > 0)
        {
            PlayEffect(trainBrake);
        }
    }

    public void HornSound()
    {
        PlayEffect(horn);
    }

    public void HornSoundoff()
    {
        horn.Stop();
    }

    public void RadioSounds()
    {
        // Works as a toggle: it stops the radio if it is playing, and otherwise starts it, subject
        // to the sounds setting.
        if (radio.isPlaying)
        {
            radio.Stop();
        }
        else
        {
            PlayEffect(radio);
        }
    }

    public void signalBlinkSounds()
    {
        PlayEffect(signalBlink);
    }

    public void BusDoorOpenSound(bool open)
    {
        // true plays the door sound and false stops it; CheckPostSound works the same way.
        SwitchEffect(busDoor, open);
    }

    public void passengerSounds()
    {
        PlayEffect(passenger);
    }

    public void CheckPostSound(bool play)
    {
        SwitchEffect(checkPost, play);
    }
}
