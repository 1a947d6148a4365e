/*
 * Plays the credits, then returns to the main scene of the current game type. Start clears the F1
 * circuit state, sets up four Wii U inputs and starts the audio, including a copy routed to the
 * GamePad. Update watches for a confirm: the first press only reveals the skip button, and later
 * presses fade out and schedule ChangeLevel. ChangeTexture and PostAlpha, re-invoked from Update,
 * cycle the background textures.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	public TweenAlpha skipButton;
	public TweenAlpha fade;
	public float backgroundSpeed = 5.0f;
	public float backgroundFadeSpeed = 1.0f;
	public UITexture[] backgrounds;
	GameManager gameManager;
	GameMaster gameMaster;
	PlayerInput input;
	PlayerInput[] wiiuInputs;
	bool firstPress = false;
	int textureCounter = 0;
	
	AudioSource gpSound;
	void Start() {
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
		switch(gameMaster.gameType) {
		case GameType.OR:
			gameManager.NextScene = "MainScene";
			break;
		case GameType.F1:
			gameManager.NextScene = "F1MainScene";
			if(gameMaster.TwoPlayers) {
				// Circuit order, points and lastPlayersOrder are zeroed for the active mode, so a
				// new F1 cup starts empty.
				for(int i = 0; i < gameMaster.circuitOrder1.Length;i++) {
					gameMaster.circuitOrder1[i] = 0;
				}
				for(int i = 0; i < gameMaster.circuitPoints1.Length; i++) {
					gameMaster.circuitPoints1[i] = 0;
				}
				for(int i = 0; i < gameManager.lastPlayersOrder.Length;i++) {
					gameManager.lastPlayersOrder[i] = 0;
				}
			} else {
				for(int i = 0; i < gameMaster.circuitOrder.Length;i++) {
					gameMaster.circuitOrder[i] = 0;
				}
				for(int i = 0; i < gameMaster.circuitPoints.Length; i++) {
					gameMaster.circuitPoints[i] = 0;
				}
				for(int i = 0; i < gameManager.lastPlayersOrder.Length;i++) {
					gameManager.lastPlayersOrder[i] = 0;
				}
			}
			break;
		}
		AudioListener.volume = 1.0f;
		
		wiiuInputs = new PlayerInput[4];
		// Wii U controllers use joy numbers 2-5.
		for(int i = 2; i < 6;i++) {
			wiiuInputs[i-2] = new PlayerInput(true,i);
		}
		gpSound = gameObject.GetComponent<AudioSource>();
		UnityEngine.WiiU.AudioSourceOutput.Assign (gpSound, UnityEngine.WiiU.AudioOutput.GamePad);
		gpSound.Play();
		
		GetComponent<AudioSource>().Play();
		for(int i = 0; i < backgrounds.Length;i++) {
			// Every background fades over backgroundFadeSpeed seconds.
			backgrounds[i].GetComponent<TweenAlpha>().duration = backgroundFadeSpeed;
		}
	}
	void Update () {
		// While ChangeLevel is pending, both audio sources lose 0.05 volume per frame.
		if(IsInvoking("ChangeLevel")) {
			GetComponent<AudioSource>().volume -= 0.05f;
			gpSound.volume -= 0.05f;
		}
		bool readControllers = false;
		for(int i = 0; i < wiiuInputs.Length; i++) {
			// Once one controller reports a confirm, the remaining ones are not polled that frame.
			if(!readControllers) {
				readControllers = wiiuInputs[i].Confirm();
			}
		}
		if(readControllers) {
			if(!firstPress) {
				Skip();
			} else {
				fade.PlayReverse();
				// The scene loads 0.2 seconds after the fade's duration.
				Invoke("ChangeLevel",fade.duration + 0.2f);
			}
		}
		// Only one ChangeTexture is scheduled at a time, backgroundSpeed seconds ahead.
		if(!IsInvoking("ChangeTexture")) {
			Invoke("ChangeTexture",backgroundSpeed);
		}
	}
	void ChangeTexture() {
		backgrounds[textureCounter].GetComponent<TweenAlpha>().PlayForward();
		// PostAlpha runs after the fade plus half the tween's delay, while textureCounter still
		// points at the same background.
		Invoke("PostAlpha",backgrounds[textureCounter].GetComponent<TweenAlpha>().duration + (backgrounds[textureCounter].GetComponent<TweenAlpha>().delay /2.0f));
	}
	void PostAlpha() {
		// The faded background drops below the others by the array length, then the counter wraps.
		// With 3 backgrounds it goes 0, 1, 2, 0.
		backgrounds[textureCounter].depth -= backgrounds.Length;
		textureCounter++;
		if(textureCounter > (backgrounds.Length -1)) {
			textureCounter = 0;
		}
	}
	void ChangeLevel() {
		Application.LoadLevel(gameManager.NextScene);
	}
	
	public void Skip() {
		firstPress = true;
		skipButton.PlayForward();
	}
}
