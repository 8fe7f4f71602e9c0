/*
 * Keeps a shared static StopAtSignal flag. CheckSig raises it when the given signal's first child
 * is active, and a coroutine rechecks that child every 0.5 s, clearing the flag once the child
 * turns inactive.
 */
using UnityEngine;
using System.Collections;
using SWS;

public class checkSignals : MonoBehaviour {
	public static bool StopAtSignal = false;
	private float speed;
	// Use this for initialization
	void Start () {
		StopAtSignal = false;
		speed=GetComponent<NavMeshAgent>().speed;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	IEnumerator CheckSignalPosition(GameObject obj)
	{
		yield return new WaitForSeconds(0.5f);
		if(!obj.transform.GetChild(0).gameObject.activeSelf)
		{
			StopAtSignal = false;
			// Ends every coroutine on this component, not just the polling chain.
			StopAllCoroutines();
		}
		else
		{

			StartCoroutine(CheckSignalPosition(obj));
		}
	}
	
	public void CheckSig(GameObject obj)
	{
		if(obj.transform.GetChild(0).gameObject.activeSelf)
		{
			StopAtSignal = true;
			StartCoroutine(CheckSignalPosition(obj));
			
		}
		else
		{

		}
	}
}
