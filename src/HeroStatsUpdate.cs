using UnityEngine;

// Actualizar estadisticas de usuario 

public class HeroStatsUpdate : MonoBehaviour { 

	public bool win;
	public UILabel playerText;
	GameManager gameManager;
	GameMaster gameMaster;
	// Use this for initialization
	void OnEnable () { 	
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		if ( GameMaster.Instance.TwoPlayers && win ) {
			// Player 1 is named when finalPosition is a better (lower) place than finalPosition2;
			// equal values name Player 2.
			if ( GameMaster.Instance.finalPosition < GameMaster.Instance.finalPosition2 )
				playerText.text = "Player 1 win the Championship!";
			else
				playerText.text = "Player 2 win the Championship!";
		}
	}
}
