/*
 * Ties a train's engine AudioSource to its SplineController speed; while this component is
 * enabled, the static PauseTrainEvent turns the source on or off, and a PlayerPrefs "sounds" value
 * of 1 mutes it.
 */
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;

public class TrainSoundController : MonoBehaviour {

    AudioSource engineAudio;

    public static System.Action<bool> PauseTrainEvent;
    private void OnEnable()
    {
        PauseTrainEvent += PauseSound;
    }
    private void OnDisable()
    {
        PauseTrainEvent -= PauseSound;
    }
    void PauseSound(bool isActive)
    {
        if (engineAudio != null)
        {
            engineAudio.enabled=isActive;

        }
    }
    // Use this for initialization
    void Start () {
        engineAudio = GetComponent<AudioSource>();
        
        if(PlayerPrefs.GetInt("sounds") == 1)
            engineAudio.enabled = false;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (PlayerPrefs.GetInt("sounds") != 1)
        {
            // Speed 15 gives volume 15/1.5/25 = 0.4; pitch is speed/20 clamped to 0.8–1.2, so
            // speed 30 gives 1.2.
            engineAudio.volume = transform.GetComponent<SplineController>().Speed / 1.5f / 25;
            engineAudio.pitch = Mathf.Clamp(transform.GetComponent<SplineController>().Speed / 20, 0.8f, 1.2f);

        }
    }
}
