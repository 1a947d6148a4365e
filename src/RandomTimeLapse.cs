/*
 * Switches this object's Collider on and off with random durations between the min and max fields.
 * The wait flag stops Update from scheduling a second Invoke while one is pending, and each
 * callback clears it.
 */
using UnityEngine;

public class RandomTimeLapse : MonoBehaviour {
	public float minTimeEnabled;
	public float maxTimeEnabled;
	public float minTimeDisabled;
	public float maxTimeDisabled;
	float enabledTime;
	float disabledTime;
	bool wait;
	
	void Update () {
		if(!wait){
			if(GetComponent<Collider>().enabled)
			{
				enabledTime = Random.Range(minTimeEnabled, maxTimeEnabled);
				wait = true;
				Invoke("DisableThis", enabledTime);
			}else{
				disabledTime = Random.Range(minTimeDisabled, maxTimeDisabled);
				wait = true;
				Invoke("EnableThis", disabledTime);
			}
		}
	}
	
	void EnableThis()
	{
		GetComponent<Collider>().enabled = true;
		wait = false;
	}
	
	void DisableThis()
	{
		GetComponent<Collider>().enabled = false;
		wait = false;
	}
}
