using UnityEngine;

/// <summary>
/// Ends a particle effect timeAlive seconds after it starts.
/// </summary>
public class ParticleKiller : MonoBehaviour {
	public float timeAlive;
	// Runs on every enable, so an effect used again is ended again
	void OnEnable () {
		Invoke("KillMe", timeAlive);
	}
	
	void KillMe()
	{
		// OR destroys the object; F1 only turns it off so it can be used again; other game types
		// leave it running.
		switch(GameMaster.Instance.gameType){
			case GameType.OR: Destroy (gameObject); break;
			case GameType.F1: gameObject.SetActive(false); break;
		}
	}
}
