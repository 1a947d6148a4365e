/*
 * Shows the standings screen. Start builds one row per player slot from GameManager's points and
 * point changes, colours each row by slot, sorts rows by points in descending order and hides rows
 * whose points are -1. The change values are then reset in GameManager, so each is shown only
 * once. Confirm or cancel moves to the next menu and deactivates this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class WinsLeaderBoard : MonoBehaviour {

	private static int globalPlayers;
	public UILabel[] names;
	public UILabel[] wins;
	public UILabel[] variation;

	private GameManager gameManager;
	private GameMaster gameMaster;
	private MenuBehaviour menuBehaviour;
	private MenuManager menuManager;

	private Color32 customWhite = new Color32(160, 160, 160, 255);
	private Color32 customFosforo = new Color32(174, 255, 0, 255);
	private Color32 customPurpura = new Color32(152, 46, 109, 255);
	private Color[] playerColors = new Color[] {Color.black, Color.blue, Color.red, Color.green};

    // Use this for initialization
	void Start (){
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		// Row count: 8 slots for OR and 4 for F1. The label arrays and GameManager's PlayerPoints
		// and PointsVariation need at least this many entries.
		switch (gameMaster.gameType)
		{
			case GameType.OR:
				globalPlayers = 8;
				break;
			case GameType.F1:
				globalPlayers = 4;
				break;
		}
		menuManager = GameObject.FindObjectOfType<MenuManager>();
		menuBehaviour = GetComponent<MenuBehaviour>();
		List<string> playersNames = new List<string>();
		List<int> playersPoints = new List<int>(gameManager.PlayerPoints);
		List<int> playersVariation = new List<int>(gameManager.PointsVariation);
		List<Color> colors = new List<Color>();
		for(int player = 0; player < globalPlayers; player++){
			// Slot 0 is named for the gamepad; other slots are numbered from 1, so slot 1 shows
			// Player 2.
			if(player == 0)
				playersNames.Add("Player GamePad");
			else
				playersNames.Add("Player " + (player + 1));

			switch (gameMaster.gameType)
			{
				case GameType.OR:
					switch(player){
						case 0:
							//Negro
							colors.Add(Color.black);
							break;
						case 1:
							//Azul
							colors.Add(Color.blue);
							break;
						case 2:
							//Rojo
							colors.Add(Color.red);
							break;
						case 3:
							//Verde
							colors.Add(Color.green);
							break;
						case 4:
							//Amarillo
							colors.Add(Color.yellow);
							break;
						case 5:
							//Magenta
							colors.Add(Color.magenta);
							break;
						case 6:
							//Blanco
							colors.Add(customWhite);
							break;
						case 7:
							//Cyan
							colors.Add(Color.cyan);
							break;
					}
					break;
				case GameType.F1:
					// In F1 multiplayer, colours come from playerColors, which holds four entries,
					// matching the four F1 slots.
					if (gameManager.GameplayMode == GameMode.Multiplayer)
					{
						colors.Add(playerColors[player]);
					}
					else
					{
						switch (player)
						{
							case 0:
								//Negro
								colors.Add(Color.black);
								break;
							case 1:
								//Azul
								colors.Add(Color.blue);
								break;
							case 2:
								//Rojo
								colors.Add(Color.red);
								break;
							case 3:
								//Verde
								colors.Add(Color.green);
								break;
							case 4:
								//Amarillo
								colors.Add(Color.yellow);
								break;
							case 5:
								//Magenta
								colors.Add(Color.magenta);
								break;
							case 6:
								//Blanco
								colors.Add(customWhite);
								break;
							case 7:
								//Cyan
								colors.Add(Color.cyan);
								break;
							case 8:
								//Fosforo
								colors.Add(customFosforo);
								break;
							case 9:
								//Purpura
								colors.Add(customPurpura);
								break;
						}
					}
					break;
			}
		}
		for(int i = 0; i < globalPlayers; i++){
            names[i].gameObject.SetActive(true);
            wins[i].gameObject.SetActive (true);
            variation[i].gameObject.SetActive (true);
			names[i].text = playersNames[i];
			wins[i].text = playersPoints[i].ToString();
            variation[i].text = "+" + playersVariation[i];
			names[i].color = colors[i];
			wins[i].color = colors[i];
			variation[i].color = colors[i];
		}
		
		// Ordenar los jugadores segun el score
		for(int i = 0; i < globalPlayers; i++){
			for(int j = i+1; j < globalPlayers; j++){
				// Whenever a later row has more points, the two rows swap, so row i ends with the
				// highest remaining score. For points 2, 5, 3 the rows become 5, 2, 3 and then 5,
				// 3, 2.
				if(int.Parse(wins[i].text) < int.Parse(wins[j].text)){
					MovePlayerToPosition(j,i);
				}
			}
		}
		for(int i = 0; i < globalPlayers; i++){
			// Rows with -1 points sort to the bottom and are hidden. This runs after sorting, so
			// hidden rows never sit between shown ones.
			if(wins[i].text == "-1"){
                names[i].gameObject.SetActive(false);
				wins[i].gameObject.SetActive (false);
                variation[i].gameObject.SetActive (false);
			}
		}
		// Cleared only after the labels are filled, since the rows above read PointsVariation.
		gameManager.ResetPointsVariation();	
	}
	
	// Update is called once per frame
	void Update (){
		if(menuManager.Confirm() || menuManager.Cancel()){
			menuManager.ChangeMenu(menuBehaviour._nextMenu[0], true);
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Despite the name, swaps the two rows both ways. It exchanges the text of all three labels
	/// and one colour, taken from the name label and applied to all three.
	/// </summary>
	private void MovePlayerToPosition(int from, int to){
		string fromName = names[from].text;
		string fromScore = wins[from].text;
		string fromVariation = variation[from].text;
		Color fromColor = names[from].color;
		names[from].text = names[to].text;
		wins[from].text = wins[to].text;
		variation[from].text = variation[to].text;
		variation[from].color = names[to].color;
		names[from].color = names[to].color;
		wins[from].color = names[to].color;
		names[to].text = fromName;
		wins[to].text = fromScore;
		variation[to].text = fromVariation;
		variation[to].color = fromColor;
		names[to].color = fromColor;
		wins[to].color = fromColor;
	}
}
