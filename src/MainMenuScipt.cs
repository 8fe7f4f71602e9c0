/*
 * Main menu buttons. A splash covers the screen for the first 3 seconds, and Play loads scene 1.
 * Other handlers open or close the exit and settings dialogs, quit, or pass rate, more-apps and
 * URL requests to AdsManager or the platform. Press handlers shrink the pressed button to 0.8
 * scale, and buttonUnPress restores it to 1.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScipt : MonoBehaviour
{
	public SoundManager sound;
	public GameObject splash;
	public GameObject exitDialogue;
	public GameObject SettingDialoge;



	// Use this for initialization
	void Start ()
	{
		StartCoroutine(SplashOff());
	}
	IEnumerator SplashOff(){
		splash.SetActive(true);
		yield return new WaitForSeconds(3f);
		splash.SetActive(false);
	}



	
	
	public void buttonUnPress(GameObject obj){
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public void PlayClicked(GameObject obj){
		obj.transform.localScale =new Vector3(0.8f,0.8f,0.8f);
		sound.ButtonClickSound();
		Application.LoadLevel(1);
	}

	public void MoreApps(GameObject obj){
		obj.transform.localScale =new Vector3(0.8f,0.8f,0.8f);
		sound.ButtonClickSound();
		AdsManager.instance.MoreApps();
	}


	public void feedBack(GameObject obj){
		obj.transform.localScale =new Vector3(0.8f,0.8f,0.8f);
		sound.ButtonClickSound();
		AdsManager.instance.RateUs();
	}

	
	public void yesButton()
	{
		Application.Quit();
	}
	
	
	public void exitButton()
	{
		exitDialogue.SetActive(true);
		AdsManager.instance.ShowAppLovin();
	}

	public void noButton()
	{
		exitDialogue.SetActive(false);
	}


	public void SettingDialoge_Cancle(){
		sound.ButtonClickSound();
		SettingDialoge.SetActive(false);
	}

	public void SettngBtn(){
		sound.ButtonClickSound();
		SettingDialoge.SetActive(true);
	}

	public void OpenOtherUrl(string url)
	{
		sound.ButtonClickSound();
		Application.OpenURL(url);
	}
}
