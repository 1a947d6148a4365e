/*
 * Starts a single-player training run with the car whose button is under the cursor, or goes back
 * to the previous menu on cancel.
 */
using UnityEngine;

public class TrainingMenu : MonoBehaviour {

	private static int globalPlayers;
	private MenuManager menuManager;
	private GameManager gameManager;
	private GameMaster gameMaster;
	private MenuBehaviour menuBehaviour;

	public UIButton[] cars;


	// Use this for initialization
	void Start () {
	
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		// Sets how many controller slots are cleared before training: 8 for OR and 10 for F1.
		// Other game types keep the previous static value.
		switch (gameMaster.gameType)
		{
			case GameType.OR:
				globalPlayers = 8;
				break;
			case GameType.F1:
				globalPlayers = 10;
				break;
		}
		menuManager = GameObject.FindObjectOfType(typeof(MenuManager)) as MenuManager;
		menuBehaviour = GetComponent<MenuBehaviour>();
	}
	
	// Update is called once per frame
	void Update () {
	
		if(menuManager.StartButton()){
			gameManager.DesactivateCupMode();
			// Player numbers are 1-based here, so slots 1 to globalPlayers are released before
			// player 1 gets a fresh controller.
			for(int player = 1; player <= globalPlayers; player++){
				gameManager.UnassignController(player);
			}
			gameManager.IncludeIA = false;
			gameManager.Players = 1;
			gameManager.NextScene = "Track_Training";
			gameManager.StageName = "Training Track";
			gameManager.GameplayMode = GameMode.Training;
			gameManager.AssignController(1, new PlayerInput(true,2));
			// Picks the car from the hovered button's GameObject name. An unknown name gives a
			// Jeep, and if no button is hovered no car is selected here.
			for( int i = 0; i < cars.Length; i++){
				if( cars[i].state == UIButtonColor.State.Hover){
					switch(cars[i].gameObject.name){
						case "Buggy":
							gameManager.SelectCar(1, CarType.Buggy);
							break;
						case "Jeep":
							gameManager.SelectCar(1, CarType.Jeep);
							break;
						case "Monster":
							gameManager.SelectCar(1, CarType.MonsterTruck);
							break;
						case "Land":
							gameManager.SelectCar(1, CarType.Land);
							break;
						case "Speedy":
							gameManager.SelectCar(1, CarType.Speedy);
							break;
						default:
							gameManager.SelectCar(1, CarType.Jeep);
							break;
					}
				}
			}
			menuManager.LaunchGame();
		}else if(menuManager.Cancel())
			menuManager.ChangeMenu(menuBehaviour._lastMenu, true);
	
	}
}
