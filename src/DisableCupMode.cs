/*
 * Leaves cup mode every time this object is disabled, and logs it on screen.
 */
using UnityEngine;

public class DisableCupMode : MonoBehaviour {

	void OnDisable(){
		OnScreenLog.Add("ChampionshipWinMenu: disabled cup mode correctly");
		GameManager.Instance.DesactivateCupMode();
	}
}
