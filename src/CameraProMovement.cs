/*
 * Follows target at a fixed x offset and height, easing x and y with SmoothDamp but copying z
 * exactly each frame.
 */
using UnityEngine;

public class CameraProMovement : MonoBehaviour {

	public float speed;
	public Transform target;

	Vector3 velocity = Vector3.zero;
	private Vector3 position;
	private bool canWork;
	// Use this for initialization
	void Start () {

	

	}

	// Update is called once per frame
	void Update () {
		// Idle until a target is assigned.
		if (!canWork) {
			if (target != null) {
				canWork = true;
			}
		} else {
			transform.position = Vector3.SmoothDamp (transform.position, new Vector3 (target.position.x + 64.44787f, 64.05192f, target.position.z), ref velocity, speed);
			Vector3 pos = transform.position;
			pos.z = target.position.z;
			transform.position = pos;


		}
	}
}
