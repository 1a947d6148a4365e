/*
 * Central menu controller that owns the menu PlayerInput and tracks the current and previous
 * screens. It gates every input query behind canChange, so no input registers for 0.1 s after a
 * screen change. Start restores the screen named by GameManager.ActiveMenu or shows the initial
 * screen, routes audio for off-TV mode and creates the ranking manager once. LaunchGame fades out
 * and schedules ChangeScene, and while that is pending Update lowers the music volume every frame.
 */
using UnityEngine;
using UnityEngine.WiiU;
using System.Linq;

public class MenuManager : MonoBehaviour {

	public GameObject initialScreen;
	public TweenAlpha fade;
	public AudioClip cursorSound, confirmSound;
	public AudioClip[] readySound, letsGoSound, rockNracing;
	public bool debug;
	public GameObject rankingPrefab;
	public RankingMenu rankMenu;
	public LoadingRanking loadRanking;

	PlayerInput input;
	GameObject prevScreen;
	GameObject actualScreen;
	RankingManager rankingManager;
	GameManager gameManager;
	GameMaster gameMaster;
	AudioSource audioSource;
	
	//Initial variables
	bool detectController = true;
	/// <summary>
	/// Cleared for 0.1 s by ChangeMenu and cleared by LaunchGame with no reset; while it is false,
	/// ChangeMenu and every input method do nothing.
	/// </summary>
	bool canChange = true;
	bool canMove = true;
	/// <summary>
	/// Seconds that a direction hit blocks further direction hits, unless the caller passes ignore.
	/// </summary>
	float moveDelay = .2f;

	//Start
	void Start () {
		//Enable the home menu
		Core.homeMenuEnabled = true;
		
		//Create Inputs
		audioSource = GetComponent<AudioSource>();
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		AudioListener.volume = 1.0f;
		input = new PlayerInput(true, 2);

		if(gameManager.IsOffTV){
			gameManager.OffTV(false);
			Debug.Log("Off TV enabled, all to Gamepad!");
		}

		//Initialize default menu
		fade.gameObject.SetActive(true);
		// A non-empty ActiveMenu resumes that screen; FindScreen falls back to initialScreen when
		// no child screen has that name.
		if(gameManager.ActiveMenu != string.Empty){
			//Go to last menu
			actualScreen = FindScreen(gameManager.ActiveMenu);
			initialScreen.SetActive(false);
			actualScreen.SetActive(true);
			if(!audioSource.isPlaying){
				audioSource.Play();
			}
		}else{
			initialScreen.SetActive(true);
			actualScreen = initialScreen;
			Invoke("InitialSound", 0.5f);
			fade.PlayForward();
		}

		//Reset difference of previousRecord to the time
		gameMaster.timeTrialDifference = new float[3];
		
		//Go back to last menu and play audio
		if(GameObject.Find("Main Screen")){
			Debug.Log("Desactivar audio");
			if(GameManager.Instance.IsOffTV){
				AudioSourceOutput.Assign(audioSource, AudioOutput.GamePad);
			}else{
				AudioSourceOutput.Unassign(audioSource, AudioOutput.GamePad);
			}
			audioSource.Stop();
		}else{
			if(GameManager.Instance.IsOffTV){
				AudioSourceOutput.Assign(audioSource, AudioOutput.GamePad);
			}else{
				AudioSourceOutput.Unassign(audioSource, AudioOutput.GamePad);
			}
			Debug.Log("Activar audio");
			if(!audioSource.isPlaying){
				audioSource.Play();
			}
		}

		//Create ranking manager and config
		//Nunca destruye porque es singleton
		if(gameManager.RankInitialized != true){
			Instantiate(rankingPrefab, Vector3.zero, Quaternion.identity);
			gameManager.RankInitialized = true;
		}
		rankingManager = FindObjectOfType<RankingManager>();
		rankingManager.FirstConfig();
	}

	void InitialSound(){
		// An int Random.Range excludes its upper bound, so any index from 0 to Length - 1 can be
		// picked.
		NGUITools.PlaySound(rockNracing[Random.Range(0, rockNracing.Length)], NGUITools.soundVolume);
	}

	//Update
	void Update () {
		//Decrease the volume
		if(IsInvoking("ChangeScene")){
			//Descender volumen hasta el 0%
			audioSource.volume -= 0.1f;
		}else{
			//Turn OffTV with SELECT
			if(input.Select()){
				gameManager.OffTV(true);
			}
		}
	}

