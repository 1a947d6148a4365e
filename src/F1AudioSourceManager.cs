/*
 * Multiplies the attached AudioSource's volume once, at Start, by GameMaster's effects volume.
 */
using UnityEngine;

public class F1AudioSourceManager : MonoBehaviour {

	AudioSource audioSource;

	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
		audioSource.volume = audioSource.volume * GameMaster.Instance.effectsVolume;
	}
	
}
