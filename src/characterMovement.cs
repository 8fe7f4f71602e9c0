/*
 * Each frame walks this passenger toward the object tagged door. When a short forward ray meets
 * the player's collider, the passenger is removed, counted in checkparking.passengerloadcount, and
 * 1000 is added to the saved cash.
 */
using UnityEngine;

public class characterMovement : MonoBehaviour {
	private GameObject door;
	private bool done;
	public GameObject dollar;
	public UnityEngine.UI.Text cashtext;
	RaycastHit hit;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		door=GameObject.FindGameObjectWithTag("door");
		this.gameObject.GetComponent<Animation>().Play("Move_Walk225");
		// Moves at most 0.06 units per frame, so walking speed depends on frame rate.
		this.transform.position=Vector3.MoveTowards(this.transform.position,door.transform.position,0.06f);

		Debug.DrawRay(new Vector3(this.transform.position.x,this.transform.position.y+1.5f,this.transform.position.z),this.transform.forward);
		if(Physics.Raycast(new Vector3(this.transform.position.x,this.transform.position.y+1.5f,this.transform.position.z),this.transform.forward,out hit, 1))
		{
			if(hit.transform.tag=="Player"){
				// Deactivating the object stops Update, so each passenger is counted and paid
				// once; e.g. saved cash 2000 becomes 3000.
				this.gameObject.SetActive(false);
				checkparking.passengerloadcount++;
				if(!dollar.GetComponent<Animation>().isPlaying){
					dollar.GetComponent<Animation>().Play();
				}
				PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash")+1000);
				cashtext.text=PlayerPrefs.GetInt("cash").ToString();
			}
		}



	}

}
