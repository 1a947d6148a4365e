/// <summary>
/// Camera rig: manages all scene cameras (based on playerNum) for split screen gameplay
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Each index ties one player car, after sorting by PlayerNum, to the gameCameras, raceCameras and
/// UI entries (panel, CarUI, child camera) at the same index, so those arrays must be ordered alike
/// and hold at least as many entries as players.
/// </summary>
public class CameraRig : MonoBehaviour {
	/// <summary>
	/// Needs at least two entries: every layout touches indices 0 and 1.
	/// </summary>
	public Camera[] minimapCamera;
	public Camera[] gameCameras;
	public GameObject[] UI;
	public Transform[] anchors;
	private bool ended;

	/// <summary>
	/// Zero-based player numbers in screen order, handed to each CarUI.
	/// </summary>
	private int[] playersId;
	/// <summary>
	/// Zero-based player numbers sorted alongside playerObjects during Setup.
	/// </summary>
	private int[] auxIds;

	private GameManager gameManager;
	private GameMaster gameMaster;
	private RacingGameKit.Race_Manager raceManager;

	public List<RacingGameKit.Race_Camera> raceCameras; 
	private List<CarController> playerObjects;
	private List<UIPanel> panels;
	private List<CarUI> carUIs;
	private List<Camera> carCameras;

	/// <summary>
	/// Builds the per-index component lists from UI and gameCameras before Setup, which reads them;
	/// Setup must stay last.
	/// </summary>
	void Start () {
		ended = false;
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		raceManager = FindObjectOfType<RacingGameKit.Race_Manager> ();
		raceCameras = new List<RacingGameKit.Race_Camera> ();
		panels = new List<UIPanel> ();
		carUIs = new List<CarUI> ();
		carCameras = new List<Camera> ();

		// Tag lookup order is not defined, so Setup sorts these cars by PlayerNum.
		GameObject[] pObjects = GameObject.FindGameObjectsWithTag("Player");
		playerObjects = new List<CarController>();

		for(int i = 0; i < pObjects.Length; i++)
			playerObjects.Add(pObjects[i].GetComponent<CarController>());

		for(int i = 0; i < UI.Length; i++){
			panels.Add (UI [i].GetComponent<UIPanel> ());
			carUIs.Add (UI [i].GetComponent<CarUI> ());
			// true includes inactive children, so a camera under a disabled object is still found.
			carCameras.Add (UI [i].GetComponentInChildren<Camera> (true));
		}

		for(int i = 0; i < gameCameras.Length; i++){
			raceCameras.Add(gameCameras[i].GetComponent<RacingGameKit.Race_Camera>());

			// Off-TV mode moves every game, car and minimap camera to targetDisplay 1, Unity's
			// second display.
			if (GameManager.Instance.IsOffTV) {
				gameCameras [i].targetDisplay = 1;
			}
		}

		for(int i = 0; i < carCameras.Count; i++){
			if (GameManager.Instance.IsOffTV) {
				carCameras [i].targetDisplay = 1;
			}
		}

		for (int i = 0; i < minimapCamera.Length; i++) {
			if (GameManager.Instance.IsOffTV) {
				minimapCamera [i].targetDisplay = 1;
			}
		}

		Setup();
	}

	void Update () {
		// ended latches, so the HUD hiding runs once, on the first frame the race is finished. The
		// loop indexes panels by game camera, so UI needs at least gameCameras.Length entries.
		if (raceManager.IsRaceFinished && !ended) {
			ended = true;
			for (int i = 0; i < gameCameras.Length; i++) {
				panels [i].alpha = 0f;
				carUIs [i].enabled = false;
			}

			for (int y = 0; y < minimapCamera.Length; y++) {
				minimapCamera [y].enabled = false;
			}
		}
	}

