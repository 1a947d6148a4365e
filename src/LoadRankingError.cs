/*
 * Shows the error message once waitTempInit seconds have passed since the object was enabled;
 * disabling it hides the message and restarts the countdown.
 */
using UnityEngine;

public class LoadRankingError : MonoBehaviour {

	public float waitTempInit;
	private float waitTemp;
	[SerializeField]
	private GameObject errorMessage;

	void OnEnable(){
		waitTemp = waitTempInit;
		errorMessage.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if(waitTemp > 0){
			waitTemp -= Time.deltaTime;
		}else{
			errorMessage.SetActive(true);
		}
	}

	void OnDisable(){
		waitTemp = waitTempInit;
		errorMessage.SetActive(false);
	}
}
