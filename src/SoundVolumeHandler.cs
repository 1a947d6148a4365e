/// <summary>
/// Sound volume handler.
/// It's attached to splashScreen music, so it can play always while is active.
/// </summary>
using UnityEngine;

public class SoundVolumeHandler : MonoBehaviour 
{
	public SoundType type;

	/// <summary>
	/// Type of sound.
	/// </summary>
	public enum SoundType
	{
		SOUND = 0,
		MUSIC
	}
	
	void Start()
	{
		// Multiplies the clip's configured volume. A source at 0.8 with effects volume 0.5 plays
		// at 0.4. It is applied only once at Start.
		GetComponent<AudioSource>().volume *= ( type == SoundType.SOUND ? GameMaster.Instance.effectsVolume 
		                                       				    : GameMaster.Instance.musicVolume );
	}
}
