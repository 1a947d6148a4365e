/*
 * Builds the results screen shown after a circuit, in one-player or two-player mode. Start reads
 * the race outcome from the GameMaster singleton and turns each finishing standing into a position
 * string and a token count. It also reads and clears the cup's unlock flag and both finished
 * flags. It then shows one of two menus: the second one, with the unlocked track's name and
 * object, when the unlock flag was set, and the first one otherwise. Position labels 0 and 1
 * belong to the first menu and labels 2 and 3 to the second, and textLabel[0] and textLabel[1] are
 * split the same way.
 */
using UnityEngine;

public class F1CircuitDone : MonoBehaviour
{
	public GameObject firstMenu, secondMenu;
	public GameObject[] unlockObjects;
	public UILabel[] positionLabel;
	public UILabel[] textLabel;
	/// <summary>
	/// Text shown after the player prefix: "1st" to "3rd", the bare standing number for 4 to 10
	/// (with "th" added when the label is written), or "OUT"; position2 holds the same for player
	/// two.
	/// </summary>
	private string position = string.Empty;
	private string position2 = string.Empty;
	/// <summary>
	/// Tokens for the race: 4 for standings 1 to 3, 3 for 4 to 6, 2 for 7 and 8, and 1 for 9 and 10
	/// or when the player did not finish. A finished standing outside 1 to 10 matches no case and
	/// leaves it at 0.
	/// </summary>
	private int carPoints = 0;
	/// <summary>
	/// Copy of the cup's unlock flag taken in Start; it decides which of the two menus is shown.
	/// </summary>
	private bool unlock = false;
	private int carPoints2 = 0;
	private GameManager gameManager;
	private GameMaster gameMaster;

