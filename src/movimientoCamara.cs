using UnityEngine;

public class movimientoCamara : MonoBehaviour {


	// Use this for initialization
	private Transform playerTransform;
	void Start () {
		playerTransform = GameObject.Find("Player").transform;

   	}
	
	// Update is called once per frame
	void Update () {
		// Copies only x and y, so the camera keeps its own depth.
		transform.position = new Vector3(playerTransform.position.x , playerTransform.position.y, transform.position.z);

	}
}
