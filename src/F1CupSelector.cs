/*
 * On Start, selects the F1 car for player 1, and for player 2 in two-player mode, then sets the
 * difficulty to None.
 */
using UnityEngine;

public class F1CupSelector : MonoBehaviour
{
	private GameManager gameManager;
	
	void Start()
	{
		gameManager = GameManager.Instance;
		if (GameMaster.Instance.TwoPlayers)
		{
			gameManager.SelectCar(1, CarType.F1);
			gameManager.SelectCar(2, CarType.F1);
		} else
		{
			gameManager.SelectCar(1, CarType.F1);
		}
		gameManager.DifficultyLevel = Difficulty.None;
	}
}
