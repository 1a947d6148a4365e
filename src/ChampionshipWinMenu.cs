/*
 * Runs the cup-win screen. Start shows the icon for the won cup's difficulty and asks GameMaster
 * to unlock the next cup, keeping the result in hasToDo. It also enables DisableCupMode outside
 * F1, and in F1 resets the cup to its first track. Update then steps through the unlock panel and
 * the next menu on confirm.
 */
using UnityEngine;
public class ChampionshipWinMenu : MonoBehaviour {
	public GameObject[] winMenus;
	public GameObject[] cupIcons;
	GameManager gameManager;
	GameMaster gameMaster;
	MenuManager menuManager;
	MenuBehaviour menuBehaviour;
	bool unlocksScreen = false;
	int nextCup;
	bool hasToDo = true;
	void Start() {
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
		menuBehaviour = GetComponent<MenuBehaviour>();
		// Difficulty is cast to an index into cupIcons and winMenus, so both arrays need an entry
		// for each difficulty used.
		cupIcons[(int)(gameManager.Cup.difficulty)].SetActive(true);
		
		nextCup = (int)(gameManager.Cup.difficulty) +1;
		Debug.Log("ChampionshipWinMenu: calling unlock for cup"+nextCup);
		
		// The next cup is the next difficulty value up. hasToDo decides whether an unlock panel is
		// shown.
		hasToDo = GameMaster.Instance.UnlockCup((int)(gameManager.Cup.difficulty) + 1);
		if(hasToDo) {
			OnScreenLog.Add("UnlockCup returned true");
		} else {
			OnScreenLog.Add("UnlockCup returned false");
		}
		
		if(gameMaster.gameType != GameType.F1) {
			OnScreenLog.Add("ChampionshipWinMenu: after all, disabled cup mode");
			GetComponent<DisableCupMode>().enabled = true;
		}
		
		if(gameMaster.gameType == GameType.F1) {
			gameManager.Cup.actualTrack = 0;
			gameManager.Cup.ActualTrackName = gameManager.Cup.trackNames[0];
			
			OnScreenLog.Add("SE HA CAMBIADO BIEN");
		}
	}
	
	void Update() {
		if(menuManager.Confirm()) {
			// Speedy cups have no unlock panel and move on directly. Other cups show the panel on
			// the first confirm and advance on the second. Every path clears lastPlayersOrder.
			if(gameManager.Cup.difficulty != Difficulty.Speedy) {
				// unlocksScreen makes this a two-step confirm: the first swaps the icon for the
				// unlock panel, and the second moves on.
				if(hasToDo) {
					if(!unlocksScreen) {
						try {
							unlocksScreen = true;
							cupIcons[(int)(gameManager.Cup.difficulty)].SetActive(false);
							winMenus[(int)(gameManager.Cup.difficulty)].SetActive(true);
							OnScreenLog.Add("ChampionshipMenu: going to unlocks");
							for(int i = 0; i < gameManager.lastPlayersOrder.Length;i++) {
								gameManager.lastPlayersOrder[i] = 0;
							}
						} catch(System.Exception e) {
							OnScreenLog.Add("ChampionshipWinMenu: "+e);
						}
					} else {
						OnScreenLog.Add("ChampionshipMenu: ya ha estado en unlocks");
						menuManager.ChangeMenu(menuBehaviour._nextMenu[0],true);
					}
				} else {
					OnScreenLog.Add("ChampionshipMenu: no desbloqueado nada");
					for(int i = 0; i < gameManager.lastPlayersOrder.Length;i++) {
						gameManager.lastPlayersOrder[i] = 0;
					}
					menuManager.ChangeMenu(menuBehaviour._nextMenu[0],true);
				}
			} else {
				OnScreenLog.Add("ChampionshipMenu: difficulty Speedy, unlocking last cup");
				for(int i = 0; i < gameManager.lastPlayersOrder.Length; i++) {
					gameManager.lastPlayersOrder[i] = 0;
				}
				menuManager.ChangeMenu(menuBehaviour._nextMenu[0],true);
			}
		}
	}
}
