using UnityEngine;

/// <summary>
/// Has only an empty Start, so attaching it does nothing at runtime.
/// </summary>
public class TrafficTrainController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
