/// <summary>
/// Sparks manager.
/// Optimizer to use only the incoming count of sparks in the game.
/// Similar to the skidmarks class in racingGamekit, but lighter, because has the minumum properties,
/// and only activate the device emitter of particles in the references given.
/// </summary>
using UnityEngine;

/// <summary>
/// Children form a pool; a new spark takes the first child that is not active.
/// </summary>
public class SparksManager : MonoBehaviour 
{
	public int count;	// Total count of children which are sparks
	public int used;	// Number of used sparks (enabled in the hierarchy)

	private GameObject targetSpark;	// Target spark to setup its position and rotation, and enable it

	void Start () 
	{
		targetSpark = null;
		// count is fixed at Start; children added later are never used.
		count = transform.childCount;	// We need to know how many sparks will be "animated"
	}

	void Update () 
	{
		used = 0;

		// We count the number of childs enabled in the hierachy
		for(int i=0; i < count; i++)
		{
			if(transform.GetChild(i).gameObject.activeSelf)
				used++;
		}
	}

	/// <summary>
	/// Actives the spark.
	/// </summary>
	/// <param name="movePosition">Move position.</param>
	/// <param name="moveRotation">Move rotation.</param>
	public void ActiveSpark(Vector3 movePosition, Quaternion moveRotation)
	{
		used = 0;
		
		// We count the number of childs enabled in the hierachy
		for(int i=0; i < count; i++)
		{
			// The count is taken again here, because sparks may have deactivated themselves since
			// Update ran.
			if(transform.GetChild(i).gameObject.activeSelf)
				used++;
		}

		// If there are spare slots
		if(used < count)
		{
			// Gets the first empty spot in the object hierarchy
			for(int i=count-1; i >= 0; i--)
				if(!transform.GetChild(i).gameObject.activeSelf)
					targetSpark = transform.GetChild(i).gameObject;
			// Enable the spark object
			targetSpark.SetActive(true);
			// Apply the given transform values
			targetSpark.transform.position = movePosition;
			targetSpark.transform.rotation = moveRotation;
			// Play the spark's particle system
			targetSpark.GetComponent<ParticleSystem>().Play();
		}
	}
}
