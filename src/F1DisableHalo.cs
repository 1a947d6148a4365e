using UnityEngine;

/// <summary>
/// F1 disable halo.
/// </summary>
public class F1DisableHalo : MonoBehaviour {

	public void DisableHalo(){
		// The halo is found by the component name as a Behaviour, with no typed class used.
		Behaviour halo = (Behaviour)GetComponent("Halo");
		halo.enabled = false;
	}
}
