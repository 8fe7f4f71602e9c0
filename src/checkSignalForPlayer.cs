/*
 * Casts two forward rays each frame, of lengths distance and distance1. When a ray reaches a
 * collider tagged sigstop, the code logs which light is lit by testing whether the signal parent's
 * first or second child is active. Each ray has a latch flag so one signal is not logged every
 * frame.
 */
using UnityEngine;

public class checkSignalForPlayer : MonoBehaviour {
	RaycastHit hit;
	public float distance, distance1;
	private bool detctSignal, detctSignal1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Physics.Raycast (transform.position, transform.forward, out hit, distance)) {
			if (hit.collider.tag == "sigstop"&& !detctSignal) {
				detctSignal = true;
				Debug.Log ("stop now");
				if(hit.collider.gameObject.transform.parent.GetChild(0).gameObject.activeSelf){
					Debug.Log ("ruk jao");
				}else if(hit.collider.gameObject.transform.parent.GetChild(1).gameObject.activeSelf){
					Debug.Log ("ready to go");
				}else{
					Debug.Log ("gooooooooo");
				}

			}

		}
		else
		{
			Debug.Log ("chalta reh");
			// The first latch clears only when its ray hits nothing; a hit on any other collider
			// leaves it set.
			detctSignal=false;
		}

		if(Physics.Raycast (transform.position, transform.forward, out hit, distance1)) {
			if (hit.collider.tag == "sigstop" && !detctSignal1) {
				detctSignal1 = true;
				if(hit.collider.gameObject.transform.parent.GetChild(0).gameObject.activeSelf){
					Debug.Log ("gameover");
				}else if(hit.collider.gameObject.transform.parent.GetChild(1).gameObject.activeSelf){
					Debug.Log ("gameover not");
				}else{
					Debug.Log ("gameover not");
				}
				
			}
			
		}
		else if (!detctSignal)
		{
			Debug.Log ("chalta reh");

			// The second latch clears only when its ray misses and the first latch is already
			// clear.
			detctSignal1=false;
		}

	}
}
