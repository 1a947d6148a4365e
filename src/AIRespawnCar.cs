/*
 * Respawns a car left slow or in reverse too long after the race starts. Each frame, one timer
 * runs while speed is at most 10 km/h and fixing is allowed, and another runs while in reverse
 * gear. Either timer hitting zero calls RespawnCar, which restarts both and opens a cooldown
 * during which the slow timer is off. With outOfCamera set, the timers only run while no active
 * game camera sees the car.
 */
using UnityEngine;

public class AIRespawnCar : MonoBehaviour {

	private bool canFix;
	private bool respawned;
	public float outCameraRange = 1f;
	private float pointDistance;
	private Transform pointsContainer;

	private int finalPoint;

	private bool canDrive;
	private float speedTemp;
	public float speedTempInit;
	private float backTemp;
	public float backTempInit;
	private float redoTemp;
	public bool outOfCamera;
	public float redoTempInit;
	private bool canCount;
	private RacingGameKit.RGKCar.RGKCar_Engine engine;
	private RacingGameKit.Race_Manager raceManager;
	private CameraRig cameraRig;
	private CarController carController;

	// Use this for initialization
	void Start () {
		speedTemp = speedTempInit;
		redoTemp = redoTempInit;
		backTemp = backTempInit;
		canFix = true;
		respawned = false;
		canCount = true;
		carController = GetComponent<CarController>();
		engine = GetComponent<RacingGameKit.RGKCar.RGKCar_Engine> ();
		pointsContainer = GameObject.Find ("_WayPoints").transform;
		raceManager = FindObjectOfType<RacingGameKit.Race_Manager> ();
	}
	
	// Update is called once per frame
	void Update () {
	
		if (raceManager.IsRaceStarted) {
			// Found once, on the first frame after the start, then cached.
			if (!cameraRig) {
				cameraRig = FindObjectOfType<CameraRig> ();
			}

			if (outOfCamera) {
				// Reset every frame, so the car counts as unseen unless some camera finds it this
				// frame.
				canCount = true;
				for (int i = 0; i < cameraRig.gameCameras.Length; i++) {
					if (cameraRig.gameCameras [i].gameObject.activeSelf == true) {
						Vector3 viewPos = cameraRig.gameCameras [i].WorldToViewportPoint (transform.position);
						// The viewport test widens the screen by outCameraRange on each side; z >=
						// 0 drops points behind the camera. With range 1, x from -1 to 2 counts as
						// visible.
						if (viewPos.x > -outCameraRange && viewPos.x < 1 + outCameraRange && viewPos.y > -outCameraRange && viewPos.y < 1 + outCameraRange && viewPos.z >= 0) {
							canCount = false;
							break;
						}
					}
				}
			}



			if (canFix && engine.SpeedAsKM <= 10f) {
				if (canCount) {
					// Example: speedTempInit 3 means three seconds of counted slow driving before
					// a respawn; any faster frame refills the timer.
					speedTemp -= Time.deltaTime;
				}
				if (speedTemp <= 0f && !respawned) {
					RespawnCar ();
					respawned = true;
					// respawned stops a second respawn for 4 s; ResetRespawn is invoked by name,
					// so renaming it breaks this.
					Invoke ("ResetRespawn", 4f);
				}
			} else {
				speedTemp = speedTempInit;
			}

			if (engine.CurrentGear == -1) {
				if (canCount) {
					backTemp -= Time.deltaTime;
				}
				if (backTemp <= 0f && !respawned) {
					RespawnCar ();
					respawned = true;
					Invoke ("ResetRespawn", 4f);
				}

			} else {
				backTemp = backTempInit;
			}
			// Cooldown after a respawn; once redoTemp runs out, the slow-speed check is allowed
			// again.
			if (!canFix) {
				if (canCount) {
					redoTemp -= Time.deltaTime;
				}
				if (redoTemp <= 0f) {
					canFix = true;
					redoTemp = redoTempInit;
				}
			}
		}
	}

	public bool CanCount{
		get{ return canCount; }
	}

	void ResetRespawn(){
		respawned = false;
	}

	/// <summary>
	/// Public; outside a started, unfinished race it does nothing.
	/// </summary>
	public void RespawnCar(){
		if (!raceManager.IsRaceFinished && raceManager.IsRaceStarted) {
			speedTemp = speedTempInit;
			backTemp = backTempInit;
			canFix = false;
			carController.RecoverCar ();
		}


	}


}
