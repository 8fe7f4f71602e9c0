/*
 * Tracks a parking attempt. OnTriggerStay sets one flag per zone tagged park1 to park4, and once
 * all four are set Update fills parkingbar; leaving any zone resets the bar. A full bar ends the
 * level if enough passengers were loaded; otherwise it starts boarding, which enables three
 * passengers' characterMovement one second apart while the controls are hidden and braked. Traffic
 * agents are halted while inside this object's trigger.
 */
using UnityEngine;
using System.Collections;
using SWS;
using UnityEngine.UI;

public class checkparking : MonoBehaviour {
	/// <summary>
	/// Static; true from a full bar until two seconds after the third passenger is released, and
	/// while true Update keeps controls hidden and braked.
	/// </summary>
	public static bool parksucces=false;
	private bool park1;
	private bool park2;
	private bool park3;
	private bool park4;
	private float traficspeed;
	public GameObject parkingbar;
	public GameObject controls;
	private bool parkingcomplete;
	private bool  parkingenter;
	private GameObject parkingobj;
	public GameCompleteScript gamecond;
	private GameObject passenger;
	public static int passengerloadcount;
	private bool done;
	public CameraController campos;
	private bool passengerloaded;
	private bool done1;
	public GameControl controllers;
	private int count;

	// Use this for initialization
	void Start () {
		passengerloaded=false;
		// Static counters keep their values across scene loads, so they are reset here.
		passengerloadcount=0;
		parksucces=false;
	}
	
	// Update is called once per frame
	void Update () {
		//checking if all four parking area crossed
		if(park1&&park2&&park3&&park4&&!done){
			done=true;
			parkingcomplete=true;
		}
		// Adds 0.05 per frame. Image clamps fillAmount to 0–1, so the equality test below passes
		// after about 20 frames.
		if(parkingcomplete&&parkingbar.GetComponent<Image>().fillAmount<1){
			parkingbar.GetComponent<Image>().fillAmount+=0.05f;
		}else if(parkingcomplete&&parkingbar.GetComponent<Image>().fillAmount==1){
			parkingcomplete=false;
			park1=false;
			park2=false;
			park3=false;
			park4=false;
			parkingbar.GetComponent<Image>().fillAmount=0;

			if(passengerloaded){
				for(int a=0;a<transform.FindChild("Passenger").childCount;a++){
					transform.FindChild("Passenger").GetChild(a).gameObject.SetActive(true);
				}
				controls.SetActive(false);
				controllers.BreakButtonPressed ();
				campos.RotateCam(this.gameObject);
				StartCoroutine(gameComplete());
			}else{
				campos.SetDefaultCam(this.gameObject);
				parksucces=true;
				StartCoroutine(characterDelay());
				// done1 makes the else branch below restore the controls and release the brake
				// once, after parksucces clears.
				done1=true;
			}
		}

		// Rechecked every frame. Once passengerloadcount reaches LevelManager.passenger,
		// lastparking is shown and passengerloaded makes the next full bar end the level.
		if(passengerloadcount>=LevelManager.passenger&&!parksucces){
			passengerloaded=true;
			LevelManager.lastparking.SetActive(true);
		}

		if(parksucces){
			parkingobj.transform.GetChild(0).gameObject.SetActive(false);
			parkingobj.transform.GetChild(1).gameObject.SetActive(false);
			controls.SetActive(false);
			controllers.BreakButtonPressed ();
			done=false;
		}else if(done1){
			done1=false;
			controls.SetActive(true);
			controllers.BreakButtonReleased();
		}

	}

	/// <summary>
	/// Enables characterMovement on child index count of the spot's passenger object, one index per
	/// second for 0, 1 and 2. After the third wait it schedules parkaccessfalse and resets count
	/// for the next stop.
	/// </summary>
	IEnumerator characterDelay(){
		passenger=parkingobj.transform.FindChild("passenger").gameObject;
		passenger.transform.GetChild(count).gameObject.GetComponent<characterMovement>().enabled=true;
		yield return new WaitForSeconds(1f);
		if(count<2){
			count++;
			StartCoroutine(characterDelay());
		}else{
			StartCoroutine (parkaccessfalse ());
			StopCoroutine("characterDelay");
			count=0;
		}

	}

	IEnumerator parkaccessfalse(){
		yield return new WaitForSeconds(2);
		parksucces=false;
	}

	IEnumerator gameComplete(){
		yield return new WaitForSeconds(1.5f);
		gamecond.LevelComplete();
	}

	void OnCollisionEnter(Collision coll){
		if(coll.gameObject.tag=="over"){
			gamecond.LevelFail();
		}
	}

	void OnTriggerEnter(Collider coll){
		if(coll.gameObject.tag=="trafic"){
			// Keeps the agent's speed so OnTriggerExit can restore it after setting it to zero.
			traficspeed=coll.gameObject.GetComponent<NavMeshAgent>().speed;
			coll.gameObject.GetComponent<navMove>().ChangeSpeed(0);
		}
	}


	void OnTriggerStay(Collider coll){
		if(coll.gameObject.tag=="park1"){
			park1=true;
			// parkingobj is the zone's grandparent, the spot whose first two children and
			// passenger object Update and characterDelay use.
			parkingobj=coll.gameObject.transform.parent.parent.gameObject;
		}
		if(coll.gameObject.tag=="park2"){
			park2=true;
			parkingobj=coll.gameObject.transform.parent.parent.gameObject;
		}
		if(coll.gameObject.tag=="park3"){
			park3=true;
			parkingobj=coll.gameObject.transform.parent.parent.gameObject;
		}
		if(coll.gameObject.tag=="park4"){
			park4=true;
			parkingobj=coll.gameObject.transform.parent.parent.gameObject;
		}
	}



	void OnTriggerExit(Collider coll){
		if(coll.gameObject.tag=="trafic"){
			coll.gameObject.GetComponent<navMove>().ChangeSpeed(traficspeed);
		}
		// Leaving any zone cancels completion and empties the bar, so all four zones must be held
		// again.
		if(coll.gameObject.tag=="park1"){
			park1=false;
			done=false;
			parkingcomplete=false;
			parkingbar.GetComponent<Image>().fillAmount=0;
		}
		if(coll.gameObject.tag=="park2"){
			park2=false;
			done=false;
			parkingcomplete=false;
			parkingbar.GetComponent<Image>().fillAmount=0;
		}
		if(coll.gameObject.tag=="park3"){
			park3=false;
			done=false;
			parkingcomplete=false;
			parkingbar.GetComponent<Image>().fillAmount=0;
		}
		if(coll.gameObject.tag=="park4"){
			park4=false;
			done=false;
			parkingcomplete=false;
			parkingbar.GetComponent<Image>().fillAmount=0;
		}
	}
}