	void Setup()
	{
		// auxIds starts as PlayerNum minus one for each car, in found order.
		auxIds = new int[playerObjects.Count];

		for(int i = 0; i < playerObjects.Count; i++)
			auxIds[i] = playerObjects[i].PlayerNum - 1;

		// Exchange sort: each later smaller id is swapped into slot i, moving its car with it.
		// Example: PlayerNums 2,3,1 give ids 1,2,0; i=0 swaps with j=2 to give 0,2,1; i=1 swaps
		// with j=2 to give 0,1,2.
		for(int i = 0; i < auxIds.Length; i++){
			for(int j = i + 1; j < auxIds.Length; j++)
			{
				if(auxIds[j] < auxIds[i])
					MovePosition(i, j);
			}
		}
		// Logs the sorted PlayerNums, e.g. "1 2 3 ".
		string test = string.Empty;
		for(int i = 0; i < playerObjects.Count; i++)
			test = test + playerObjects[i].PlayerNum + " ";
		OnScreenLog.Add(test);

		// playersId ends equal to the sorted auxIds; cont never passes the array length, as both
		// have one slot per car.
		playersId = new int[playerObjects.Count];
		int cont = 0;

		for(int i = 0; i < playerObjects.Count; i++)
		{
			if(cont < playersId.Length)
			{
				playersId[cont] = playerObjects[i].PlayerNum - 1;
				cont++;
			}
		}

		//Set camera rect size and player id
		SetupCameras(gameManager.Players);		
		//Turn on first player rcCamera effect
		raceCameras[0].enabled = true;

		for (int i = 0; i < gameCameras.Length; i++) {
			TiltShift tilt = gameCameras [i].GetComponent<TiltShift> ();
			if (tilt) {
				tilt.enabled = false;
			}
		}
	}

