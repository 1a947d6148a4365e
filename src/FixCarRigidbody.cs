/// <summary>
/// Fix Rigidbody on intro animation.
/// Fix rigidbody helper to solve a bug with the car during the intro animation.
/// </summary>
using UnityEngine;

/// <summary>
/// During the pre-race intro, once the car moves upward faster than minVelocity, it is made
/// kinematic so the animation can drive it; the race start makes it dynamic again.
/// </summary>
public class FixCarRigidbody : MonoBehaviour 
{
	public float minVelocity;
	public float delayWork;
	private bool done;
	private bool canWork;
	private Rigidbody carRigidbody;
	
	// RaceGameKit components
	private RacingGameKit.Race_Manager raceManager;
	
	void Start () 
	{
		// Requires an object named "_RaceManager" in the scene, otherwise Start throws.
		raceManager = GameObject.Find("_RaceManager").GetComponent<RacingGameKit.Race_Manager>();
		carRigidbody = GetComponent<Rigidbody>();
		done = false;
		canWork = false;
		// The check is delayed so that movement in the first delayWork seconds is ignored.
		base.Invoke("StartWork", delayWork);
	}

	void Update () 
	{
		// First we check if the race is not finished, to prevent errors
		if(!raceManager.IsRaceFinished)
		{
			// Then we check if the race is started
			if(raceManager.IsRaceStarted)
			{
				// And if the car is kinematic, we disable it
				if(carRigidbody.isKinematic)
				   carRigidbody.isKinematic = false;
			}
			else
			{
				// If the race hasn't started yet
				// we check if the class can fix the bug
				if(canWork)
				{
					// And we check if the velocoty of the rigidbody is high enough, and the car hasn't been fixed yet
					if(carRigidbody.velocity.y > minVelocity && !done)
					{
						// We make the car kinematic, so we can move it with the animator without bugs
						carRigidbody.isKinematic = true;
						// done keeps it to a single switch per car.
						done = true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Raises script start's work event.
	/// Makes the car able to be fixed.
	/// </summary>
	private void StartWork()
	{
		canWork = true;
	}
}
