/*
 * Handles the cup preview screen. OnEnable shows only the preview panel whose cup matches
 * GameManager's current cup, and in F1 assigns controller 1 and shows the first of two sub-panels.
 * Update is a two-state switch: state 0 launches the game on start, goes back on cancel, and in F1
 * opens the second panel on the secondary button; state 1 returns to state 0 on cancel.
 */
using UnityEngine;

public class ChampionshipPreviewManager : MonoBehaviour {

	public CupManager[] cups;
	public GameObject[] previews;
	public GameObject firstIndex;
	public GameObject secondIndex;
	GameManager gameManager;
	MenuManager menuManager;
	MenuBehaviour menuBehaviour;
	int index = 0;

	void Start () {
		menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
		menuBehaviour = transform.GetComponent<MenuBehaviour>();
	}
	void OnEnable () {
		// Every time the screen is shown it reopens on the first panel.
		index = 0;
		gameManager = GameManager.Instance;
		if(GameMaster.Instance.gameType == GameType.F1) {
			gameManager.AssignController(1,new PlayerInput(true,2));
			Debug.Log(gameManager.GetController(1).PlayerNumber + " and " + gameManager.GetController(1).JoyNum);
			secondIndex.SetActive(false);
			firstIndex.SetActive(true);
		}
		if(gameManager == null) {
			gameManager = GameManager.Instance;
		}
		// cups and previews are parallel arrays, matched by cup name; cups must be at least as
		// long as previews.
		for(int i = 0; i < previews.Length;i++) {
			if(cups[i].cupName == gameManager.Cup.cupName) {
				if(previews[i]!=null) {
					previews[i].SetActive(true);
				}
			} else {
				if(previews[i] != null) {
					previews[i].SetActive(false);
				}
			}
		}
	}
	void Update () {
		switch(index) {
		case 0:
			if(menuManager.StartButton()) {
				menuManager.LaunchGame();
			}
			// Cancel does nothing on objects that also carry an F1ChampionshipContinue component.
			if(menuManager.Cancel() && !GetComponent<F1ChampionshipContinue>()) {
				menuManager.ChangeMenu(menuBehaviour._lastMenu,true);
			}
			if(GameMaster.Instance.gameType == GameType.F1) {
				if(menuManager.SecondaryButton()) {
					index = 1;
					secondIndex.SetActive(true);
					firstIndex.SetActive(false);
				}
			}
			break;
		case 1:
			if(menuManager.Cancel()) {
				index = 0;
				firstIndex.SetActive(true);
				secondIndex.SetActive(false);
			}
			break;
		}
	}
}
