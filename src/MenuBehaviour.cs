/*
 * Per-screen menu navigation, active only when useInputs is on. Cancel returns to _lastMenu, and
 * confirm goes to the _nextMenu entry at the hovered button's index, or to _nextMenu[0] when there
 * are no buttons. The chosen button becomes the only one marked startsSelected.
 */
using UnityEngine;

public class MenuBehaviour : MonoBehaviour {
	
	static int globalPlayers = 8;
	public bool allJoysticks, useInputs = true;
	public GameObject _lastMenu;
	public UIButton[] _buttonMenu;
	public GameObject[] _nextMenu;
	
	MenuManager menuManager;
	int buttonCount = 0, lastCount = 0;
	
	void Start () {
		menuManager = FindObjectOfType<MenuManager>();
	}
	
	void OnEnable (){ 
		// Restores the counter value that was saved when this screen was last disabled.
		buttonCount = lastCount;
	}

	void OnDisable (){
		lastCount = buttonCount;
	}

	// Update is called once per frame
	void Update () {
		//Use the default unity inputs
		if(useInputs){
			//Return to old menu
			if(menuManager.Cancel() && _lastMenu != null && gameObject.name != "Main ModeSelect" && gameObject != menuManager.PrevScreen){
				menuManager.ChangeMenu(_lastMenu);
			}
			
			//Change Menu
			if(menuManager.Confirm()){
				if(_buttonMenu.Length == 0){
					menuManager.ChangeMenu(_nextMenu[0]);
				}else{
					// _nextMenu needs at least as many entries as _buttonMenu, because both arrays
					// are indexed by i.
					for(int i = 0; i < _buttonMenu.Length; i++){
						if(_buttonMenu[i].state == UIButtonColor.State.Hover){
							menuManager.ChangeMenu(_nextMenu[i]);

							//Diferentes puntos de inicio para cada jugador
							if(useInputs){
								for(int j = 0; j < _buttonMenu.Length; j++){
									_buttonMenu[j].gameObject.GetComponent<UIKeyNavigation>().startsSelected = false;
								}
								_buttonMenu[i].gameObject.GetComponent<UIKeyNavigation>().startsSelected = true;
							}
						}
					}
				}
			}
		}
	}
}