	public GameObject FindScreen(string name){
		// Passing true includes inactive children, so hidden screens are found; the first
		// MenuBehaviour whose object name matches is returned.
		MenuBehaviour[] screens = GetComponentsInChildren<MenuBehaviour>(true);
		for(int i = 0; i < screens.Length; i++){
			if(screens[i].gameObject.name == name){
				Debug.Log(name + " found, activating...");
				return screens[i].gameObject;
			}
		}
		Debug.Log(name + " not found, using default...");
		return initialScreen;
	}

	//Public Functions
	public void ChangeMenu(GameObject screen, bool sound = true){
		if(canChange){
			//Reproducir sonido de confirmación de transición (si)
			if(sound){
				NGUITools.PlaySound(confirmSound, NGUITools.soundVolume * 0.33f);
			}
			
			//Guardar pantalla anterior y cambiar a la siguiente.
			prevScreen = actualScreen;
			actualScreen = screen; 
			// The old screen is hidden before the new one is shown, so passing the current screen
			// leaves it active.
			prevScreen.SetActive(false);
			actualScreen.SetActive(true);

			// Only screens whose names contain CarSelect clear detectController.
			if(actualScreen.name.Contains("CarSelect")){
				//Reset checker
				detectController = false;
			}else{
				detectController = true;
			}
			// This blocks further changes and inputs for 0.1 s, so one confirm press cannot step
			// through several screens.
			canChange = false;
			Invoke("CanChangeAgain", .1f);
		}
	}

	public void LaunchGame(){
		fade.PlayReverse();
		canChange = false;
		NGUITools.PlaySound(letsGoSound[Random.Range(0, letsGoSound.Length)], NGUITools.soundVolume);
		// For example, a 0.5 s fade with a 1.2 s first clip gives a delay of 1.75 s; the delay
		// always uses letsGoSound[0], even when another clip was played.
		Invoke("ChangeScene", fade.duration + letsGoSound[0].length + 0.05f);
	}

	void ChangeScene(){
		//Launch game for Rockie or F1
		Application.LoadLevel(GameMaster.Instance.gameType == GameType.F1 ? "F1LoadingScene" : "LoadingScene");
	}

	//Private Functions
	void CanChangeAgain(){
		canChange = true;
	}

	void CanMoveAgain(){
		canMove = true;
	}

	//Inputs
	public bool Left(bool ignore){
		bool activation = false;
		// A hit needs canChange and, unless ignore is true, canMove. The hit clears canMove for
		// moveDelay seconds, so the next non-ignored hit comes at least 0.2 s later.
		if(canChange){
			if(canMove || ignore){
				activation = input.Left();
				if(activation){
					canMove = false;
					Invoke("CanMoveAgain", moveDelay);
				}
			}
		}
		return activation;
	}

	public bool Right(bool ignore){
		bool activation = false;
		if(canChange){
			if(canMove || ignore){
				activation = input.Right();
				if(activation){
					canMove = false;
					Invoke("CanMoveAgain", moveDelay);
				}
			}
		}
		return activation;
	}

	public bool Up(bool ignore){
		bool activation = false;
		if(canChange){
			if(canMove || ignore){
				activation = input.Up();
				if(activation){
					canMove = false;
					Invoke("CanMoveAgain", moveDelay);
				}
			}
		}
		return activation;
	}
	
	public bool Down(bool ignore){
		bool activation = false;
		if(canChange){
			if(canMove || ignore){
				activation = input.Down();
				if(activation){
					canMove = false;
					Invoke("CanMoveAgain", moveDelay);
				}
			}
		}
		return activation;
	}

	/// <summary>
	/// These button queries are gated only by canChange, not by canMove.
	/// </summary>
	public bool Confirm(){
		if(canChange){
			return input.Confirm();
		}
		return false;
	}
	
	public bool Cancel(){
		if(canChange){
			return input.Cancel();
		}
		return false;
	}

	public bool StartButton(){
		if(canChange){
			return input.Start();
		}
		return false;
	}

	public bool SecondaryButton(){
		if(canChange){
			return input.Secondary();
		}
		return false;
	}

	//Public Gets
	public PlayerInput pInput{get{return input;}}

	//Publics sets and gets (Para poder cambiarlo desde otros scripts y asignar BotMenu a UI[player] de cada jugador)
	public GameObject PrevScreen{
		get{return prevScreen;}
		set{prevScreen = value;}
	}
	
	public GameObject ActualScreen{
		get{return actualScreen;}
		set{actualScreen = value;}
	}
	
	public RankingManager Ranking{get{return rankingManager;}}
}
