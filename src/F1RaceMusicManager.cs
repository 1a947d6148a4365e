/// <summary>
/// F1 race music manager.
/// Sets the backgound music and effects volume.
/// </summary>
using UnityEngine;

public class F1RaceMusicManager : MonoBehaviour
{
	private RacingGameKit.Race_Audio raceAudio;
	
	void Start ()
	{
		// Requires a Race_Audio on the same object; the volumes are applied once at Start, so
		// later changes in GameMaster are not picked up here.
		raceAudio = GetComponent<RacingGameKit.Race_Audio>();
		raceAudio.BackgroundMusicVolume = GameMaster.Instance.musicVolume;
		raceAudio.EffectsSoundVolume = GameMaster.Instance.effectsVolume;
	}
}