	void Start()
	{
		unlock = false;
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		
		// Training runs skip this read and keep unlock false, so they always get the first menu.
		if(!GameMaster.Instance.isTraining1 && !GameMaster.Instance.isTraining)
		{
			unlock = gameManager.Cup.hadUnlock;
			
			if(unlock)
			{
				// The flag is cleared right after it is read, so a later read sees false until
				// something sets it again.
				gameManager.Cup.hadUnlock = false;
				Debug.Log("CupManager: unlocked new track");
			}
		}
		
		// Two-player mode reads previousStanding1 and previousStanding2, and single-player mode
		// reads previousStanding. For example, previousStanding1 = 5 gives position "5" and 3
		// tokens, and the label later shows it as "5th".
		if(gameMaster.TwoPlayers)
		{
			if(gameMaster.finishedRace)
			{
				switch (gameMaster.previousStanding1) 
				{
				case 1:
					position = "1st";
					carPoints = 4;
					break;
					
				case 2:
					position = "2nd";
					carPoints = 4;
					break;
					
				case 3:
					position = "3rd";
					carPoints = 4;
					break;
					
				case 4: case 5: case 6:
					positionLabel[2].gradientBottom = new Color32(19, 38, 89, 255);
					position = gameMaster.previousStanding1.ToString();
					carPoints = 3;
					break;
					
				case 7: case 8:
					positionLabel[2].gradientBottom = new Color32(19, 38, 89, 255);
					position = gameMaster.previousStanding1.ToString();
					carPoints = 2;
					break;
					
				case 9: case 10:
					positionLabel[2].gradientBottom = new Color32(19, 38, 89, 255);
					position = gameMaster.previousStanding1.ToString();
					carPoints = 1;
					break;
				}
			}
			
			if(gameMaster.finishedRace2)
			{
				switch (gameMaster.previousStanding2) 
				{
				case 1:
					position2 = "1st";
					carPoints2 = 4;
					break;
					
				case 2:
					position2 = "2nd";
					carPoints2 = 4;
					break;
					
				case 3:
					position2 = "3rd";
					carPoints2 = 4;
					break;
					
				case 4: case 5: case 6:
					position2 = gameMaster.previousStanding2.ToString();
					carPoints2 = 3;
					break;
					
				case 7: case 8:
					position2 = gameMaster.previousStanding2.ToString();
					carPoints2 = 2;
					break;

				case 9: case 10:
					position2 = gameMaster.previousStanding2.ToString();
					carPoints2 = 1;
					break;
				}
			}
		}
		else
		{
			if(gameMaster.finishedRace)
			{
				switch (gameMaster.previousStanding) 
				{
				case 1:
					position = "1st";
					carPoints = 4;
					break;
					
				case 2:
					position = "2nd";
					carPoints = 4;
					break;
					
				case 3:
					position = "3rd";
					carPoints = 4;
					break;

				case 4: case 5: case 6:
					position = gameMaster.previousStanding.ToString();
					carPoints = 3;
					break;
					
				case 7: case 8:
					position = gameMaster.previousStanding.ToString();
					carPoints = 2;
					break;
					
				case 9: case 10:
					position = gameMaster.previousStanding.ToString();
					carPoints = 1;
					break;
				}
			}
		}
		
		// A player who did not finish is marked OUT with 1 token, replacing whatever the switches
		// above set. In single-player mode player two's values are also computed here, but its
		// labels are blanked further down.
		if(!gameMaster.finishedRace)
		{
			positionLabel[0].gradientBottom = new Color32(19, 38, 89, 255);
			positionLabel[2].gradientBottom = new Color32(19, 38, 89, 255);
			position = "OUT";
			carPoints = 1;
		}
		
		if(!gameMaster.finishedRace2)
		{
			positionLabel[1].gradientBottom = new Color32(19, 38, 89, 255);
			positionLabel[3].gradientBottom = new Color32(19, 38, 89, 255);
			position2 = "OUT";
			carPoints2 = 1;
		}
		
		// Both finished flags are reset only after the checks above have read them. Resetting them
		// earlier would mark every player OUT.
		gameMaster.finishedRace = false;
		gameMaster.finishedRace2 = false;
		
		// Sets every label's bottom gradient to dark blue, replacing any color set above. After
		// this, only the gold, gray and bronze tints applied below for standings 1 to 3 differ
		// from it.
		for(int i = 0; i < positionLabel.Length; i++)
		{
			positionLabel[i].gradientBottom = new Color32(19, 38, 89, 255);
		}
		
		if(gameMaster.TwoPlayers)
		{
			if(unlock)
			{
				secondMenu.SetActive(true);
				firstMenu.SetActive(false);

				// Standings below 4 get a medal tint and no suffix, because position already holds
				// "1st", "2nd" or "3rd". Larger finished standings get "th" appended, so 7 becomes
				// "Player 1 position: 7th".
				if(gameMaster.previousStanding1 < 4)
				{
					if(gameMaster.previousStanding1 == 1)
                        positionLabel[2].gradientBottom = new Color32(246, 209, 4, 255);
                    else if(gameMaster.previousStanding1 == 2)
                        positionLabel[2].gradientBottom = Color.gray;
                    else if(gameMaster.previousStanding1 == 3)
                        positionLabel[2].gradientBottom = new Color32(199, 119, 34, 255);

                    positionLabel[2].text = "Player 1 position: " +	position;
				}
				else if(position == "OUT")
				{
					positionLabel[2].text = "Player 1 position: OUT";
				}
				else
				{
					positionLabel[2].text = "Player 1 position: " +	position + "th";
				}

				if(gameMaster.previousStanding2 < 4)
				{
					if(gameMaster.previousStanding2 == 1)
                        positionLabel[3].gradientBottom = new Color32(246, 209, 4, 255);
                    else if(gameMaster.previousStanding2 == 2)
                        positionLabel[3].gradientBottom = Color.gray;
                    else if(gameMaster.previousStanding2 == 3)
                        positionLabel[3].gradientBottom = new Color32(199, 119, 34, 255);

                    positionLabel[3].text = "Player 2 position: " +	position2;
				}
				else if(position2 == "OUT")
				{
					positionLabel[3].text = "Player 2 position: OUT";
				}
				else
				{
					positionLabel[3].text = "Player 2 position: " +	position2 + "th";
				}
				
				// The token line is shown unless both players' standings are -1. In that case only
				// the unlocked track is announced.
				if(gameMaster.previousStanding1 != -1 || gameMaster.previousStanding2 != -1)
				{
					if(position == "OUT")
						carPoints = 1;
					
					if(position2 == "OUT")
						carPoints2 = 1;
					
					// The track name here and the object activated in the loop below both come
					// from index lastUnlockedCircuit.
					textLabel[1].text = "You unlocked " + gameManager.Cup.trackNames[gameMaster.lastUnlockedCircuit] +" track.\nPlayer 1 won " + carPoints + " tokens and Player 2 won " + carPoints2 + " tokens";
				}
				else
				{
					if(position == "OUT")
						carPoints = 1;
					
					if(position2 == "OUT")
						carPoints2 = 1;
					
					textLabel[1].text = "You unlocked " + gameManager.Cup.trackNames[gameMaster.lastUnlockedCircuit] +" track \n but didn't win any token";
				}
				
				// Activates only the object at lastUnlockedCircuit and hides the rest. An index
				// outside the array hides them all.
				for(int i = 0; i < unlockObjects.Length; i++)
				{
					if(i == gameMaster.lastUnlockedCircuit)
					{
						unlockObjects[i].SetActive(true);
					}
					else
					{
						unlockObjects[i].SetActive(false);
					}
				}
			}
			else
			{
				firstMenu.SetActive(true);
				secondMenu.SetActive(false);

				if(gameMaster.previousStanding1 < 4)
				{
					if(gameMaster.previousStanding1 == 1)
                        positionLabel[0].gradientBottom = new Color32(246, 209, 4, 255);
                    else if(gameMaster.previousStanding1 == 2)
                        positionLabel[0].gradientBottom = Color.gray;
                    else if(gameMaster.previousStanding1 == 3)
                        positionLabel[0].gradientBottom = new Color32(199, 119, 34, 255);

                    positionLabel[0].text = "Player 1 position: " +	position;
				}
				else if(position == "OUT")
				{
					positionLabel[0].text = "Player 1 position: OUT";
				}
				else
				{
					positionLabel[0].text = "Player 1 position: " + position + "th";
				}
				
				if(gameMaster.previousStanding2 < 4)
				{
					if(gameMaster.previousStanding2 == 1)
                        positionLabel[1].gradientBottom = new Color32(246, 209, 4, 255);
                    else if(gameMaster.previousStanding2 == 2)
                        positionLabel[1].gradientBottom = Color.gray;
                    else if(gameMaster.previousStanding2 == 3)
                        positionLabel[1].gradientBottom = new Color32(199, 119, 34, 255);

                    positionLabel[1].text = "Player 2 position: " +	position2;
				}
				else if(position2 == "OUT")
				{
					positionLabel[1].text = "Player 2 position: OUT";
				}
				else
				{
					positionLabel[1].text = "Player 2 position: " + position2 + "th";
				}

				if(gameMaster.previousStanding1 != -1 || gameMaster.previousStanding2 != -1)
				{
					if(position == "OUT")
						carPoints = 1;
					
					if(position2 == "OUT")
						carPoints2 = 1;
					
					textLabel[0].text = "Player 1 won " + carPoints + " tokens and Player 2 won " + carPoints2 + " tokens";
				}
				else
				{
					textLabel[0].text = "You didn't win any token";
				}
			}
		}
		else
		{
			// Player two's labels in both menus are blanked, since single-player mode writes only
			// labels 0 and 2.
			positionLabel[1].text = string.Empty;
			positionLabel[3].text = string.Empty;
			
			if(unlock)
			{
				secondMenu.SetActive(true);
				firstMenu.SetActive(false);

				// Uses the same placing rule as two-player mode, with a "Your position" prefix and
				// a line break. For example, standing 9 gives "Your position \n9th" and 1 token.
				if(gameMaster.previousStanding < 4)
				{
					if(gameMaster.previousStanding == 1)
                        positionLabel[2].gradientBottom = new Color32(246, 209, 4, 255);
                    else if(gameMaster.previousStanding == 2)
                        positionLabel[2].gradientBottom = Color.gray;
                    else if(gameMaster.previousStanding == 3)
                        positionLabel[2].gradientBottom = new Color32(199, 119, 34, 255);

                    positionLabel[2].text = "Your position \n" + position;
				}
				else if(position == "OUT")
				{
					positionLabel[2].text = "Your position \n" + position;
				}
				else
				{
					positionLabel[2].text = "Your position \n" + position + "th";
				}
				
				// A standing of -1 hides the token count. Any other value reports carPoints, which
				// is 0 for a finished standing outside 1 to 10.
				if(gameMaster.previousStanding != -1)
				{
					textLabel[1].text = "You unlocked " + gameManager.Cup.trackNames[gameMaster.lastUnlockedCircuit] +" track \nand won " + carPoints + " tokens";
				}
				else
				{
					textLabel[1].text = "You unlocked " + gameManager.Cup.trackNames[gameMaster.lastUnlockedCircuit] +" track \n but didn't win any token";
				}
				
				for(int i = 0; i < unlockObjects.Length; i++)
				{
					if(i == gameMaster.lastUnlockedCircuit)
					{
						unlockObjects[i].SetActive(true);
					}
					else
					{
						unlockObjects[i].SetActive(false);
					}
				}
			}
			else
			{
				firstMenu.SetActive(true);
				secondMenu.SetActive(false);

				if(gameMaster.previousStanding < 4)
				{
					if(gameMaster.previousStanding == 1)
                        positionLabel[0].gradientBottom = new Color32(246, 209, 4, 255);
                    else if(gameMaster.previousStanding == 2)
                        positionLabel[0].gradientBottom = Color.gray;
                    else if(gameMaster.previousStanding == 3)
                        positionLabel[0].gradientBottom = new Color32(199, 119, 34, 255);

                    positionLabel[0].text = "Your position \n" + position;
				}
				else if(position == "OUT")
				{
					positionLabel[0].text = "Your position \n" + position;
				}
				else
				{
					positionLabel[0].text = "Your position \n" + position + "th";
				}
				
				// Same rule for the first menu: -1 prints the no-token message, and any other
				// standing prints carPoints.
				if(gameMaster.previousStanding != -1)
				{
					textLabel[0].text = "You won " + carPoints + " tokens";
				}
				else
				{
					textLabel[0].text = "You didn't win any token";
				}
			}
		}
	}
}
