/*
 * Moves this object's local y up to maxValue, holds it there for hideTempInit seconds, then moves
 * it back down to minValue, with Update stepping through states 1, 2 and 3 and ending at 0, which
 * is idle. Start disables the component, so it does nothing until it is enabled again and
 * ShowMessage sets state 1.
 */
using UnityEngine;

public class ControllerDisabled : MonoBehaviour {

	public float hideTempInit;

	public float maxValue;
	public float minValue;
		
	public float speed;
	private Vector3 messagePosition;
	public int state;
		
	private float hideTemp;

	void Start () {  
		this.enabled = false;
	}

	void Update () {

		switch(state)
		{
			case 1:
				messagePosition = transform.localPosition;
				if (messagePosition.y < maxValue){
					messagePosition.y += (speed)* Time.deltaTime;
					transform.localPosition = messagePosition;
				}else{
					// The timer is reloaded here so that every hold lasts the full hideTempInit.
					hideTemp = hideTempInit;
					state = 2;
				}
				break;
			case 2:
				hideTemp -= Time.deltaTime;
				if (hideTemp <= 0){
					state = 3;
				}
				break;
			case 3:
				messagePosition = transform.localPosition;
				if (messagePosition.y > minValue){
					messagePosition.y -= (speed)* Time.deltaTime;
					transform.localPosition = messagePosition;
				}else{
					state = 0;
				}
				break;
		}
		
	}
	
	public void ShowMessage()
	{
		state = 1;
	}
}
