/*
 * Each time it is enabled, shows either the one-player or the two-player object set according to
 * GameMaster's TwoPlayers flag, and hides the other set.
 */
using UnityEngine;

public class F1PlayersMenu : MonoBehaviour {

	private GameMaster gameMaster;
	public GameObject[] _1playerObjects;
	public GameObject[] _2playersObjects;
	
	void Start()
	{
		gameMaster = GameMaster.Instance;
	}
	
	void OnEnable()
	{
		
		// OnEnable can run before Start, so the singleton is fetched here as well.
		if(gameMaster == null)
		{
			gameMaster = GameMaster.Instance;
		}
		
		for(int i = 0; i < _1playerObjects.Length; i++)
		{
			_1playerObjects[i].SetActive( !gameMaster.TwoPlayers);
		}

		for(int i = 0; i < _2playersObjects.Length; i++)
		{
			_2playersObjects[i].SetActive( gameMaster.TwoPlayers);
		}
	}

}