	/// <summary>
	/// length is the player count from GameManager; only 1 to 4 match a case, and any other value
	/// leaves the cameras as they are. Case k needs k player cars. Rects are normalized viewport
	/// (x, y, width, height), with y measured from the bottom.
	/// </summary>
	void SetupCameras(int length)
	{
		switch(length) //playerNum
		{
		// Full screen for one player; minimap 0 sits near the bottom right and minimap 1 is
		// switched off.
		case 1: // Single | Race| | full size | player Number 1 | raceCamera number 1 |
			gameCameras[0].enabled = true;
			gameCameras[0].rect = new Rect(0.0f, 0.0f, 1, 1);
			raceCameras [0].target = playerObjects [0].transform.FindChild ("_CameraTarget");
			raceCameras [0].enabled = true;
			playerObjects[0].raceCamera = raceCameras[0];
			// An alpha of 1 shows the player's UI panel; Update and DisableMinimap set it back to
			// 0.
			panels[0].alpha = 1.0f;

			carCameras [0].enabled = true;
			carCameras [0].rect = new Rect (0.0f, 0.0f, 1, 1);

			// carUIs get the zero-based player number from the sorted playersId, so index 0 holds
			// the lowest PlayerNum.
			carUIs [0].PlayerNumber = playersId [0];
			carUIs [0].enabled = true;

			minimapCamera [0].enabled = true;
			minimapCamera [0].rect = new Rect (0.64f, 0, 0.5f, 0.5f);

			minimapCamera [1].enabled = false;
			minimapCamera [1].gameObject.SetActive (false);

			break;

		// Player one takes the top half and player two the bottom; each gets its own minimap.
		case 2: // Double | Top + Bottom | half size | player Number 1 + 2 | raceCamera number 1 + 2|
			gameCameras[0].enabled = true;
			gameCameras[0].rect = new Rect(0.0f, 0.5f, 1.0f, 0.5f);
			raceCameras [0].target = playerObjects [0].transform.FindChild ("_CameraTarget");
			raceCameras [0].enabled = true;
			playerObjects[0].raceCamera = raceCameras[0];
			panels[0].alpha = 1.0f;

			carCameras [0].enabled = true;
			carCameras [0].rect = new Rect (0.0f, 0.5f, 1, 0.5f);

			carUIs [0].PlayerNumber = playersId [0];
			carUIs [0].enabled = true;

			minimapCamera [0].enabled = true;
			minimapCamera [0].rect = new Rect (0.65f, -0.1f, 0.5f, 0.5f);

			gameCameras[1].gameObject.SetActive (true);

			raceCameras[1].enabled = true;
			raceCameras [1].target = playerObjects [1].transform.FindChild ("_CameraTarget");
			playerObjects[1].raceCamera = raceCameras[1];

			gameCameras[1].enabled = true;
			gameCameras[1].rect = new Rect(0.0f, -0.01f, 1.0f, 0.5f);

			panels[1].alpha = 1.0f;

			carCameras [1].enabled = true;
			carCameras [1].rect = new Rect (0.0f, -0.01f, 1f, 0.5f);

			carUIs [1].PlayerNumber = playersId [1];
			carUIs [1].enabled = true;

			minimapCamera [1].enabled = true;
			minimapCamera [1].rect = new Rect (0.65f, 0.5f, 0.5f, 0.4f);

			break;

		// The three views fill the top-left, top-right and bottom-left quarters; minimap 0, at
		// (0.5, 0, 0.5, 0.5), fills the empty bottom-right one.
		case 3: // Two Up + Single Down | up left + up right + down left | player Number 1 + 2 + 3 | raceCamera number 1 + 2 + 3|
			gameCameras[0].enabled = true;//up
			gameCameras[0].rect = new Rect(0.0f, 0.51f, 0.495f, 0.5f);
			raceCameras [0].target = playerObjects [0].transform.FindChild ("_CameraTarget");
			raceCameras [0].enabled = true;
			playerObjects[0].raceCamera = raceCameras[0];
			panels[0].alpha = 1.0f;;

			carCameras [0].enabled = true;
			carCameras [0].rect = new Rect (0.0f, 0.51f, 0.495f, 0.5f);

			carUIs [0].PlayerNumber = playersId [0];
			carUIs [0].enabled = true;

			minimapCamera [0].enabled = true;
			minimapCamera [0].rect = new Rect (0.5f, 0, 0.5f, 0.5f);

			minimapCamera [1].enabled = false;
			minimapCamera [1].gameObject.SetActive (false);

			gameCameras[2].gameObject.SetActive (true);
			gameCameras[2].enabled = true;//down left
			raceCameras [2].target = playerObjects [2].transform.FindChild ("_CameraTarget");
			raceCameras[2].enabled = true;
			gameCameras[2].rect = new Rect(0.0f, 0.0f, 0.495f, 0.5f);
			playerObjects[2].raceCamera = raceCameras[2];
			panels[2].alpha = 1.0f;;

			carCameras [2].enabled = true;
			carCameras [2].rect = new Rect (0.0f, -0.01f, 0.492f, 0.5f);

			carUIs [2].PlayerNumber = playersId [2];
			carUIs [2].enabled = true;
			//up right
			gameCameras[1].gameObject.SetActive (true);

			raceCameras[1].enabled = true;
			raceCameras [1].target = playerObjects [1].transform.FindChild ("_CameraTarget");

			gameCameras[1].enabled = true;
			gameCameras[1].rect = new Rect(0.5f, 0.51f, 0.5f, 0.5f);
			playerObjects[1].raceCamera = raceCameras[1];
			panels[1].alpha = 1.0f;;

			carCameras [1].enabled = true;
			carCameras [1].rect = new Rect (0.49f, 0.51f, 0.51f, 0.5f);

			carUIs [1].PlayerNumber = playersId [1];
			carUIs [1].enabled = true;

			break;

		// Four quarters, one per player; both minimaps are turned off and their objects
		// deactivated.
		case 4: // Two Up + Two Down | up left + up right + down left + down right | player Number 1 + 2 + 3 + 4 | raceCamera number 1 + 2 + 3 + 4|
			gameCameras[0].enabled = true;//up
			gameCameras[0].rect = new Rect(0.0f, 0.51f, 0.495f, 0.5f);
			raceCameras [0].target = playerObjects [0].transform.FindChild ("_CameraTarget");
			raceCameras [0].enabled = true;
			playerObjects[0].raceCamera = raceCameras[0];
			panels[0].alpha = 1.0f;

			carCameras [0].enabled = true;
			carCameras [0].rect = new Rect (0.0f, 0.51f, 0.495f, 0.5f);

			carUIs [0].PlayerNumber = playersId [0];
			carUIs [0].enabled = true;

			minimapCamera [0].enabled = false;
			minimapCamera [0].gameObject.SetActive (false);
			minimapCamera [1].enabled = false;
			minimapCamera [1].gameObject.SetActive (false);

			gameCameras[1].gameObject.SetActive (true);
			raceCameras[1].enabled = true;
			raceCameras [1].target = playerObjects [1].transform.FindChild ("_CameraTarget");
			playerObjects[1].raceCamera = raceCameras[1];

			gameCameras[1].enabled = true;
			gameCameras[1].rect = new Rect(0.5f, 0.51f, 0.5f, 0.5f);
			panels[1].alpha = 1.0f;

			carCameras [1].enabled = true;
			carCameras [1].rect = new Rect (0.49f, 0.51f, 0.51f, 0.5f);

			carUIs [1].PlayerNumber = playersId [1];
			carUIs [1].enabled = true;

			gameCameras[2].gameObject.SetActive (true);
			raceCameras[2].enabled = true;
			raceCameras [2].target = playerObjects [2].transform.FindChild ("_CameraTarget");
			playerObjects[2].raceCamera = raceCameras[2];
			gameCameras[2].enabled = true;//down left
			gameCameras[2].rect = new Rect(0.0f, 0.0f, 0.495f, 0.5f);
			panels[2].alpha = 1.0f;

			carCameras [2].enabled = true;
			carCameras [2].rect = new Rect (0.0f, -0.01f, 0.492f, 0.5f);

			carUIs [2].PlayerNumber = playersId [2];
			carUIs [2].enabled = true;

			gameCameras[3].gameObject.SetActive (true);
			raceCameras[3].enabled = true;
			raceCameras [3].target = playerObjects [3].transform.FindChild ("_CameraTarget");
			playerObjects[3].raceCamera = raceCameras[3];
			gameCameras[3].enabled = true;//down right
			gameCameras[3].rect = new Rect(0.5f, 0, 0.5f, 0.5f);
			panels[3].alpha = 1.0f;

			carCameras [3].enabled = true;
			carCameras [3].rect = new Rect (0.5f, 0, 0.5f, 0.5f);

			carUIs [3].PlayerNumber = playersId [3];
			carUIs [3].enabled = true;

			break;
		}

		// Every anchor is moved back to its parent's origin after the layout is set.
		for(int i = 0; i < anchors.Length; i++)
		{
			anchors[i].localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Swaps two slots in playerObjects and auxIds together so each id stays with its car.
	/// </summary>
	void MovePosition(int from, int to) //Intercambia dos jugadores
	{
		CarController aux = null;
		//Ordena y ajusta los playerNum                                     
		aux = playerObjects[from];
		playerObjects[from] = playerObjects[to];
		playerObjects[to] = aux;
		int auxId = auxIds[from];
		auxIds[from] = auxIds[to];
		auxIds[to] = auxId;
	}

	/// <summary>
	/// Hides all minimaps and makes every UI panel transparent; EnableMiniMap undoes this.
	/// </summary>
	public void DisableMinimap(){
		for (int y = 0; y < minimapCamera.Length; y++) {
			minimapCamera [y].enabled = false;
		}
		for (int i = 0; i < panels.Count; i++) {
			panels [i].alpha = 0f;
		}
	}

	/// <summary>
	/// Minimaps come back by player count: 1 turns on minimap 0, 2 and 3 turn on both, and any
	/// other count turns none on.
	/// </summary>
	public void EnableMiniMap(){
		Debug.Log ("Despausado");
		switch (gameManager.Players) {
		case 1:
			minimapCamera [0].enabled = true;
			break;
		case 2:
			minimapCamera [0].enabled = true;
			minimapCamera [1].enabled = true;
			break;
		case 3:

			minimapCamera [0].enabled = true;
			minimapCamera [1].enabled = true;
			break;
		}

		// Only the first Players panels are shown again; the rest stay at alpha 0.
		for (int i = 0; i < panels.Count; i++) {
			if (i < gameManager.Players) {
				panels [i].alpha = 1f;
			}
		}
	}
}
