/*
 * Writes each player's final placing on the loss screen as an ordinal with a colored bottom
 * gradient: gold, gray and bronze for first to third, and dark blue otherwise. In two-player mode
 * both labels are shown with "Player 1:" and "Player 2:" prefixes. In single-player mode only
 * position1 is written, and position2 is neither shown nor changed.
 */
using UnityEngine;

/// <summary>
/// Loss screen placings. finalPosition and finalPosition2 are 1-based standings rows.
/// </summary>
public class F1LoseMenuLabel : MonoBehaviour
{
	public UILabel position1;
	public UILabel position2;
	
	private GameMaster gameMaster;

	// Use this for initialization
	void Start()
	{
		gameMaster = GameMaster.Instance;

		if(gameMaster.TwoPlayers)
		{
			position2.gameObject.SetActive(true);
			
			// Example: finalPosition 1 shows "1st" in gold.
			int playerPosition = gameMaster.finalPosition;
			int playerPosition2 = gameMaster.finalPosition2;
			switch (playerPosition)
			{
			case 1:
				position1.text = "Player 1: 1st";
				position1.gradientBottom = new Color32(246, 209, 4, 255);
				break;

			case 2:
				position1.text = "Player 1: 2nd";
				position1.gradientBottom = Color.gray;
				break;

			case 3:
				position1.text = "Player 1: 3rd";
				position1.gradientBottom = new Color32(199, 119, 34, 255);
                break;

			// Every other value, including 0 or negatives, takes the "th" suffix and dark blue;
			// for example, finalPosition 12 gives "Player 1: 12th".
			default:
				position1.text = "Player 1: " + playerPosition + "th";
				position1.gradientBottom = new Color32(19, 38, 89, 255);
                break;
			}
			
			switch (playerPosition2)
			{
			case 1:
                position2.text = "Player 2: 1st";
                position2.gradientBottom = new Color32(246, 209, 4, 255);
                break;

			case 2:
                position2.text = "Player 2: 2nd";
				position2.gradientBottom = Color.gray;
                break;

			case 3:
                position2.text = "Player 2: 3rd";
                position2.gradientBottom = new Color32(199, 119, 34, 255);
                break;

			// Player two follows the same mapping; for example, finalPosition2 5 gives "Player 2:
			// 5th".
			default:
                position2.text = "Player 2: " + playerPosition2 + "th";
                position2.gradientBottom = new Color32(19, 38, 89, 255);
                break;
			}
		}
		else
		{
			// Uses the same mapping with a "Your position:" prefix; for example, finalPosition 4
			// gives "Your position: 4th" in dark blue.
			int playerPosition = gameMaster.finalPosition;
			switch (playerPosition)
			{
			case 1:
				position1.text = "Your position: 1st";
				position1.gradientBottom = new Color32(246, 209, 4, 255);
				break;

			case 2:
				position1.text = "Your position: 2nd";
				position1.gradientBottom = Color.gray;
				break;

			case 3:
				position1.text = "Your position: 3rd";
				position1.gradientBottom = new Color32(199, 119, 34, 255);
                break;

			default:
				position1.text = "Your position: " + playerPosition + "th";
				position1.gradientBottom = new Color32(19, 38, 89, 255);
                break;
			}
		}
	}
}
