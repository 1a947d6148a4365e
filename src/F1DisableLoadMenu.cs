/*
 * Drives a load-game button that is usable only when saved championship progress exists, and
 * labels it with the saved Grand Prix and season. Progress counts as present when the circuit
 * index is above 0 or the season is above 1. Two-player mode reads raceCircuit1 and
 * championshipSession1, and single-player mode reads raceCircuit and championshipSession. Start
 * and OnEnable run the same check, so the button is refreshed each time its object is re-enabled.
 * The UIButton state and the BoxCollider are always switched together.
 */
using UnityEngine;

public class F1DisableLoadMenu : MonoBehaviour
{
	public UILabel label;
	/// <summary>
	/// Result of the progress check; OnEnable reads it again at the end to set the button state.
	/// </summary>
	private bool HasToLoad = false;
	
	private GameManager gameManager;
	private GameMaster gameMaster;

	void Start()
	{
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;

		HasToLoad = false;
		if(gameMaster.TwoPlayers)
		{
			// Example: circuit 0 in season 1 counts as no progress and shows "No data found".
			// Circuit 3 in season 1 enables the button and shows "GP: France   Season: 1".
			if(gameMaster.raceCircuit1 > 0 || gameMaster.championshipSession1 > 1)
			{
				HasToLoad = true;
			}

			if(!HasToLoad)
			{
				GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
				GetComponent<BoxCollider>().enabled = false;
				label.text = "No data found";
			}
			else
			{
				GetComponent<UIButton>().state = UIButtonColor.State.Normal;
				GetComponent<BoxCollider>().enabled = true;
				// Indices 0 to 9 map to ten Grand Prix names. Any other index leaves the label
				// text unchanged, and the season is then appended to it.
				switch(gameMaster.raceCircuit1)
				{
				case 0:
					label.text = "GP: USA";
					break;
					
				case 1:
					label.text = "GP: Canada";
					break;
					
				case 2:
					label.text = "GP: Italy";
					break;
					
				case 3:
					label.text = "GP: France";
					break;
					
				case 4:
					label.text = "GP: UK";
					break;
					
				case 5:
					label.text = "GP: Germany";
					break;
					
				case 6:
					label.text = "GP: Spain";
					break;
					
				case 7:
					label.text = "GP: Brasil";
					break;
					
				case 8:
					label.text = "GP: China";
					break;
					
				case 9:
					label.text = "GP: Japan";
					break;
				}
				label.text += "   Season: " + gameMaster.championshipSession1;
			}
		}
		else
		{
			if(gameMaster.raceCircuit > 0 || gameMaster.championshipSession > 1)
			{
				HasToLoad = true;
			}

			if(!HasToLoad)
			{
				GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
				GetComponent<BoxCollider>().enabled = false;
				label.text = "No data found";
			}
			else
			{
				GetComponent<UIButton>().state = UIButtonColor.State.Normal;
				GetComponent<BoxCollider>().enabled = true;
				switch(gameMaster.raceCircuit)
				{
				case 0:
					label.text = "GP: USA";
					break;
					
				case 1:
					label.text = "GP: Canada";
					break;
					
				case 2:
					label.text = "GP: Italy";
					break;
					
				case 3:
					label.text = "GP: France";
					break;
					
				case 4:
					label.text = "GP: UK";
					break;
					
				case 5:
					label.text = "GP: Germany";
					break;
					
				case 6:
					label.text = "GP: Spain";
					break;
					
				case 7:
					label.text = "GP: Brasil";
					break;
					
				case 8:
					label.text = "GP: China";
					break;
					
				case 9:
					label.text = "GP: Japan";
					break;
				}
				label.text += "   Season: " + gameMaster.championshipSession;
			}
		}
	}
	
	void OnEnable()
	{
		// OnEnable runs before Start on an object's first activation, so the singletons are
		// fetched here if Start has not set them yet.
		if(gameManager == null)
		{
			gameManager = GameManager.Instance;
		}
		
		if(gameMaster == null)
		{
			gameMaster = GameMaster.Instance;
		}
		
		HasToLoad = false;
		if(gameMaster.TwoPlayers)
		{
			if(gameMaster.raceCircuit1 > 0 || gameMaster.championshipSession1 > 1)
			{
				HasToLoad = true;
			}
			
			if(!HasToLoad)
			{
				GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
				GetComponent<BoxCollider>().enabled = false;
				label.text = "No data found";
			}
			else
			{
				GetComponent<UIButton>().state = UIButtonColor.State.Normal;
				GetComponent<BoxCollider>().enabled = true;
				switch(gameMaster.raceCircuit1)
				{
				case 0:
					label.text = "GP: USA";
					break;
					
				case 1:
					label.text = "GP: Canada";
					break;
					
				case 2:
					label.text = "GP: Italy";
					break;
					
				case 3:
					label.text = "GP: France";
					break;
					
				case 4:
					label.text = "GP: UK";
					break;
					
				case 5:
					label.text = "GP: Germany";
					break;
					
				case 6:
					label.text = "GP: Spain";
					break;
					
				case 7:
					label.text = "GP: Brasil";
					break;
					
				case 8:
					label.text = "GP: China";
					break;
					
				case 9:
					label.text = "GP: Japan";
					break;
				}
				label.text += "   Season: " + gameMaster.championshipSession1;
			}
		}
		else
		{
			if(gameMaster.raceCircuit > 0 || gameMaster.championshipSession > 1)
			{
				HasToLoad = true;
			}
			
			if(!HasToLoad)
			{
				GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
				GetComponent<BoxCollider>().enabled = false;
				label.text = "No data found";
			}
			else
			{
				GetComponent<UIButton>().state = UIButtonColor.State.Normal;
				GetComponent<BoxCollider>().enabled = true;
				switch(gameMaster.raceCircuit)
				{
				case 0:
					label.text = "GP: USA";
					break;
					
				case 1:
					label.text = "GP: Canada";
					break;
					
				case 2:
					label.text = "GP: Italy";
					break;
					
				case 3:
					label.text = "GP: France";
					break;
					
				case 4:
					label.text = "GP: UK";
					break;
					
				case 5:
					label.text = "GP: Germany";
					break;
					
				case 6:
					label.text = "GP: Spain";
					break;
					
				case 7:
					label.text = "GP: Brasil";
					break;
					
				case 8:
					label.text = "GP: China";
					break;
					
				case 9:
					label.text = "GP: Japan";
					break;
				}
				label.text += "   Season: " + gameMaster.championshipSession;
			}
		}
		
		// Applies the button state once more from HasToLoad; it matches what the branch above
		// already set.
		if(!HasToLoad)
		{
			GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			GetComponent<UIButton>().state = UIButtonColor.State.Normal;
			GetComponent<BoxCollider>().enabled = true;
		}
	}
}
