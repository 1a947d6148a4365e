using UnityEngine;

/// <summary>
/// Ranking screen for the current cup's difficulty category: asks to connect if the category was
/// never downloaded, then waits for the download.
/// </summary>
public class LoadingRanking : MonoBehaviour {

	MenuManager menuManager;
	MenuBehaviour menuBehaviour;
	GameManager gameManager;
	public int category;
	bool loadingCanGo;

	public GameObject loadingScreen, messageScreen, infoButtons, errorMessage;
	public UILabel errorText, loadingMessage;

	void OnEnable(){
		if(gameManager == null){
			gameManager = GameManager.Instance;
			menuManager = FindObjectOfType<MenuManager>();
			menuBehaviour = GetComponent<MenuBehaviour>();
		}
		loadingCanGo = false;
		// The category index is the cup difficulty, and it indexes DownloadedCategories, so
		// difficulty must be within that array.
		category = (int)gameManager.Cup.difficulty;
		errorMessage.SetActive(false);
		Debug.Log("Loaded ranking category: " + category);
		if(menuManager.Ranking.DownloadedCategories[category]){
			//Load the ranking
			menuManager.Ranking.LoadRanking(category);
			loadingScreen.SetActive(true);
			// The loading screen stays at least 2.5 s before the result is checked.
			Invoke("LoadingScreenCanGo", 2.5f);
		}else{
			//Show the connect message
			messageScreen.SetActive(true);
			loadingScreen.SetActive(false);
			infoButtons.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
		//Botton confirm
		if(menuManager.Confirm() && !loadingScreen.activeSelf){
			if(messageScreen.activeSelf){
				//Hide message
				messageScreen.SetActive(false);

				//Auxiliar screen, in case someone fast press any button and need to wait
				loadingScreen.SetActive(true);
				Invoke("LoadingScreenCanGo", 2.5f);
				infoButtons.SetActive(false);
				
				//Load the ranking
				menuManager.Ranking.LoadRanking(category);
			}
			
			if(errorMessage.activeSelf){
				menuManager.ChangeMenu(menuBehaviour._lastMenu);
			}
		}
		
		//Button cancel
		if(menuManager.Cancel()){
			if(messageScreen.activeSelf || errorMessage.activeSelf){
				//Exit without connect
				menuManager.ChangeMenu(menuBehaviour._lastMenu);
			}
		}

		//Load screen can go to next menu
		if(loadingScreen.activeSelf && loadingCanGo){
			// A 60 s timeout starts only once the minimum wait is over.
			if(!IsInvoking("SafeExit")){
				Invoke("SafeExit", 60f);
			}
			if(menuManager.Ranking.Finished){
				Debug.Log("Ranking finished");
				loadingCanGo = false;
				// The pending timeout is cancelled before handling the result so it cannot later
				// replace the next menu with the error.
				CancelInvoke("SafeExit");
				if(!menuManager.Ranking.Error){
					// No confirm sound on success.
					menuManager.ChangeMenu(menuBehaviour._nextMenu[0], false);
				}else{
					SafeExit();
				}
			}
		}
	}

	void SafeExit(){
		//If something goes wrong show the error
		loadingScreen.SetActive(false);
		infoButtons.SetActive(true);
		errorMessage.SetActive(true);
		loadingCanGo = false;
	}

	void LoadingScreenCanGo(){
		loadingCanGo = true;
	}
}
