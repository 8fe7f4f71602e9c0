/*
 * Level picker that pages through the children of the city or desert container chosen by the
 * stored ModeNo, showing one at a time. Each move stores the 1-based level number in levelno and
 * refreshes a lock overlay from per-mode unlock keys. Starting loads a scene offset from the
 * current one unless the lock is showing. A rewarded video unlocks a level once no ad is showing
 * any more.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelectionScript : MonoBehaviour
{
	

	private int levelno;
	public GameObject Citylevels;
	public GameObject Desertlevels;
	public GameObject levelsLock;
	private GameObject levels;
	public SoundManager sound;

	
	public GameObject lockDialog;
	public GameObject loading;
	public Image loadingbar;

    public GameObject videoWarningText;
    // Use this for initialization
    void Start ()
	{
		// Unity calls this parameterless Start; the Start(GameObject) overload below is a button
		// handler. ModeNo must be 1 or 2, since otherwise levels stays null.
		PlayerPrefs.SetInt("levelno",1);
		if(PlayerPrefs.GetInt("ModeNo")==1){
			   Citylevels.SetActive(true);
			   levels=Citylevels;
		}
		else if(PlayerPrefs.GetInt("ModeNo")==2){
			Desertlevels.SetActive(true);
			levels=Desertlevels;
		}
		levelno = 0;
		Debug.Log ("Level no start : " + levelno);



		levels.transform.GetChild (levelno).gameObject.SetActive (true);
		SetLock ();
		AdsManager.instance.ShowChartBoost ();
	}

	void SetLock(){
		// Keys read like mode2unlocklevelno3 for the third level of mode 2. Level 1 of the current
		// mode is always marked unlocked here.
		PlayerPrefs.SetInt("mode"+PlayerPrefs.GetInt("ModeNo")+"unlocklevelno1",1);
		if(PlayerPrefs.GetInt("mode"+PlayerPrefs.GetInt("ModeNo")+"unlocklevelno"+(levelno+1))!=1){
			levelsLock.SetActive(true);
		}
		else{
			levelsLock.SetActive(false);
		}
	}

	public void NextLevel ()
	{
		sound.ButtonClickSound();
		levels.transform.GetChild(levelno).gameObject.SetActive(false);
		levelno++;
		// Wraps past the last child back to 0, as PrevLevel wraps below 0 to the last; the stored
		// number is always index + 1.
		if (levelno > levels.transform.childCount - 1) {
			levelno = 0;
		}
		levels.transform.GetChild (levelno).gameObject.SetActive (true);
		SetLock ();
		PlayerPrefs.SetInt("levelno",levelno+1);
	}

	public void PrevLevel ()
	{
		sound.ButtonClickSound();
		levels.transform.GetChild (levelno).gameObject.SetActive (false);
		levelno--;
		if (levelno < 0) {
			levelno = levels.transform.childCount-1;
		}
		levels.transform.GetChild (levelno).gameObject.SetActive (true);
		SetLock ();
		PlayerPrefs.SetInt("levelno",levelno+1);
	}

	public void LevelSelect(int levelnum){
		sound.ButtonClickSound();
		PlayerPrefs.SetInt("levelno",levelnum);
		loading.SetActive(true);
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void LockClicked(){
		sound.ButtonClickSound();

	}

	public void LockDialogeOkBtn(GameObject obj){
		sound.ButtonClickSound();
		obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		lockDialog.SetActive(false);
	}

	public void Start(GameObject obj){
		sound.ButtonClickSound();
		Debug.Log("level no : "+PlayerPrefs.GetInt("levelno"));
		if(!levelsLock.activeSelf){
			loading.SetActive(true);
			// Mode 1 loads the scene right after this one; mode 2 loads the one after that.
			if(PlayerPrefs.GetInt("ModeNo")==1){
				Application.LoadLevel(Application.loadedLevel + 1);
			}
			else if(PlayerPrefs.GetInt("ModeNo")==2){
				Application.LoadLevel(Application.loadedLevel + 2);
			}
		}
		else{

			lockDialog.SetActive(true);
		}
	}

	IEnumerator loadlevel(){
		yield return new WaitForSeconds(0.02f);
		if(loadingbar.fillAmount != 1){
			loadingbar.fillAmount+=0.01f;
			StartCoroutine(loadlevel());
		}
		else{
			StopAllCoroutines();
			Application.LoadLevel(Application.loadedLevel + 1);
		}
	}

    public void WatchVideoToUnlock(int levelnum)
    {
        if(Advertisement.IsReady()){
            // The poll starts before the video is shown and rechecks every 0.1 s. Once no ad is
            // showing, it unlocks level num for the current mode, selects it and refreshes the
            // lock.
            StartCoroutine(VideoShown(levelnum));
            AdsManager.instance.ShowRewardedVideo();
        }
        else{
            videoWarningText.SetActive(true);
            // The warning stays visible for 2 seconds.
            Invoke("DisableText", 2);

        }
      
        
    }

    void DisableText(){
        videoWarningText.SetActive(false);
    }
    IEnumerator VideoShown(int num)
    {
        yield return new WaitForSeconds(0.1f);
        if(Advertisement.isShowing){
            StartCoroutine(VideoShown(num));
        }
        else{
            PlayerPrefs.SetInt("mode" + PlayerPrefs.GetInt("ModeNo") + "unlocklevelno" + num, 1);
            PlayerPrefs.SetInt("levelno", num);
            SetLock();
            StopAllCoroutines();
        }
    }

    public void BackClicked(GameObject obj){
        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        // Loads the scene just before this one in build order.
        Application.LoadLevel(Application.loadedLevel - 1);

    }

	public void ButtonReleased(GameObject obj){
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public void OpenOtherUrl(string url)
    {
        sound.ButtonClickSound();
        Application.OpenURL(url);
    }
}
