/// <summary>
/// F1 semaforo fix.
/// Fixes a bug.
/// </summary>
using UnityEngine;

/// <summary>
/// Waits for the attached Animation to start playing, then, after delayTime, disables it and calls
/// DisableHalo on every F1DisableHalo in the children.
/// </summary>
public class F1SemaforoFix : MonoBehaviour 
{
	public float delayTime;
	private Animation animationComponent;
	private bool bDisabled;
	private bool canWork;
	
	void Start () 
	{
		animationComponent = GetComponent<Animation>();
		bDisabled = false;
		canWork = false;
	}

	/// <summary>
	/// Fix update to disable unwanted lights.
	/// </summary>
	void Update () 
	{
		if(!canWork)
		{
			// canWork becomes true on the first frame the animation plays, so the Invoke is
			// scheduled only once.
			if(animationComponent.isPlaying)
			{
				canWork = true;
				base.Invoke("DisableAnimation", delayTime);
			}
		}
		else
		{
			// If the Animation is re-enabled after DisableAnimation ran, it is disabled again and
			// the halos are turned off again.
			if(bDisabled)
				if(animationComponent.enabled)
				{
					animationComponent.enabled = false;
					F1DisableHalo[] disableArray = GetComponentsInChildren<F1DisableHalo>();
					foreach(F1DisableHalo elements in disableArray)
						elements.DisableHalo();
				}
		}
	}

	/// <summary>
	/// Disables the animation.
	/// </summary>
	private void DisableAnimation()
	{
		Debug.Log("Semaforo desactivado");
		animationComponent.enabled = false;
		bDisabled = true;
		F1DisableHalo[] disableArray = GetComponentsInChildren<F1DisableHalo>();
		foreach(F1DisableHalo elements in disableArray)
			elements.DisableHalo();
	}
}
