using UnityEngine;

public class rotateTyres : MonoBehaviour {
	public float speed=50;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates by speed degrees about local X every frame, so the spin rate follows the frame
		// rate.
		transform.Rotate(speed, 0, 0);


	}
}
