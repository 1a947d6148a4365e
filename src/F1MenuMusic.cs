/*
 * On each enable, sets the global listener volume to 1. If the root object's AudioSource is idle,
 * it routes that source to or from the DRC outputs according to IsOffTV, then starts it.
 */
using UnityEngine;

public class F1MenuMusic : MonoBehaviour
{
	AudioSource audioSource;

	void OnEnable()
	{
		audioSource = transform.root.GetComponent<AudioSource>();

		AudioListener.volume = 1f;

		if (!audioSource.isPlaying)
		{
			if (GameManager.Instance.IsOffTV)
			{
				UnityEngine.WiiU.AudioSourceOutput.Assign(audioSource, UnityEngine.WiiU.AudioOutput.DRCAll);
			}
			else
			{
				UnityEngine.WiiU.AudioSourceOutput.Unassign(audioSource, UnityEngine.WiiU.AudioOutput.DRCAll);
			}
			audioSource.Play();
		}
	}


}
