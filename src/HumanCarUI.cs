/// <summary>
/// Human car UI.
/// Handles the dynamic camera movements of the human player.
/// And only that.
/// </summary>
using UnityEngine;

/// <summary>
/// The camera target is moved forward by speed divided by distance. At 150 km/h with distance 10,
/// it sits 15 units ahead.
/// </summary>
public class HumanCarUI : MonoBehaviour 
{
	public bool moveCameraWithSpeed;			// Flag to move the acmera with the speed or statically
	public Transform targetTransform;			// Target transform to move the car with the speed
	
	/// <summary>
	/// distance 0 gives a division by zero, which results in infinity.
	/// </summary>
	[Range(0, 30)]
	public float distance;						// An user tunable distance to adjust the camera 
	private RacingGameKit.RGKCar.RGKCar_Engine carEngine;	// The engine class from RacingGameKit
	
	void Awake()
	{
		// If the cameraMaster exists, we make it follow the target transform
		if(GameObject.Find("Camera_Master"))
			GameObject.Find("Camera_Master").GetComponent<CameraProMovement>().target = targetTransform;
	}
	
	void Start ()
	{
		// Get the car engine component
		carEngine = GetComponent<RacingGameKit.RGKCar.RGKCar_Engine>();
	}
	
	void Update ()
	{
		// If it's necessary, we move the camera with the speed
		// So the speed is transform to KM/H and it's sent to a virtual vector to move
		// the local position of the camera
		if(moveCameraWithSpeed)
			 targetTransform.localPosition = Vector3.Lerp(targetTransform.localPosition, 
			                               				  new Vector3(0, 0, carEngine.SpeedAsKM / distance), 
			                               				  Time.deltaTime);
	}
}
