/*
 * Makes one track button in the track list. On enable it locks itself when the player's unlock
 * progress is below its required difficulty. While hovered it spins its icon; on confirm it writes
 * its scene and stage name into GameManager and moves to the next menu. A button flagged random
 * first picks one of the other unlocked track buttons in the scene and copies that track's names
 * into its own fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackSelector : MonoBehaviour {
	
	public bool random;

	public string sceneName;
	public string trackName;

	public Difficulty requiredDifficulty;
	public GameObject locked;
	public TweenRotation trackIcon;

	private MenuManager menuManager;
	private GameManager gameManager;
	private GameMaster gameMaster;
	private MenuBehaviour menuBehaviour;
	private UIButton button;
	private BoxCollider col;

	private static int globalPlayers = 8;

	// Use this for initialization

	void OnEnable(){
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		menuManager = GameObject.FindObjectOfType(typeof(MenuManager)) as MenuManager;
		menuBehaviour = transform.parent.GetComponent<MenuBehaviour>() as MenuBehaviour;
		button = GetComponent<UIButton>();
		col = GetComponent<BoxCollider>();

		// F1 compares against lastUnlockedCircuit and every other game type against lastUnlock;
		// the difficulty enum is compared by its integer value.
		if (gameMaster.gameType == GameType.F1)
		{
			if (gameMaster.lastUnlockedCircuit < (int)requiredDifficulty)
			{
				col.enabled = false;
				button.state = UIButtonColor.State.Disabled;
				locked.SetActive(true);
			}
		}
		else if (gameMaster.lastUnlock < (int)requiredDifficulty)
		{
			col.enabled = false;
			button.state = UIButtonColor.State.Disabled;
			locked.SetActive(true);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(button.state == UIButtonColor.State.Hover){
			trackIcon.enabled = true;
			if(menuManager.Confirm()){
				if(random){
					// Only active TrackSelectors are found, and this one is removed so the random
					// button cannot pick itself.
					TrackSelector[] tracks = GameObject.FindObjectsOfType(typeof(TrackSelector)) as TrackSelector[];
					List<TrackSelector> list = new List<TrackSelector>(tracks);
					List<TrackSelector> removeList = new List<TrackSelector>();
					list.Remove(this);

					foreach (TrackSelector track in list)
					{
						if (gameMaster.gameType == GameType.OR)
						{
							if (gameMaster.lastUnlock < (int)track.requiredDifficulty)
								removeList.Add(track);
						}
						else if (gameMaster.gameType == GameType.F1)
						{
							if (gameMaster.lastUnlockedCircuit < (int)track.requiredDifficulty)
								removeList.Add(track);
						}
					}

					// Locked tracks are removed in a second pass because removing from list inside
					// the first foreach would throw.
					foreach (TrackSelector track in removeList)
					{
						list.Remove(track);
					}

					// The int overload excludes the upper bound, so index runs from 0 to
					// list.Count - 1.
					int index = Random.Range(0, list.Count);
					string randomScene = list[index].sceneName;
					string randomTrackName = list[index].trackName;
					sceneName = randomScene;
					trackName = randomTrackName;
				}
				gameManager.GameplayMode = GameMode.Multiplayer;
				gameManager.NextScene = sceneName;
				// TrackConfiguration.OnEnable picks its stage icon from this name, lower-cased.
				gameManager.StageName = trackName;
				menuManager.ChangeMenu(menuBehaviour._nextMenu[0], true);
			}
		}else{
			trackIcon.enabled = false;
		}
		if(menuManager.Cancel())
			menuManager.ChangeMenu(menuBehaviour._lastMenu, true);
	}
}
