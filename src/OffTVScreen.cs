/*
 * Shows an off-TV hint label and icon that match GameManager.IsOffTV. They are set in Start and
 * updated in Update when the mode changes.
 */
using UnityEngine;

public class OffTVScreen : MonoBehaviour {

	GameManager gameManager;
	MenuManager menuManager;
	UILabel message;
	UISprite icon;

	// Use this for initialization
	public void Start () {
		gameManager = GameManager.Instance;
		message = GetComponentInChildren<UILabel>();
		icon = GetComponentInChildren<UISprite>();
		menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
		if(gameManager.IsOffTV){
			message.text = "Look at the Wii U GamePad";
			icon.spriteName = "wiiUgamepadIcon";
			icon.width = 60;
			icon.height = 35;
		}else{
			message.text = "Enable off-TV play";
			icon.spriteName = "menos";
			icon.width = 30;
			icon.height = 30;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(gameManager.IsOffTV){
			// Checking the sprite name first means each switch rewrites the label and size once,
			// not on every frame.
			if(icon.spriteName != "wiiUgamepadIcon"){
				message.text = "Look at the Wii U GamePad";
				icon.spriteName = "wiiUgamepadIcon";
				icon.width = 60;
				icon.height = 35;
			}
		}else{
			if(icon.spriteName != "menos"){
				message.text = "Enable off-TV play";
				icon.spriteName = "menos";
				icon.width = 30;
				icon.height = 30;
			}
		}
	}
}
