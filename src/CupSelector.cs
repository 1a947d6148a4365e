/*
 * Cup-selection button. On Start, it is disabled when its cup's difficulty is above the last
 * unlocked level. While it is hovered, it shows the cup icon. On confirm, it stores the cup in
 * GameManager, sets championship mode, assigns player 1 a PlayerInput and moves to the first next
 * menu. Cancel leaves cup mode and returns to the previous menu.
 */
using UnityEngine;

public class CupSelector : MonoBehaviour {

	public CupManager cup;
	public GameObject cupIcon;
	MenuManager menuManager;
	GameManager gameManager;
	GameMaster gameMaster;
	MenuBehaviour menuBehaviour;
	UIButton button;
	BoxCollider col;

	// Use this for initialization
	void Start () {
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
		menuBehaviour = transform.parent.GetComponent<MenuBehaviour>();
		button = GetComponent<UIButton>();
		col = GetComponent<BoxCollider>();
		//Disable buttons
		if((int)cup.difficulty > gameMaster.lastUnlock){
			col.enabled = false;
			button.state = UIButtonColor.State.Disabled;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(button.state == UIButtonColor.State.Hover){
			cupIcon.SetActive(true);
			if(menuManager.Confirm()){
				gameManager.Cup = cup;
				gameManager.GameplayMode = GameMode.Championship;
				//Set player 1 as Human
				gameManager.AssignController(1, new PlayerInput(true, 2));
				//Set next scene
				menuManager.ChangeMenu(menuBehaviour._nextMenu[0]);
			}
		}else{
			cupIcon.SetActive(false);
		}

		//Go back to modeselect
		if(menuManager.Cancel()){
			gameManager.DesactivateCupMode();
			menuManager.ChangeMenu(menuBehaviour._lastMenu);
		}
	}
}
