/// <summary>
/// Minimap layer.
/// Keeps the object on the map layer.
/// </summary>
using UnityEngine;

public class MinimapLayer : MonoBehaviour 
{
	void Update () 
	{
		// Reapplied every frame so that any other change of layer is undone.
		gameObject.layer = LayerMask.NameToLayer("Map");
	}
}
