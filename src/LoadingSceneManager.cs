using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.WiiU;

public class LoadingSceneManager : MonoBehaviour {
	public TweenAlpha fade;
	GameManager gameManager;
	
	bool animationDone = false;
	bool dontDoAgain = false;
	[SerializeField]
	private TypewriterEffectLoading script;

	// Use this for initialization
	void Start () {
		gameManager = GameManager.Instance;
		// HOME is disabled during loading; MenuManager enables it again on return.
		Core.homeMenuEnabled = false;
		if(gameManager.IsOffTV){
			gameManager.OffTV(false);
			Debug.Log("Off TV enabled, all to Gamepad!");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Runs once after the first fade completion, because fadeDone ignores later calls.
		if(animationDone){
			animationDone = false;
			Resources.UnloadUnusedAssets();
		}

		//Cuando termine de cargar, cargar la escena para jugar
		if(script.Done && !IsInvoking("ChangeLevel")){
			// Queued once; Done stays true until the scene changes.
			Invoke("ChangeLevel", 0.1f);
		}
	}

	void ChangeLevel(){
		Debug.Log("Loaded, changing scene to: " + gameManager.NextScene);
		SceneManager.LoadScene(gameManager.NextScene);
	}

	public void fadeDone(){
		if(dontDoAgain != true){
			dontDoAgain = true;
			animationDone = true;
		}
	}
}
