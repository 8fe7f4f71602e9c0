/*
 * Runs the vehicle selection screen. Next and previous cycle through the children of vehicle,
 * retarget the chase camera, save the index under the vehicle key, and refresh the lock overlay
 * and four stat bars. Unlock state lives in PlayerPrefs keys vehicle{n}lock, where 1 means
 * unlocked; it is set by buying with saved cash, by an unlock-all purchase event, or from the
 * saved UnLockAll flag. Play loads the next scene only while the lock overlay is hidden.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using FluffyUnderware.Curvy.Examples;

public class vehicleSelection : MonoBehaviour {
	
	public GameObject vehiclelock;
	public GameObject lockedDialoge;
	public GameObject vehicle;
	public Text cashtext;
	public Text vehicleprice;
	public GameObject Buybtn;
	/// <summary>
	/// Index of the shown child of vehicle. It also indexes vehicleprices and the four bar value
	/// arrays, so each array needs an entry per child.
	/// </summary>
	private int vehiclecount;
	public int[] vehicleprices;
	public SoundManager sound;
	public string UnlockAllBuses_Product_id;
	public GameObject cashWaringDialoge;
	public GameObject ConratulationDialoge;
	public Text ConratulationDialoge_text;

	//Properties:
	public Image SpeedBar;
	public Image engineBar;
	public Image SteerBar;
	public Image Powerbar;
	public float [] SpeedBarValue;
	public float [] EngineBarValue;
	public float [] SteerBarValue;
	public float [] PowerBarValue;

	public GameObject UnLockAllBtn;
	public GameObject rewardedVideoBtn;
	public ChaseCam chaseCam;

	/// <summary>
	/// Blocks repeat rewards for 12 seconds after a video is started.
	/// </summary>
	private bool watchvideorun;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable stops the static events from reaching this
	/// component while it is disabled.
	/// </summary>
	void OnEnable()
	{
		PurchaseHandler.ItemPurchasedSuccessFully += UnLockAllBuses;
		PurchaseHandler.ItemRestoredSuccessFully += UnLockAllBuses;
	}

	void OnDisable()
	{
		PurchaseHandler.ItemPurchasedSuccessFully -= UnLockAllBuses;
		PurchaseHandler.ItemRestoredSuccessFully -= UnLockAllBuses;
	}

	// Use this for initialization
	void Start () {
		// Each visit starts at vehicle 0, which is marked unlocked; this matches vehiclecount's
		// default of 0.
		PlayerPrefs.SetInt("vehicle",0);
		
	
		PlayerPrefs.SetInt("vehicle0lock",1);
		
		setcash();
		SetLock();

		SetProperties (0);

		if(!PlayerPrefs.HasKey("UnLockAll")){
			PlayerPrefs.SetInt("UnLockAll",0);
		}

		// A saved unlock-all marks every child of vehicle as unlocked again and hides the buy
		// controls.
		if(PlayerPrefs.GetInt("UnLockAll")==1){
			UnLockAllBtn.SetActive(false);
			CheckIAP();
		}

		if(!AdsManager.instance.CheckRewardedVideoIsAvailable()){
			rewardedVideoBtn.SetActive(false);
		}

		//show Applovin 
		AdsManager.instance.ShowAppLovin ();


	}
	
	private void setcash(){
		cashtext.text=PlayerPrefs.GetInt("cash",0).ToString();
	}

	private void CheckIAP(){
		
			for(int a=0;a<vehicle.transform.childCount;a++){
				PlayerPrefs.SetInt("vehicle" + a + "lock",1);
			}
		
		Buybtn.SetActive (false);
		vehiclelock.SetActive(false);
	}
	
	void UnLockAllBuses(string name,string id){
		
		// Purchase and restore events for other product ids are ignored.
		if(id==UnlockAllBuses_Product_id)
		{
			
			for(int a=0;a<vehicle.transform.childCount;a++){
				PlayerPrefs.SetInt("vehicle" + a + "lock",1);
			}
			
			Buybtn.SetActive (false);
			vehiclelock.SetActive(false);
			cashWaringDialoge.SetActive(false);
			UnLockAllBtn.SetActive(false);
			ConratulationDialoge.SetActive(true);
			PlayerPrefs.SetInt("UnLockAll",1);
			ConratulationDialoge_text.text="Congratulation! you unlocked all Trains succesfully.";
		}
		
		
	}
	
	private void SetLock(){
		// E.g. vehiclecount 2 reads vehicle2lock; a missing key reads 0, so the price is shown.
		if(PlayerPrefs.GetInt("vehicle" + vehiclecount + "lock")==1){
			Buybtn.SetActive(false);
			vehiclelock.SetActive(false);
		}else{
			Buybtn.SetActive(true);
			vehiclelock.SetActive(true);
			vehicleprice.text=vehicleprices[vehiclecount].ToString();
		}
	}
	
	public void Locked(){
		lockedDialoge.SetActive(true);
	}
	public void lockedOKBtn(GameObject obj){
		sound.ButtonClickSound ();
		lockedDialoge.SetActive(false);
	}
	
	public void BuyBtn(GameObject obj){
		sound.ButtonClickSound ();
		
		// E.g. cash 5000 and price 3000 leave 2000, then SetLock hides the buy controls for the
		// now unlocked vehicle.
		if(PlayerPrefs.GetInt("cash")>=vehicleprices[vehiclecount]){
			PlayerPrefs.SetInt("cash" , PlayerPrefs.GetInt("cash")-vehicleprices[vehiclecount]);
			PlayerPrefs.SetInt("vehicle" + vehiclecount + "lock",1);
			setcash();
			SetLock();
			
			ConratulationDialoge.SetActive(true);
			ConratulationDialoge_text.text="Congratulation! you unlocked Train succesfully.";
		}else{
			cashWaringDialoge.SetActive(true);
		}
	}
	
	/// <summary>
	/// Restores the scale that the button handlers shrink to 0.8 on press.
	/// </summary>
	public void ButtonReleased(GameObject btn){
		btn.transform.localScale=new Vector3(1, 1, 1);
	}
	
	IEnumerator SpeedBarfill(int vehicleno){
		// Adds 0.02 about once a frame until the fill passes the target, so it can end up to 0.02
		// above it. A target of 1 or more never passes, since fillAmount stops at 1, and runs
		// until SetProperties stops it.
		while(SpeedBar.fillAmount <= SpeedBarValue[vehicleno]){
			yield return new WaitForSeconds(0f);
			SpeedBar.fillAmount += 0.02f;
		}
	}
	
	IEnumerator EngineBarFill(int vehicleno){
		while(engineBar.fillAmount <= EngineBarValue[vehicleno]){
			yield return new WaitForSeconds(0f);
			engineBar.fillAmount += 0.02f;
		}
	}
	
	IEnumerator SteerBarFill(int vehicleno){
		while(SteerBar.fillAmount <= SteerBarValue[vehicleno]){
			yield return new WaitForSeconds(0f);
			SteerBar.fillAmount += 0.02f;
		}
	}
	
	IEnumerator PowerBarFill(int vehicleno){
		while(Powerbar.fillAmount <= PowerBarValue[vehicleno]){
			yield return new WaitForSeconds(0f);
			Powerbar.fillAmount += 0.02f;
		}
	}
	
	private void resetBars(){
		
		SpeedBar.fillAmount= 0f;
		engineBar.fillAmount= 0f;
		SteerBar.fillAmount= 0f;
		Powerbar.fillAmount= 0f;
	}
	
	private void SetProperties(int vehicleno){
		
		// Stopping first keeps earlier fills from running on the reset bars; it also ends any
		// other coroutine on this component.
		StopAllCoroutines ();
		resetBars ();
		StartCoroutine (SpeedBarfill(vehicleno));
		StartCoroutine (EngineBarFill(vehicleno));
		StartCoroutine (SteerBarFill(vehicleno));
		StartCoroutine (PowerBarFill(vehicleno));
		
	}
	
	public void NextVehicle (GameObject obj){
		sound.ButtonClickSound ();
		obj.transform.localScale=new Vector3(0.8f, 0.8f, 0.8f);
		
		// Wraps around: with four children, index 3 goes to 0, and PrevVehicle sends 0 to 3.
		if(vehiclecount+1<=vehicle.transform.childCount-1){
			vehiclecount++;
		}else{
			vehiclecount=0;
		}
		
		vehicle.transform.GetChild(vehiclecount).gameObject.SetActive(true);
		
		//Change Camera Target
		chaseCam.LookAt = vehicle.transform.GetChild(vehiclecount).GetChild(0);
		chaseCam.MoveTo = vehicle.transform.GetChild(vehiclecount).GetChild(0).GetChild(0);
		
		PlayerPrefs.SetInt("vehicle",vehiclecount);
		
		SetLock();
		SetProperties (vehiclecount);
	}
	
	public void PrevVehicle(GameObject obj){
		sound.ButtonClickSound ();
		obj.transform.localScale=new Vector3(0.8f, 0.8f, 0.8f);
		
		if(vehiclecount-1>=0){
			vehiclecount--;
		}else{
			vehiclecount = vehicle.transform.childCount - 1;
		}
		
		vehicle.transform.GetChild(vehiclecount).gameObject.SetActive(true);
		
		//Change Camera Target
		chaseCam.MoveTo = vehicle.transform.GetChild(vehiclecount).GetChild(0).GetChild(0);
		chaseCam.LookAt = vehicle.transform.GetChild(vehiclecount).GetChild(0);
		PlayerPrefs.SetInt("vehicle",vehiclecount);
		
		SetLock();
		SetProperties (vehiclecount);
	}
	
	public void Play(GameObject obj){
		sound.ButtonClickSound ();
		obj.transform.localScale=new Vector3(0.8f, 0.8f, 0.8f);
		Debug.Log ("vehicle no : " + PlayerPrefs.GetInt("vehicle"));
		// vehiclelock mirrors the saved lock of the shown vehicle, as set by SetLock.
		if(!vehiclelock.activeSelf){
			Application.LoadLevel(Application.loadedLevel+1);
		}else{
			Locked();
		}
	}
	
	public void Back(GameObject obj){
		sound.ButtonClickSound ();
		obj.transform.localScale=new Vector3(0.8f, 0.8f, 0.8f);
		Application.LoadLevel(Application.loadedLevel-1);
	}

	public void WatchVideo(){
		if(AdsManager.instance.CheckRewardedVideoIsAvailable() && !watchvideorun){
			AdsManager.instance.ShowRewardedVideo();
			watchvideorun=true;
			// The 500 cash is added right after the show call, not when the video ends.
			PlayerPrefs.SetInt ("cash", PlayerPrefs.GetInt("cash")+500);
			setcash();
			// Invoke finds resetVeriable by name, so renaming that method stops the cooldown from
			// ending.
			Invoke ("resetVeriable",12);
		}
	}

	void resetVeriable(){
		watchvideorun=false;
	}
	
	public void CashWarningBack(){
		sound.ButtonClickSound ();
		cashWaringDialoge.SetActive(false);
	}
	
	public void Congrats_Ok(){
		sound.ButtonClickSound ();
		ConratulationDialoge.SetActive(false);
	}

}
