using UnityEngine;

/// <summary>
/// F1 way point.
/// Waypoint class for the antiSpin implementation.
/// </summary>
public class F1WayPoint : MonoBehaviour 
{
	/// <summary>
	/// The way point logic enum.
	/// </summary>
	public enum WayPointLogic
	{
		/// <summary>
		/// PREVIOUS is -1 so THIS is 0 and NEXT is 1, which lets the value act as an index offset.
		/// </summary>
		PREVIOUS = -1,	// Points to the previous way point
		THIS,			// Points to the this way point
		NEXT			// Points to the next way point
	}
	
	/// <summary>
	/// The way point position enum.
	/// </summary>
	public enum WayPointPosition
	{
		LEFT,		// Its correct position is on the left, in X axis
		RIGHT,		// Its correct position is on the right, in X axis
		RANDOM		// The position is randomly picked between left or right
	}

	public WayPointLogic logic;
	public WayPointPosition position;
	public float distance;

	/// <summary>
	/// Gets the new position.
	/// Gets the new position where the speed should be centered.
	/// </summary>
	/// <returns>The new position.</returns>
	public Vector3 GetNewPosition()
	{
		// The local variable hides the position field; this.position is needed below to read the
		// enum.
		Vector3 position = transform.position;	// Initial position is the way point pivot position
		
		switch(this.position)
		{
			case WayPointPosition.LEFT:
				// TransformDirection applies the waypoint's rotation and scale, so the offset
				// follows the track's orientation. A scale of 2 doubles distance.
				position += transform.TransformDirection(Vector3.left * distance);
			break;
			
			case WayPointPosition.RIGHT:
				position += transform.TransformDirection(Vector3.right * distance);
			break;

			case WayPointPosition.RANDOM:
				// Random.Range with int bounds excludes the max, so it returns 0 or 1 with equal
				// odds.
				position += transform.TransformDirection(Random.Range(0,2) > 0 ? Vector3.right * distance : Vector3.left * distance);
			break;

			default:
				Debug.LogWarning("F1WayPoint: way point ("+gameObject.name+") is not configured correctly");
			break;
		}

		return position;
	}

	/// <summary>
	/// Gets the new rotation.
	/// Returns the rotation of the way point.
	/// </summary>
	/// <returns>The new rotation.</returns>
	public Quaternion GetNewRotation()
	{
		return transform.rotation;
	}
}
