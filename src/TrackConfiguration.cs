/*
 * Runs the race setup menu, where left and right step through allowed lap counts and AI options,
 * and every choice is written straight into GameManager. Start finds the cursor's arrows, restores
 * a stored lap count, hides the AI label and selects the laps row. OnEnable shows the icon of the
 * current stage. Each Update steps the selected row's index and re-applies cursor, laps and
 * difficulty. It launches a multiplayer game on start and returns to the previous menu on cancel.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrackConfiguration : MonoBehaviour {

	/// <summary>
	/// Display texts for the AI option. Their order matters, since ChangeDifficulty maps index 0 to
	/// no AI and indices 1 to 6 to Easy through Random.
	/// </summary>
	public List<string> aiValues;
	public UILabel aiLabel;

	public List<int> allowedLaps;
	public UILabel lapsLabel;

	public GameObject cursor;
	public GameObject[] trackIcons;

	private GameManager gameManager;
	private MenuManager menuManager;
	private MenuBehaviour menuBehaviour;
	
	private UILabel selected;
	private int aiIndex;
	private int lapsIndex;
	private Transform cursorLeftArrow;
	private Transform cursorRightArrow;

	/// <summary>
	/// Half the gap between the cursor's left and right arrows when they frame the AI label or the
	/// laps label; ChangeCursor places the arrows at minus and plus this value.
	/// </summary>
	private float aiArrowPosition = 170;
	private float lapsArrowPosition = 60;

	/// <summary>
	/// Cleared after each left or right step and set again 0.2 seconds later by CanMoveAgain, so a
	/// held direction steps at most about five times per second.
	/// </summary>
	private bool canMove = true;
	private bool canChange = true;

	private static int globalPlayers = 8;


	void Start () {
		gameManager = GameManager.Instance;
		menuManager = GameObject.FindObjectOfType(typeof(MenuManager)) as MenuManager;
		menuBehaviour = GetComponent<MenuBehaviour>();
		aiLabel.gameObject.SetActive(false);
		// GetComponentsInChildren also returns the cursor's own transform. Arrows are recognised
		// only by name, and a later match overwrites an earlier one.
		foreach( Transform t in cursor.GetComponentsInChildren<Transform>() ){
			if( t.name.Contains("Left") )
				cursorLeftArrow = t;
			if( t.name.Contains("Right") )
				cursorRightArrow = t;
		}
		gameManager.IncludeIA = false;
		aiIndex = aiValues.IndexOf("No");
		selected = lapsLabel;
		// Keeps the lap count already stored in GameManager if it is allowed. With allowedLaps {1,
		// 3, 5}, a stored 3 gives index 1; a stored 4 falls back to index 0, and ChangeLaps then
		// writes 1 back.
		int targetIndex = allowedLaps.IndexOf(gameManager.Laps);
		if(targetIndex != -1 && targetIndex < allowedLaps.Count)
			lapsIndex = targetIndex;
		else
			lapsIndex = 0;
		ChangeLaps();
		ChangeDifficulty();
		ChangeCursor();

	
	}

	void OnEnable()
	{
			// OnEnable can run before Start, so the manager is fetched here too.
			if( gameManager == null ){
						gameManager = GameManager.Instance;
			}
			// Hides every icon first, so a stage name missing from the switch leaves all of them
			// hidden. The indices are hard-coded per case, so the order of trackIcons must match
			// these names.
			foreach( GameObject icon in trackIcons)
				icon.SetActive(false);
			switch(gameManager.StageName.ToLower()){
				case "canada":
					trackIcons[0].SetActive(true);
					break;
				case "brasil":
					trackIcons[1].SetActive(true);
					break;
				case "usa":
					trackIcons[2].SetActive(true);
					break;
				case "mexico":
					trackIcons[3].SetActive(true);
					break;
				case "spain":
					trackIcons[4].SetActive(true);
					break;
				case "france":
					trackIcons[5].SetActive(true);
					break;
				case "germany":
					trackIcons[6].SetActive(true);
					break;
				case "uk":
					trackIcons[7].SetActive(true);
					break;
				case "taiwan":
					trackIcons[8].SetActive(true);
					break;
				case "korea":
					trackIcons[9].SetActive(true);
					break;
				case "china":
					trackIcons[10].SetActive(true);
					break;
				case "japan":
					trackIcons[11].SetActive(true);
					break;
				case "morocco":
					trackIcons[12].SetActive(true);
					break;
				case "south africa":
					trackIcons[13].SetActive(true);
					break;
				case "nigeria":
					trackIcons[14].SetActive(true);
					break;
				case "ghana":
					trackIcons[15].SetActive(true);
					break;
				case "greenland":
					trackIcons[16].SetActive(true);
					break;
				case "ecuador":
					trackIcons[17].SetActive(true);
					break;
				case "argentina":
					trackIcons[18].SetActive(true);
					break;
				case "xile":
					trackIcons[19].SetActive(true);
					break;
				case "australia":
					trackIcons[20].SetActive(true);
					break;
				case "colombia":
					trackIcons[21].SetActive(true);
					break;
				case "italy":
					trackIcons[22].SetActive(true);
					break;
				case "new zealand":
					trackIcons[23].SetActive(true);
					break;

			}
            if (gameManager.Players == globalPlayers && selected != lapsLabel)
                selected = lapsLabel;
	}

	// Update is called once per frame
	void Update () {
		// Steps the selected row's index down, wrapping to the last entry; with four allowed lap
		// counts, index 0 becomes 3.
		if(menuManager.Left(true) && canMove){
			if(selected == aiLabel){
				aiIndex--;
				if(aiIndex < 0)
					aiIndex = aiValues.Count - 1;
			}else{
				lapsIndex--;
				if(lapsIndex < 0)
					lapsIndex = allowedLaps.Count - 1;
			}
			canMove = false;
			NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume/2);
			Invoke("CanMoveAgain", 0.2f);
		}
		if(menuManager.Right(true) && canMove){
			if(selected == aiLabel){
				aiIndex++;
				if(aiIndex > aiValues.Count - 1)
					aiIndex = 0;
			}else{
				lapsIndex++;
				if(lapsIndex > allowedLaps.Count - 1)
					lapsIndex = 0;
			}
			canMove = false;
			NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume/2);
			Invoke("CanMoveAgain", 0.2f);
		}

		if(menuManager.StartButton()){
			gameManager.GameplayMode = GameMode.Multiplayer;
			menuManager.LaunchGame();
		}
		if(menuManager.Cancel())
			menuManager.ChangeMenu(menuBehaviour._lastMenu, true);

		
		// Reapplied every frame, not only on input, so labels, cursor and GameManager stay in step
		// with the indices.
		ChangeCursor();
		ChangeLaps();
		ChangeDifficulty();
	}

	private void ChangeCursor(){
		Vector3 targetPosition = cursorLeftArrow.localPosition;
		if(selected == aiLabel){
			targetPosition.x = -aiArrowPosition;
			cursorLeftArrow.localPosition = targetPosition;
			targetPosition.x = aiArrowPosition;
			cursorRightArrow.localPosition = targetPosition;
		}else{
			targetPosition.x = -lapsArrowPosition;
			cursorLeftArrow.localPosition = targetPosition;
			targetPosition.x = lapsArrowPosition;
			cursorRightArrow.localPosition = targetPosition;
		}
		cursor.transform.position = selected.transform.position;
	}

	private void CanMoveAgain(){
		canMove = true;
	}
	private void CanChangeAgain(){
		canChange = true;
	}

	/// <summary>
	/// Translates aiIndex into GameManager settings; indices above 6 change only the label text.
	/// </summary>
	private void ChangeDifficulty(){
		switch(aiIndex){
			case 0:
				gameManager.IncludeIA = false;
				break;
			case 1:
				gameManager.IncludeIA = true;
				gameManager.DifficultyLevel = Difficulty.Easy;
				break;
			case 2:
				gameManager.IncludeIA = true;
				gameManager.DifficultyLevel = Difficulty.Normal;
				break;
			case 3:
				gameManager.IncludeIA = true;
				gameManager.DifficultyLevel = Difficulty.Hard;
				break;
			case 4:
				gameManager.IncludeIA = true;
				gameManager.DifficultyLevel = Difficulty.VeryHard;
				break;
			case 5:
				gameManager.IncludeIA = true;
				gameManager.DifficultyLevel = Difficulty.Speedy;
				break;
			case 6:
				gameManager.IncludeIA = true;
				gameManager.DifficultyLevel = Difficulty.Random;
				break;
		}
		aiLabel.text = aiValues[aiIndex];

	}
	private void ChangeLaps(){
		lapsLabel.text = allowedLaps[lapsIndex].ToString();
		gameManager.Laps = allowedLaps[lapsIndex];
	}
}
