/*
 * Holds Inspector-assigned audio clips for race events, most as arrays of variants; it has no
 * methods, so the clips are reached only through its public fields.
 */
using UnityEngine;

public class SoundBank : MonoBehaviour {
	public AudioClip[] countDown;
	public AudioClip[] go;
	public AudioClip bip;
	public AudioClip finalBip;
	public AudioClip[] hurryUp;
	public AudioClip[] publicStart;
	public AudioClip publicAmbient;
	public AudioClip[] startEngine;
	public AudioClip[] publicImpact;
	public AudioClip[] carImpact;
	public AudioClip[] carFall;
	public AudioClip[] finalLap;
	public AudioClip[] endRace;
	public AudioClip[] winner;
	public AudioClip[] welcome;
	public AudioClip[] timeOut;
	public AudioClip[] firstPlayerImpact;
}
