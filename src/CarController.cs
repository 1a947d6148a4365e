using UnityEngine;
using RacingGameKit;
using RacingGameKit.RGKCar;

/// <summary>
/// A racer's car. PlayerNum is the racer number, 1-based (the players first, then the AI cars), and
/// InitialPos its grid slot. A player's car (tagged "Player") is driven from its player's
/// controller; the kit drives the others. RecoverCar puts the car back on the track.
/// </summary>
public class CarController : MonoBehaviour {

	public int PlayerNum;
	public int InitialPos;
	public Race_Camera raceCamera;		// The camera following this car, set by CameraRig

	private RGKCar_Engine engine;
	private Rigidbody body;
	private PlayerInput input;

	void Start () {
		engine = GetComponent<RGKCar_Engine>();
		body = GetComponent<Rigidbody>();
		if (tag == "Player") {
			// A player without a controller of their own (a time trial started from the menu)
			// drives with whichever controller answers.
			if (GameManager.Instance.GetController(PlayerNum) == null) {
				GameManager.Instance.AssignController(PlayerNum, new PlayerInput(true, 2));
			}
			input = GameManager.Instance.GetController(PlayerNum);
		}
	}

	/// <summary>
	/// ZR accelerates, ZL brakes and the right stick's button puts the car back on the track.
	/// </summary>
	void Update () {
		if (input != null) {
			engine.throttle = input.ThrottleFordward() ? 1f : 0f;
			engine.brake = input.ThrottleBackward() ? 1f : 0f;
			if (input.Respawn()) {
				RecoverCar();
			}
		}
	}

	/// <summary>
	/// Back on the track at the nearest way point, upright and at rest.
	/// </summary>
	public void RecoverCar () {
		F1WayPoint nearest = null;
		foreach (F1WayPoint point in FindObjectsOfType<F1WayPoint>()) {
			if (nearest == null || Vector3.Distance(point.transform.position, transform.position) < Vector3.Distance(nearest.transform.position, transform.position)) {
				nearest = point;
			}
		}
		transform.position = nearest.GetNewPosition();
		transform.rotation = nearest.GetNewRotation();
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
	}
}
