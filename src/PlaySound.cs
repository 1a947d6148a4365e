/*
 * Plays a random clip from sound at half the NGUI sound volume, and does so on Start when
 * playOnAwake is set.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour {
	public AudioClip[] sound;
	public bool playOnAwake = false;

	// Use this for initialization
	void Start () {
		if(playOnAwake){
			Play();
		}
	}

	public void Play(){
		NGUITools.PlaySound(sound[Random.Range(0, sound.Length)], NGUITools.soundVolume / 2f);
	}
}
