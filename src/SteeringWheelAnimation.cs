/// <summary>
/// Steering wheel animation.
/// Rotates the steering wheel with the car's steering value.
/// </summary>
using UnityEngine;

public class SteeringWheelAnimation : MonoBehaviour 
{
	public float maxAngle;
	public float speed;

	private Vector3 actualRotation;
	private Transform steeringTransform;
	private RacingGameKit.RGKCar.RGKCar_Engine engine;
	
	void Start () 
	{
		steeringTransform = GetComponent<Transform>();
		engine = transform.root.GetComponent<RacingGameKit.RGKCar.RGKCar_Engine>();
	}

	/// <summary>
	/// Moves left.
	/// </summary>
	public void MoveLeft()
	{
		// Left and right apply the same formula; the sign of steer sets the direction. A steer of
		// 0.5 rotates 35 degrees. maxAngle and speed are not used here.
		transform.localRotation = Quaternion.Euler(new Vector3(0,0, engine.steer * 70f));
	}
	
	/// <summary>
	/// Moves right.
	/// </summary>
	public void MoveRight()
	{
		transform.localRotation = Quaternion.Euler(new Vector3(0,0, engine.steer * 70f));
	}
	
	/// <summary>
	/// Moves to the center position.
	/// </summary>
	public void MoveMiddle()
	{
	}
}
