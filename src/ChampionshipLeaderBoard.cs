/*
 * Builds the end-of-race championship table and decides where the game goes next. Activate fills
 * the label rows from GameManager's cup points and names, colours each row, and sorts the rows by
 * points using MovePlayerToPosition. It then advances the cup, sets the next scene and menu, and,
 * when the cup is finished, uses CheckCupVictory to choose the win or lose path.
 * GameManager.lastPlayersOrder is written per row and swapped along with the rows, so it ends up
 * recording where each entry landed. Outside the F1 main scene, championship races also add car
 * points to GameMaster and save them.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChampionshipLeaderBoard : MonoBehaviour {
	/// <summary>
	/// Row count for the current game type, set by Activate: 8 for OR, 10 for F1. Other game types
	/// keep whatever value was last set, and every loop below is bounded by it.
	/// </summary>
	private static int globalPlayers;
	public UILabel[] playerNames;
	public UILabel[] pointsVariations;
	public UILabel[] totalPoints;
	public UILabel[] numbers;
	public bool sorted;
	public bool sorted2;

	/// <summary>
	/// Extra row colours used alongside Unity's built-in colours once there are more than eight
	/// rows.
	/// </summary>
	Color32 customWhite = new Color32(160,160,160,255);
	Color32 customFosforo = new Color32(174,255,0,255);
	Color32 customPurpura = new Color32(152,46,109,255);

	/// <summary>
	/// Pairs a player number with a point total.
	/// </summary>
	[System.Serializable]
	public class ChampionPosition {
		public int points;
		public int playerNum;
		public ChampionPosition(int playerNumber,int playerPoints) {
			playerNum = playerNumber;
			points = playerPoints;
			Debug.Log("Well Done");
		}
	}
	/// <summary>
	/// Colours for F1 multiplayer rows, indexed by player number minus one.
	/// </summary>
	Color[] playerColors = new Color[]{Color.black,Color.blue,Color.red,Color.green};
	GameManager gameManager;
	GameMaster gameMaster;
	ChampionPosition[] positions;
	/// <summary>
	/// Must be called after GameManager and GameMaster exist, since every step reads their state.
	/// The label arrays must have at least globalPlayers entries, because rows up to globalPlayers
	/// - 1 are written unchecked.
	/// </summary>
	public void Activate() {
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		switch(gameMaster.gameType) {
		case GameType.OR:
			globalPlayers = 8;
			break;
		case GameType.F1:
			globalPlayers = 10;
			break;
		}
		// Hides the spare label rows past the player count, for example rows 8 and 9 when OR uses
		// a 10-row layout.
		for(int i = 0; i < playerNames.Length; i++) {
			if(i >= globalPlayers) {
				if(playerNames.Length > 0) {
					playerNames[i].gameObject.SetActive(false);
				}
				if(pointsVariations.Length > 0) {
					pointsVariations[i].gameObject.SetActive(false);
				}
				if(totalPoints.Length > 0) {
					totalPoints[i].gameObject.SetActive(false);
				}
				if(numbers.Length > 0) {
					numbers[i].gameObject.SetActive(false);
				}
			}
		}
			// F1 hides the four _UI0 to _UI3 objects if they are present in the scene.
			if(gameMaster.gameType == GameType.F1) {
				if(GameObject.Find("_UI0")) {
					GameObject.Find("_UI0").SetActive(false);
				}
				if(GameObject.Find("_UI1")) {
					GameObject.Find("_UI1").SetActive(false);
				}
				if(GameObject.Find("_UI2")) {
					GameObject.Find("_UI2").SetActive(false);
				}
				if(GameObject.Find("_UI3")) {
					GameObject.Find("_UI3").SetActive(false);
				}
			}
		// Entry 0 is the human player and entries 1 to globalPlayers - 1 come from AInames, so the
		// list lines up with the CupPoints indices.
		List<string> tempNames = new List<string>();
		if(gameMaster.TwoPlayers) {
			tempNames.Add("Player 1");
		} else {
			tempNames.Add(gameManager.playerName);
		}
		// AInames[1] is overwritten first, so in two-player games entry 1 of the table is the
		// second human.
		if(gameMaster.TwoPlayers) {
			GameManager.Instance.AInames[1] = "Player 2";
		} else {
			GameManager.Instance.AInames[1] = "Jackie Foh To";
		}
		for(int i = 0; i < (globalPlayers - 1); i++) {
			tempNames.Add(gameManager.AInames[i+1]);
		}
		// Working copies, so the reversal below leaves GameManager's own arrays untouched.
		List<int> tempPoints = new List<int>(gameManager.CupPoints);
		List<int> tempVariations = new List<int>(gameManager.PointsVariation);
		Color playerColor = Color.white;
		// True when any entry of the active mode's circuit points array is positive. In F1 it is a
		// precondition for writing lastPlayersOrder below.
		bool circuitWasOver = false;
		if(gameMaster.TwoPlayers) {
			for(int i = 0; i < gameMaster.circuitPoints1.Length;i++) {
				if(gameMaster.circuitPoints1[i] > 0) {
					circuitWasOver = true;
					break;
				}
			}
		} else {
			for(int i = 0; i < gameMaster.circuitPoints.Length;i++) {
				if(gameMaster.circuitPoints[i] > 0) {
					circuitWasOver = true;
					break;
				}
			}
		}
		
		
		// On the first circuit of the F1 main scene, names and points are reversed together. With
		// 10 rows, row 0 then shows entry 9.
		if(Application.loadedLevelName == "F1MainScene") {
			if(gameMaster.TwoPlayers) {
				if(gameMaster.raceCircuit1 == 0) {
					string[] names = new string[tempNames.Count];
					int[] points = new int[tempPoints.Count];
					for(int i = 0; i < names.Length; i++) {
						names[i] = tempNames[tempNames.Count - 1 - i];
						points[i] = tempPoints[tempPoints.Count - 1 - i];
					}
					for(int i = 0; i < tempNames.Count;i++) {
						tempNames[i] = names[i];
						tempPoints[i] = points[i];
					}
				}
			} else {
				if(gameMaster.raceCircuit == 0) {
					string[] names = new string[tempNames.Count];
					int[] points = new int[tempPoints.Count];
					for(int i = 0; i < names.Length; i++) {
						names[i] = tempNames[tempNames.Count - 1 - i];
						points[i] = tempPoints[tempPoints.Count - 1 - i];
					}
					for(int i = 0; i < tempNames.Count;i++) {
						tempNames[i] = names[i];
						tempPoints[i] = points[i];
					}
				}
			}
		}
		// Fills one row per player: name, "+" variation and total, and picks its colour.
		for(int i = 0; i < globalPlayers; i++) {
			playerNames[i].text = tempNames[i];
			if(pointsVariations.Length > 0) {
				pointsVariations[i].text = "+" + tempVariations[i].ToString();
			}
			totalPoints[i].text = tempPoints[i].ToString();
			Debug.Log("Name " + playerNames[i].text + " " +totalPoints[i].text)	;
			// lastPlayersOrder[i] = i + 1 gives each row its 1-based starting index before
			// sorting. OR writes it in any Cup game; F1 also requires not training and
			// circuitWasOver.
			switch(gameMaster.gameType) {
			case GameType.OR:
				if(gameManager.cType == CupType.Cup) {
					gameManager.lastPlayersOrder[i] = i +1;
				}
				break;
			case GameType.F1:
				if(gameMaster.TwoPlayers) {
					if(!gameMaster.isTraining1 && gameManager.cType == CupType.Cup && circuitWasOver) {
						gameManager.lastPlayersOrder[i] = i + 1;
					}
				} else {
					if(!gameMaster.isTraining && gameManager.cType == CupType.Cup && circuitWasOver) {
						gameManager.lastPlayersOrder[i] = i + 1;
					}
				}

				break;
			}

			// Looked up once per row, and used only for F1 multiplayer colours.
			GameplayManager gp = FindObjectOfType(typeof(GameplayManager)) as GameplayManager;
			switch(gameMaster.gameType) {
			case GameType.OR:
				// OR colours follow the row index; indices past 7 fall back to black.
				switch(i) {
				case 0:
					playerColor = Color.black;
					break;
				case 1:
					playerColor = Color.blue;
					break;
				case 2:
					playerColor = Color.red;
					break;
				case 3:
					playerColor = Color.green;
					break;
				case 4:
					playerColor = Color.yellow;
					break;
				case 5:
					playerColor = Color.magenta;
					break;
				case 6:
					playerColor = customWhite;
					break;
				case 7:
					playerColor = Color.cyan;
					break;
				default:
					playerColor = Color.black;
					break;
				}
			break;
		case GameType.F1:
			if(gameManager.GameplayMode == GameMode.Multiplayer) {
				if(gp) {
					// GetPlayerNumber is treated as 1-based. playerColors has 4 entries, so only
					// player numbers 1 to 4 index it; the other rows are white.
					playerColor = gp.GetPlayerNumber(i) <= playerColors.Length ? playerColors[gp.GetPlayerNumber(i) - 1] : Color.white;
				} else {
					// Without a GameplayManager, rows 0 to 3 take playerColors by index and later
					// rows are white.
					playerColor = i < playerColors.Length ? playerColors[i] : Color.white;
				}
			} else {
				int raceCircuit = 0;
				if(gameMaster.TwoPlayers) {
					raceCircuit = gameMaster._raceCircuit1;
				} else {
					raceCircuit = gameMaster._raceCircuit;
				}
				// This mirrors the reversal above: row i gets the colour that row 9 - i gets
				// normally. Row 0, which then shows entry 9, is purple like entry 9 in the normal
				// order.
				if(raceCircuit == 0 && Application.loadedLevelName == "F1MainScene") {
					switch(i) {
					case 9:
						playerColor = Color.black;
						break;
					case 8:
						playerColor = Color.blue;
						break;
					case 7:
						playerColor = Color.red;
						break;
					case 6:
						playerColor = Color.green;
						break;
					case 5:
						playerColor = Color.yellow;
						break;
					case 4:
						playerColor = Color.magenta;
						break;
					case 3:
						playerColor = customWhite;
						break;
					case 2:
						playerColor = Color.cyan;
						break;
					case 1:
						playerColor = customFosforo;
						break;
					case 0:
						playerColor = customPurpura;
						break;
					}
				} else {
					switch(i) {
					case 0:
						playerColor = Color.black;
						break;
					case 1:
						playerColor = Color.blue;
						break;
					case 2:
						playerColor = Color.red;
						break;
					case 3:
						playerColor = Color.green;
						break;
					case 4:
						playerColor = Color.yellow;
						break;
					case 5:
						playerColor = Color.magenta;
						break;
					case 6:
						playerColor = customWhite;
						break;
					case 7:
						playerColor = Color.cyan;
						break;
					case 8:
						playerColor = customFosforo;
						break;
					case 9:
						playerColor = customPurpura;
						break;
					}
				}
			}	
				break;
			}
			// Every label of the row shares the colour, and MovePlayerToPosition reads it back
			// from playerNames when swapping.
			playerNames[i].color = playerColor;
			if(pointsVariations.Length > 0) {
				pointsVariations[i].color = playerColor;
			}
			totalPoints[i].color = playerColor;
			numbers[i].color = playerColor;
			
		}
		if(gameMaster.gameType == GameType.F1) {
			// In F1 the minimap is turned off while the table is on screen.
			CameraRig cr = FindObjectOfType(typeof(CameraRig)) as CameraRig;
			if(cr) {
				cr.DisableMinimap();
			}
		}
		//Organize players according to points, the higher goes first
		for(int i = 0; i < globalPlayers; i++) {
			// Each time a later row has more points than row i, the two are swapped, so row i ends
			// with the highest remaining total. Sorting totals 3,7,5 takes i=0: swap rows 1 and 0
			// giving 7,3,5; then i=1: swap rows 2 and 1 giving 7,5,3. Points are parsed back from
			// the label text written above.
			for(int j = i+1; j < globalPlayers; j++) {
				if(int.Parse(totalPoints[i].text) < int.Parse(totalPoints[j].text)) {
					MovePlayerToPosition(j,i);
				}
			}
		}
		// F1 advances the cup only outside the F1 main scene and only when neither training flag
		// is set. OR always advances.
		if(gameMaster.gameType == GameType.F1) {
			if(Application.loadedLevelName != "F1MainScene") {
				Debug.Log("Se esta jodiendo");
				if(!gameMaster.isTraining && !gameMaster.isTraining1 )
				{
					bool hasToRetIn = false;
					if(gameMaster.TwoPlayers) {
						if(gameMaster.previousStanding1 == 1 || gameMaster.previousStanding2 == 1) {
							hasToRetIn = true;
						}
					} else if(gameMaster.previousStanding == 1) {
						hasToRetIn = true;
					}
					gameManager.Cup.NextTrack ();
				}
			} else {
				Debug.Log("No next track because it is not a race");
			}
		} else {
				gameManager.Cup.NextTrack(); 
		}
		
		// An unfinished cup loads the next track's laps, scene and name. OR goes straight to the
		// track's scene, while F1 always returns to the F1 main scene and picks the preview or
		// circuit-done menu from the training flag.
		if(!gameManager.Cup.Finished) {
			gameManager.Laps = gameManager.Cup.ActualTrackLaps;
			if(gameMaster.gameType == GameType.OR) {
				gameManager.NextScene = gameManager.Cup.ActualTrackScene;
			} else {
				gameManager.NextScene = "F1MainScene";
			}
			gameManager.StageName = gameManager.Cup.ActualTrackName;
			if(gameMaster.gameType == GameType.F1) {
				if(gameMaster.TwoPlayers) {
					if(gameMaster.isTraining1) {
						gameManager.ActiveMenu = "Championship Preview";
					} else {
						gameManager.ActiveMenu = "Championship CircuitDone";
					}
				} else if(gameMaster.isTraining) {
					gameManager.ActiveMenu = "Championship Preview";
				} else {
					gameManager.ActiveMenu = "Championship CircuitDone";
				}
			}
			
		} else {
			// The final position is the 1-based row, after sorting, whose name matches the human
			// player. In two-player games each human is found by its fixed "Player 1" or "Player
			// 2" name.
			if(GameMaster.Instance.TwoPlayers) {
				for(int i = 0; i < globalPlayers; i++) {
					if(playerNames[i].text == "Player 1") {
						GameMaster.Instance.finalPosition = i + 1;
					}
					if(playerNames[i].text == "Player 2") {
						GameMaster.Instance.finalPosition2 = i + 1;
					}
				}
			} else {
				for(int i = 0; i < globalPlayers; i++){
					if(playerNames[i].text == gameManager.playerName) {
						GameMaster.Instance.finalPosition = i + 1;
					}
				}
			}
			// On an F1 win, the circuit arrays are replaced, keeping this race's standings for the
			// tokens below. All cup points and variations are then zeroed so a new cup starts
			// clean.
			if(CheckCupVictory()) {
				if(gameMaster.gameType == GameType.F1) {
					gameManager.Cup.actualTrack = 0;
					if(GameMaster.Instance.TwoPlayers) {
						GameMaster.Instance.circuitPoints1 = new int[globalPlayers];
						GameMaster.Instance.circuitOrder1 = new int[globalPlayers];
					} else {
						GameMaster.Instance.circuitPoints = new int[globalPlayers];
						GameMaster.Instance.circuitOrder = new int[globalPlayers];
					}
					GameManager.Instance.ResetPoints();
					
					for(int i = 0; i < GameManager.Instance.CupPoints.Length; i++) {
						GameManager.Instance.CupPoints[i] = 0;
						GameManager.Instance.PointsVariation[i] = 0;
					}
				}
				GameManager.Instance.NextScene = GameMaster.Instance.gameType == GameType.F1 ? "F1Credits" : "Credits";
				GameManager.Instance.ActiveMenu = "Championship CupWin";
				Debug.Log("GameManager: points reset");
			} else {
				// On an F1 loss the cup goes back to its first track, and the active mode's
				// circuit order, circuit points and lastPlayersOrder are zeroed before the lose
				// menu.
				if(gameMaster.gameType == GameType.F1) {
					if(gameMaster.gameType == GameType.F1) {
						gameManager.Cup.actualTrack = 0;
					}
					if(gameMaster.TwoPlayers) {
						for(int i = 0; i < gameMaster.circuitOrder1.Length; i++) {
							gameMaster.circuitOrder1[i] = 0;
						}
						for(int i = 0; i < gameMaster.circuitPoints1.Length; i++) {
							gameMaster.circuitPoints1[i] = 0;
						}
						for(int i = 0; i < gameManager.lastPlayersOrder.Length;i++) {
							gameManager.lastPlayersOrder[i] = 0;
						}
					} else {
						for(int i = 0; i < gameMaster.circuitOrder.Length; i++) {
							gameMaster.circuitOrder[i] = 0;
						}
						for(int i = 0; i < gameMaster.circuitPoints.Length; i++) {
							gameMaster.circuitPoints[i] = 0;
						}
						for(int i = 0; i < gameManager.lastPlayersOrder.Length;i++) {
							gameManager.lastPlayersOrder[i] = 0;
						}
					}
					gameManager.NextScene = "F1MainScene";
					gameManager.ActiveMenu = "Championship CupLose";
				} else {
					gameManager.NextScene = "MainScene";
					gameManager.ActiveMenu = "Championship CupLose";
				}
			}
		}
		// Car points are awarded only outside the F1 main scene, outside training and in
		// Championship mode. For example, a previous standing of 5 adds 3 to saveCarPoints, and
		// SaveData stores the totals.
		if(Application.loadedLevelName != "F1MainScene" && !gameMaster.isTraining && !gameMaster.isTraining1) {
			if(gameManager.GameplayMode == GameMode.Championship) {
				int carPoints = 0;
				int carPoints1 = 0;
				int carPoints2 = 0;
				if(!gameMaster.TwoPlayers) {
					// Standings 1–3 give 4 points, 4–6 give 3, 7–8 give 2 and 9–10 give 1. Any
					// other value gives 0.
					switch(gameMaster.previousStanding) {
					case 1:
					case 2:
					case 3:
						carPoints = 4;
						break;
					case 4:
					case 5:
					case 6:
						carPoints = 3;
						break;
					case 7:
					case 8:
						carPoints = 2;
						break;
					case 9:
					case 10:
						carPoints = 1;
						break;
					}
					Debug.Log("Player won: " + carPoints + " points");
					gameMaster.saveCarPoints += carPoints;
				} else {
					switch(gameMaster.previousStanding1) {
					case 1:
					case 2:
					case 3:
						carPoints1 = 4;
						break;
					case 4:
					case 5:
					case 6:
						carPoints1 = 3;
						break;
					case 7:
					case 8:
						carPoints1 = 2;
						break;
					case 9:
					case 10:
						carPoints1 = 1;
						break;
					}
					switch(gameMaster.previousStanding2) {
					case 1:
					case 2:
					case 3:
						carPoints2 = 4;
						break;
					case 4:
					case 5:
					case 6:
						carPoints2 = 3;
						break;
					case 7:
					case 8:
						carPoints2 = 2;
						break;
					case 9:
					case 10:
						carPoints2 = 1;
						break;
					}						
					gameMaster.saveCarPoints1 += carPoints1;
					Debug.Log("Player1 won: " + carPoints1 + " points");
					gameMaster.saveCarPoints2 += carPoints2;
					Debug.Log("Player2 won: " + carPoints2 + " points");
				}
				gameMaster.SaveData();
			}
		}
	}
	/// <summary>
	/// Player 1 wins when CupPoints[0] is at least every other entry among the first globalPlayers,
	/// so a tie for the top counts as a win. In two-player games the same test is also run on
	/// CupPoints[1], and either human winning returns true. For example, points 10,12,… make player
	/// 1 lose, because entry 1 is higher.
	/// </summary>
	private bool CheckCupVictory() {
		bool player1Wins = true;
		bool player2Wins = false;
		if(gameMaster.TwoPlayers) {
			player2Wins = true;
		}
		for(int i = 0; i < globalPlayers; i++) {
			if(gameManager.CupPoints[0] < gameManager.CupPoints[i]) {
				player1Wins = false;
			}
		}
		if(gameMaster.TwoPlayers) {
			for(int i = 0; i < globalPlayers; i++) {
				if(gameManager.CupPoints[1] < gameManager.CupPoints[i]) {
					player2Wins = false;
				}
			}
		}
		Debug.Log("Result es " + player1Wins +" y result1 es " + player2Wins);
		if(player1Wins || player2Wins) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Swaps the text and colour of two rows across all label arrays. The from row's values are
	/// held in temporaries before being overwritten. The pointsVariations, totalPoints and numbers
	/// colours all copy the playerNames colour, so each row stays a single colour.
	/// </summary>
	private void MovePlayerToPosition(int from, int to) {
		gameManager = GameManager.Instance;
		string tempName = string.Empty;
		string tempVariation = string.Empty;
		string tempPoint = string.Empty;
		tempName = playerNames[from].text;
		if(pointsVariations.Length > 0) {
			tempVariation = pointsVariations[from].text;
		}
		tempPoint = totalPoints[from].text;
		Color tempColor = playerNames[from].color;

		playerNames[from].text = playerNames[to].text;
		if(pointsVariations.Length > 0) {
			pointsVariations[from].text = pointsVariations[to].text;
		}
		totalPoints[from].text = totalPoints[to].text;
		playerNames[from].color = playerNames[to].color;
		if(pointsVariations.Length > 0) {
			pointsVariations[from].color = playerNames[to].color;
		}
		totalPoints[from].color = playerNames[to].color;
		numbers[from].color = playerNames[to].color;

		playerNames[to].text = tempName;
		if(pointsVariations.Length > 0) {
			pointsVariations[to].text = tempVariation;
		}
		totalPoints[to].text = tempPoint;
		playerNames[to].color = tempColor;
		if(pointsVariations.Length > 0) {
			pointsVariations[to].color = tempColor;
		}
		totalPoints[to].color = tempColor;
		numbers[to].color = tempColor;
		
		// In non-training Cup games, the lastPlayersOrder entries move with the rows. After
		// sorting, each row's entry is still the 1-based starting index of the player now shown
		// there.
		if(gameManager.cType == CupType.Cup && !(gameMaster.TwoPlayers ? gameMaster.isTraining1 : gameMaster.isTraining)) {
			int tempOrder = gameManager.lastPlayersOrder[from];
			
			gameManager.lastPlayersOrder[from] = gameManager.lastPlayersOrder[to];
			gameManager.lastPlayersOrder[to] = tempOrder;
		}
	}
}
