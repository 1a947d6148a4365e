/*
 * Holds the game's progress and session state in one MonoBehaviour, reached through the lazy
 * Instance accessor, which finds a GameMaster already in the scene or builds a persistent
 * GameObject carrying this class and a Leaderboard. Awake fills defaults for cup unlocks, best
 * times, championship seasons, car stats, two-player data and volumes, and then hands loading to
 * PlayerProgression.LoadData. UpdateData copies the unlock level, completion flag and best times
 * onto GameManager; DeleteLocalData, UnlockAll and LoadPCData call it after they change those
 * values. Cup unlocks and best times live in PlayerPrefs keys, and the methods that write them
 * then call PlayerProgression.SaveData. Most remaining members are properties over public fields,
 * so either name reaches the same storage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Other code reaches this component through Instance rather than by reference, so every caller
/// shares the one cached object once Instance has resolved it.
/// </summary>
public class GameMaster : MonoBehaviour
{

    private bool _debug = false; 				// For debugging purposes
    private bool _uniqueScene = false; 			// Activates a unique scene (for example when the game has been downloaded)
    private bool _useNormalBrake = false; 		// The cars uses Normal Brake

    /// <summary>
    /// Being public, this field shows in the Inspector, but Awake overwrites it with F1 each time
    /// it runs, and ResetGame uses it to choose which loading scene to open.
    /// </summary>
    public GameType gameType;
    public enum ChampionType{Traditional,LastRace,LastRaceInverted,AlwaysLast}
    private ChampionType _championTypeSelect = ChampionType.Traditional;
    /// <summary>
    /// Three render-path choices; Awake sets FORWARD again even though the field initializer
    /// already holds it.
    /// </summary>
    public enum CameraRenderPath{DEFERRED,FORWARD,VERTEX}
    private CameraRenderPath _cameraRenderPath = CameraRenderPath.FORWARD;
    /// <summary>
    /// Static backing store for Instance, so once set it survives scene loads and every caller sees
    /// the same component.
    /// </summary>
    private static GameMaster _instance = null;

    /// <summary>
    /// Target frame rate that Awake applies; the comparison there writes
    /// Application.targetFrameRate only when the engine value differs.
    /// </summary>
    private int frameRate = 30;


    /// <summary>
    /// The first read searches the loaded scenes, and only if none holds a GameMaster does it build
    /// one; later reads return the cached reference without searching.
    /// </summary>
    public static GameMaster Instance
    {
        get
        {
            if (_instance == null)
            {
                // Try to find the GameMaster in the Scene
                _instance = FindObjectOfType(typeof(GameMaster)) as GameMaster;

                // If it is still null, create a new Instance
                if (_instance == null)
                {
                    GameObject obj = new GameObject("GameMaster");
                    // AddComponent runs this component's Awake immediately, so the defaults and
                    // PlayerProgression.LoadData have already run before DontDestroyOnLoad and the
                    // Leaderboard are added below.
                    _instance = obj.AddComponent(typeof(GameMaster)) as GameMaster;
                    // Keeps the built object across scene loads. A GameMaster found by the search
                    // above is not marked on this path, so its lifetime follows its own scene
                    // unless something else marks it.
                    UnityEngine.Object.DontDestroyOnLoad(_instance.gameObject);

                    // create leaderboard
                    _instance.gameObject.AddComponent<Leaderboard>();

                }
            }

            return _instance;
        }
    }


    /// <summary>
    /// Field initializers run before this body, so _circuitOrder and _circuitPoints (20 entries
    /// each) already exist when the loops below clear them. The values set here are defaults, and
    /// LoadData runs last so stored progress can replace them. The engine allows its API only from
    /// Awake on, not in a component's constructor.
    /// </summary>
    void Awake()
    {

        // Uses frameRate while it still holds its initializer value of 30, since the reassignment
        // further down comes after this check.
        if(Application.targetFrameRate!=frameRate)
        {
            Application.targetFrameRate = frameRate;
        }

        // get access to the game manager
        gameManager = GameManager.Instance;

        // debug logs initialization complete
        OnScreenLog.Add("GameMaster: references initialization complete");

        // define the game type
        gameType = GameType.F1;

        // select if is not debugging & activate unique scene
        _debug = false;
        // These flags are written again here even though their initializers hold the same values,
        // so editing only an initializer does not change what the game uses after Awake.
        _uniqueScene = false;
        _championTypeSelect = ChampionType.Traditional;
        _cameraRenderPath = CameraRenderPath.FORWARD;
        // Runs after the frame-rate check above, so changing this number alone does not alter the
        // target rate set during this Awake.
        frameRate = 30;

        // used brake
        switch(gameType)
        {
            case GameType.OR:
                break;
                
            // gameType was set to F1 a few lines above, so in Awake this case is the one taken and
            // useNormalBrake becomes true; the OR and default cases leave it at false.
            case GameType.F1:
                _useNormalBrake = true;
                break;
                
            default:
                break;
                
        }

        // debug log values inizialitation complete
        OnScreenLog.Add("GameMaster: values initialization complete");

        // time trials difficulty mode
        _lastUnlock = 0;

        // Complete all circuits
        _allWin = false;

        // best times
        _timeTrial = new float[10]; 
        // Ten best-time slots, read by LoadPCData from the keys New_HighScore-0 through
        // New_HighScore-9. A 0 marks an empty slot, the same default LoadPCData uses for a missing
        // key.
        for (int i = 0; i < _timeTrial.Length; i++)
        {
            _timeTrial[i] = 0;
        }
        _traveledDistance = 0f;

        // master
        _raceCircuit = 0;
        // Cleared here and by ResetGame but not by ResetMasterCup, so this value survives a cup
        // reset.
        _lastUnlockedCircuit = 0;
        // Sessions count from 1 while circuit indices count from 0; both cup-reset methods restore
        // these same starting values.
        _championshipSession = 1;
        _isTraining = false;
        _previousStanding = 0;

        // circuits
        for (int i = 0; i < _circuitOrder.Length; i++)
        {
            // These loops zero the existing 20-entry arrays in place rather than allocating new
            // ones, so code already holding the array from circuitOrder or circuitPoints sees the
            // cleared values.
            _circuitOrder[i] = 0;
        }
        for (int i = 0; i < _circuitPoints.Length; i++)
        {
            _circuitPoints[i] = 0;
        }

        // character
        _carMaxSpeed = new int[4];
        _carAcceleration = new int[4]; 
        _carBrake = new int[4];
        _carKers = new int[4];
        _carDrag = new int[4];
        _carTraction = new int[4];
        for (int i = 0; i < _carMaxSpeed.Length; i++)
        {
            // Every car index starts each stat at 5 except traction, which starts at 1;
            // DeleteLocalData refills the arrays with the same numbers.
            _carMaxSpeed[i] = 5;
            _carAcceleration[i] = 5;
            _carBrake[i] = 5;
            _carKers[i] = 5;
            _carDrag[i] = 5;
            _carTraction[i] = 1;
        }
        // The saveCar values are a single set kept apart from the four-entry arrays: points start
        // at 0 and each stat at 1.
        _saveCarPoints = 0;
        _saveCarMaxSpeed = 1;
        _saveCarAcceleration = 1;
        _saveCarBrake = 1;
        _saveCarKers = 1;
        _saveCarDrag = 1;
        _saveCarTraction = 1;

        // time trial
        _timeTrial1 = new float[3];
        // Ten three-entry time arrays plus the current-run and difference arrays, all zeros; fresh
        // arrays replace whatever callers assigned through the properties.
        _timeTrial2 = new float[3];
        _timeTrial3 = new float[3];
        _timeTrial4 = new float[3];
        _timeTrial5 = new float[3];
        _timeTrial6 = new float[3];
        _timeTrial7 = new float[3];
        _timeTrial8 = new float[3];
        _timeTrial9 = new float[3];
        _timeTrial10 = new float[3];
        _timelTrialActual = new float[3];
        _timeTrialDifference = new float[3];

        // 2 player master
        _raceCircuit1 = 0;
        // The two-player season has its own fields, so playing or resetting it leaves the
        // one-player season untouched.
        _championshipSession1 = 1;
        _isTraining1 = false;
        _previousStanding1 = 0;
        for (int i = 0; i < _circuitOrder1.Length; i++)
        {
            _circuitOrder1[i] = 0;
        }
        for (int i = 0; i < _circuitPoints1.Length; i++)
        {
            _circuitPoints1[i] = 0;
        }

        // 2 player character
        _saveCarPoints1 = 0;
        // Both two-player cars start from the same values as the one-player set: 0 points and 1
        // for each stat.
        _saveCarMaxSpeed1 = 1;
        _saveCarAcceleration1 = 1;
        _saveCarBrake1 = 1;
        _saveCarKers1 = 1;
        _saveCarDrag1 = 1;
        _saveCarTraction1 = 1;
        _saveCarPoints2 = 0;
        _saveCarMaxSpeed2 = 1;
        _saveCarAcceleration2 = 1;
        _saveCarBrake2 = 1;
        _saveCarKers2 = 1;
        _saveCarDrag2 = 1;
        _saveCarTraction2 = 1;

        // race end
        _finishedRace = false;
        _finishedRace2 = false;

        // 2 Player
        _twoPlayers = false;

        // others
        cameraUsedSlots = 0;

        // default volume
        _musicVolume = 0.5f;
        _effectsVolume = 0.5625f;

        // final position
        finalPosition = 0;
        finalPosition2 = 0; 

        // LoadData must stay last in Awake. Moving it earlier would let the defaults
        // above overwrite the loaded progress.
        LoadData();

    }

    public void CallResetGame()
    {
    }


    // reset the game to the initial state
    private void ResetGame()
    {
        // time scale control
        Time.timeScale = 1;

        // time trials difficulty mode
        _lastUnlock = 0;

        // Complete all circuits
        _allWin = false;

        // best times
        _timeTrial = new float[10]; 
        // ResetGame first sets Time.timeScale back to 1 so a reset from a paused or slowed state
        // runs at normal speed, then repeats Awake's defaults before the controller, leaderboard
        // and scene steps below.
        for (int i = 0; i < _timeTrial.Length; i++)
        {
            _timeTrial[i] = 0;
        }
        _traveledDistance = 0f;

        // master
        _raceCircuit = 0;
        _lastUnlockedCircuit = 0;
        _championshipSession = 1;
        _isTraining = false;
        _previousStanding = 0;

        // circuits
        for (int i = 0; i < _circuitOrder.Length; i++)
        {
            _circuitOrder[i] = 0;
        }
        for (int i = 0; i < _circuitPoints.Length; i++)
        {
            _circuitPoints[i] = 0;
        }

        // character
        _carMaxSpeed = new int[4];
        _carAcceleration = new int[4]; 
        _carBrake = new int[4];
        _carKers = new int[4];
        _carDrag = new int[4];
        _carTraction = new int[4];
        _saveCarPoints = 0;
        _saveCarMaxSpeed = 1;
        _saveCarAcceleration = 1;
        _saveCarBrake = 1;
        _saveCarKers = 1;
        _saveCarDrag = 1;
        _saveCarTraction = 1;

        // time trial
        _timeTrial1 = new float[3];
        _timeTrial2 = new float[3];
        _timeTrial3 = new float[3];
        _timeTrial4 = new float[3];
        _timeTrial5 = new float[3];
        _timeTrial6 = new float[3];
        _timeTrial7 = new float[3];
        _timeTrial8 = new float[3];
        _timeTrial9 = new float[3];
        _timeTrial10 = new float[3];
        _timelTrialActual = new float[3];
        _timeTrialDifference = new float[3];

        // 2 player master
        _raceCircuit1 = 0;
        _championshipSession1 = 1;
        _isTraining1 = false;
        _previousStanding1 = 0;
        for (int i = 0; i < _circuitOrder1.Length; i++)
        {
            _circuitOrder1[i] = 0;
        }
        for (int i = 0; i < _circuitPoints1.Length; i++)
        {
            _circuitPoints1[i] = 0;
        }

        // 2 player character
        _saveCarPoints1 = 0;
        _saveCarMaxSpeed1 = 1;
        _saveCarAcceleration1 = 1;
        _saveCarBrake1 = 1;
        _saveCarKers1 = 1;
        _saveCarDrag1 = 1;
        _saveCarTraction1 = 1;
        _saveCarPoints2 = 0;
        _saveCarMaxSpeed2 = 1;
        _saveCarAcceleration2 = 1;
        _saveCarBrake2 = 1;
        _saveCarKers2 = 1;
        _saveCarDrag2 = 1;
        _saveCarTraction2 = 1;

        // race end
        _finishedRace = false;
        _finishedRace2 = false;

        // 2 Player
        _twoPlayers = false;

        // others
        cameraUsedSlots = 0;

        // default volume
        _musicVolume = 0.5f;
        _effectsVolume = 0.5625f;

        // final position
        finalPosition = 0;
        finalPosition2 = 0;

        // default pending
        _pending = false;
        // _enablePending gets its array only here, because it has no initializer; enablePending
        // returns null until ResetGame has run. The eight flags all start false.
        _enablePending = new bool[8];
        for(int i=0;i<_enablePending.Length;i++)
        {
            _enablePending[i] = false;
        }


        // Disable all controlers
        for (int i = 1; i <= 8; i++)
        {
            // PLAYER 1
            if ( gameManager.GetController(i) != null  )
            {
                // Controller slots are numbered 1 through 8, and a slot is unassigned only when
                // GetController reports something in it.
                gameManager.UnassignController(i);
            }
        }
        OnScreenLog.Add("GameMaster: controller reset succesful");

        // Reads the Leaderboard from _instance's GameObject, which relies on one being attached;
        // Instance adds one when it builds the object itself.
        _instance.gameObject.GetComponent<Leaderboard>().ResetLeaderboard();

        // reset static classes
        PlayerProgression.ResetPlayerProgression();

        OnScreenLog.Add("GameMaster: storage classes reset successful");

        // delete local variables
        DeleteLocalData();

        // ready for new game
        GameManager.Instance.NextScene = "MainScene";
        // Set after DeleteLocalData and before the level load below, so these values are already
        // in place when the loading scene starts.
        GameManager.Instance.ActiveMenu = "Main Screen";
        
        OnScreenLog.Add("GameMaster: game reset completed");

        // An F1 game opens its own loading scene; every other game type opens LoadingScene.
        Application.LoadLevel( Instance.gameType == GameType.F1 ? "F1LoadingScene" : "LoadingScene" );

    }

    /// <summary>
    /// Clears unlocks, best times, car stats, time-trial arrays and finish positions in memory, and
    /// leaves championship seasons, two-player data, volumes and PlayerPrefs as they are. It ends
    /// with UpdateData so GameManager's copies match the cleared values.
    /// </summary>
    public void DeleteLocalData()
    {
        OnScreenLog.Add("GameMaster: local data deleted from GameMaster and GameManager");

        // time trials difficulty mode
        _lastUnlock = 0;

        // Complete all circuits
        _allWin = false;

        // best times
        _timeTrial = new float[10]; 
        for (int i = 0; i < _timeTrial.Length; i++)
        {
            _timeTrial[i] = 0;
        }
        _traveledDistance = 0f;

        // character
        _carMaxSpeed = new int[4];
        _carAcceleration = new int[4]; 
        _carBrake = new int[4];
        _carKers = new int[4];
        _carDrag = new int[4];
        _carTraction = new int[4];
        // Refills the four-entry stat arrays with Awake's values: 5 for each stat and 1 for
        // traction.
        for (int i = 0; i < _carMaxSpeed.Length; i++)
        {
            _carMaxSpeed[i] = 5;
            _carAcceleration[i] = 5;
            _carBrake[i] = 5;
            _carKers[i] = 5;
            _carDrag[i] = 5;
            _carTraction[i] = 1;
        }
        _saveCarPoints = 0;
        _saveCarMaxSpeed = 1;
        _saveCarAcceleration = 1;
        _saveCarBrake = 1;
        _saveCarKers = 1;
        _saveCarDrag = 1;
        _saveCarTraction = 1;

        // time trial
        _timeTrial1 = new float[3];
        _timeTrial2 = new float[3];
        _timeTrial3 = new float[3];
        _timeTrial4 = new float[3];
        _timeTrial5 = new float[3];
        _timeTrial6 = new float[3];
        _timeTrial7 = new float[3];
        _timeTrial8 = new float[3];
        _timeTrial9 = new float[3];
        _timeTrial10 = new float[3];


        // others
        cameraUsedSlots = 0;

        // final position
        finalPosition = 0;
        finalPosition2 = 0;

        // update data
        UpdateData();
    }

    public void UnlockAll()
    {
        OnScreenLog.Add("GameMaster: unlocking all progress (not calling save, so you need to complete something to save");
        // 4 is the highest cup index, the one CheckCup maps to Speedy.
        _lastUnlock = 4;
        _allWin = true;
        // UpdateData only copies the values to GameManager; no PlayerPrefs cup flag is written
        // here.
        UpdateData();
    }

    // reset race cup
    public void ResetMasterCup()
    {
        // master
        _raceCircuit = 0;
        // Clears only the one-player season position, session and standing; cup unlocks,
        // _lastUnlockedCircuit and _isTraining keep their values.
        _championshipSession = 1;
        _previousStanding = 0;

        // circuits
        for (int i = 0; i < _circuitOrder.Length; i++)
        {
            _circuitOrder[i] = 0;
        }
        for (int i = 0; i < _circuitPoints.Length; i++)
        {
            _circuitPoints[i] = 0;
        }
        
        Debug.Log("GameMaster: master data reset (unlocks no)");

    }

    // 2 player reset race cup
    public void Reset2PlayersMasterCup()
    {
        // 2 player master
        _raceCircuit1 = 0;
        _championshipSession1 = 1;
        _previousStanding1 = 0;
        // The two-player reset clears both players' previous standings, while ResetMasterCup has
        // only the one.
        _previousStanding2 = 0;

        // circuits
        for (int i = 0; i < _circuitOrder1.Length; i++)
        {
            _circuitOrder1[i] = 0;
        }
        for (int i = 0; i < _circuitPoints1.Length; i++)
        {
            _circuitPoints1[i] = 0;
        }
        
        Debug.Log("GameMaster: master data reset (unlocks no)");
    }

    /// <summary>
    /// Copies the in-memory unlock level, completion flag and best times onto GameManager, asks it
    /// to recompute difficulty, and then logs the cup name.
    /// </summary>
    public void UpdateData()
    {

        OnScreenLog.Add("GameMaster: local data updated from  and GameManagerGameMaster"); 

        // update GameManager data
        gameManager.LastUnlock = (Difficulty)(_lastUnlock);
        // gameManager is the GameManager.Instance cached in Awake, so this must run after Awake.
        // LastUnlock gets the index cast to Difficulty and LastUnlockInt the raw index: an index
        // of 2 gives Difficulty value 2 and the int 2.
        gameManager.LastUnlockInt = _lastUnlock;
        gameManager.AllWin = _allWin;
        gameManager.HighScore = _timeTrial;  

        // Runs after the three values above are set, so GameManager recomputes from the new unlock
        // level.
        gameManager.UpdateDifficulty();

        string lastCup = string.Empty;

        // Same index-to-name mapping as CheckCup and UnlockCup; an index outside 0 to 4 leaves the
        // name off the log line.
        switch (_lastUnlock)
        {
            case 0: 
            lastCup = "Easy"; 
            break;
            
            case 1: 
            lastCup = "Normal"; 
            break;
            
            case 2: 
            lastCup = "Hard"; 
            break;
            
            case 3: 
            lastCup = "Very Hard";
            break;

            case 4:
            lastCup = "Speedy";
            break;
        }
        OnScreenLog.Add("GameMaster: game manager data updated from game master. Last cup unlocked: " + lastCup);

    }

    /// <summary>
    /// Cup indices 0 to 4 map to the PlayerPrefs keys "Easy" through "Speedy". A cup counts as
    /// unlocked when its stored flag is 1; cup 0 always passes.
    /// </summary>
    public bool CheckCup(int cup)
    {
        bool goCup = false;
        
        // define cup
        string cupS = string.Empty;
        
        switch (cup)
        {
            case 0: 
            cupS = "Easy"; 
            break;
            
            case 1: 
            cupS = "Normal"; 
            break;
            
            case 2: 
            cupS = "Hard"; 
            break;
            
            case 3: 
            cupS = "Very Hard";
            break;

            case 4:
            cupS = "Speedy";
            break;
        }

        // The short-circuit returns true for cup 0 without reading PlayerPrefs. For cup 2 the key
        // is Hard, and a key never written reads as 0, so that cup stays locked until UnlockCup
        // stores 1.
        if (cup == 0 || PlayerPrefs.GetInt(cupS) == 1)
        {
            Debug.Log("GameMaster: checking if " + cupS + " cup is unlocked. Result: true");
            goCup = true;
        }
        else
        {
            Debug.Log("GameMaster: checking if " + cupS + " cup is unlocked. Result: false");
            goCup = false;
        }
        return goCup;
    }

    /// <summary>
    /// Raises the in-memory unlock level when cup is higher, sets the cup's PlayerPrefs flag to 1
    /// when it is not already 1, and calls SavePlayerPrefs on every path.
    /// </summary>
    public bool UnlockCup(int cup)
    {
        OnScreenLog.Add("GameMaster: unlock cup method called succesful");
        bool savePlayerPrefs = false;
        
        // define cup
        string cupS = string.Empty;
        
        switch (cup)
        {
            case 0: 
            cupS = "Easy"; 
            break;
            
            case 1: 
            cupS = "Normal"; 
            break;
            
            case 2: 
            cupS = "Hard"; 
            break;
            
            case 3: 
            cupS = "Very Hard";
            break;

            case 4:
            cupS = "Speedy";
            break;
        }
        
        
        // check if the cup has to be unlocked
        if (_lastUnlock < cup)
        {
            savePlayerPrefs = true;
            
            // _lastUnlock only moves upward here: with _lastUnlock at 3, UnlockCup(1) leaves it at
            // 3.
            _lastUnlock = cup;
            OnScreenLog.Add("GameMaster: last unlocked cup set to: " + cupS);
        }
        else
        {
            savePlayerPrefs = false;
            OnScreenLog.Add("GameMaster: no need to unlock because you want to unlock cup: " + cup + " and last unlocked cup is: " + _lastUnlock);

        }
        
        // check always to update the value
        if(PlayerPrefs.GetInt(cupS)!=1)
        {
            savePlayerPrefs = true;
            PlayerPrefs.SetInt(cupS,1);
            OnScreenLog.Add("GameMaster: saved cup " + cupS + " to unlocked"); 

        }
        else
        {
            // The result depends on the flag check alone and overwrites the earlier value. With
            // _lastUnlock 1 and Very Hard already stored as 1, UnlockCup(3) raises _lastUnlock to
            // 3 and returns false.
            savePlayerPrefs = false;
        }

        // Runs whether or not anything changed, so every call to UnlockCup triggers a save.
        SavePlayerPrefs();
        return savePlayerPrefs;

    }

    public void UnlockNoCup(int cup)
    {
        // Sets the completion flag and saves, but does not call UpdateData, so GameManager.AllWin
        // keeps its old value until the next UpdateData.
        _allWin = true;
        OnScreenLog.Add("GameMaster: all cups completed");
        SavePlayerPrefs();
    }

    // get the high scores saved on playerprefs
    public float GetHighScore(int cup)
    {
        float highScore = 0;
        // The key is New_HighScore- followed by the cup index, so cup 3 reads New_HighScore-3; 0
        // means no time has been stored.
        highScore = PlayerPrefs.GetFloat("New_HighScore-" + cup, 0);
        OnScreenLog.Add("GameMaster: loading high score: "+ highScore + " for cup " + cup);

        return highScore;
    }

    public float GetLastUploadedHighScore(int cup)
    {
        // A separate key family keeps the last uploaded time apart from the local best, and also
        // reads 0 when none is stored.
        return PlayerPrefs.GetFloat("New_LU-HighScore-" + cup, 0);
    }

    // set the high score on playerprefs
    public void SetHighScore(int cup, float highScore)
    {
        OnScreenLog.Add("SetHighScore called");

        // The lower time wins: with 62.5 stored, 60.1 is written and 65.0 is not. A stored 0
        // counts as empty, so the first time for a cup is always written. GetHighScore may run up
        // to three times here, logging each read.
        if (GetHighScore(cup) > highScore || GetHighScore(cup) == 0)
        {
            PlayerPrefs.SetFloat("New_HighScore-"+cup,highScore);
            SavePlayerPrefs();
        }
        else
        {
            OnScreenLog.Add("GameMaster: es peor este tiempo que el anterior" + GetHighScore(cup));
        }
    }

    public void SetHighScoreToLeaderboard(int difficulty, float highScore)
    {
        if (highScore > 0)
        {
        }

        // Passes the time to SendTrialTime for the given difficulty and then saves, whatever value
        // highScore has.
        SendTrialTime(difficulty, highScore);
        SavePlayerPrefs();
    }

    public void SetLastUploadedHighScore(int cup, float value)
    {
        // Writes the uploaded-time key for this cup and saves at once.
        PlayerPrefs.SetFloat("New_LU-HighScore-"+cup,value);
        SavePlayerPrefs();
    }

    public void SaveData()
    {
        OnScreenLog.Add("GameMaster: forcing to save data");
        SavePlayerPrefs();
    }

    private void SavePlayerPrefs()
    {
        // UnlockCup, UnlockNoCup, SetHighScore, SetHighScoreToLeaderboard,
        // SetLastUploadedHighScore and SaveData all call this, so each of them hands its save to
        // PlayerProgression.SaveData.
        PlayerProgression.SaveData();
    }

    /// <summary>
    /// Rebuilds the unlock level and the ten best times from PlayerPrefs, then copies them to
    /// GameManager through UpdateData.
    /// </summary>
    public void LoadPCData()
    {

        // The checks run from Easy upward and each match overwrites the previous one, so the
        // highest stored flag wins: with Easy and Hard set, the result is 2. If no flag is set,
        // _lastUnlock keeps its current value.
        if (PlayerPrefs.GetInt("Easy") == 1)
        {
            _lastUnlock = 0;
        }
        if (PlayerPrefs.GetInt("Normal") == 1)
        {
            _lastUnlock = 1;
        }
        if (PlayerPrefs.GetInt("Hard") == 1)
        {
            _lastUnlock = 2;
        }
        if (PlayerPrefs.GetInt("Very Hard") == 1)
        {
            _lastUnlock = 3;
        }
        if (PlayerPrefs.GetInt("Speedy") == 1)
        {
            _lastUnlock = 4;
        }

        // load High Scores
        for (int i = 0; i < _timeTrial.Length; i++)
        {
            // Fills the existing array by index, so the number of keys read follows _timeTrial's
            // length; missing keys give 0.
            _timeTrial[i] = PlayerPrefs.GetFloat("New_HighScore-" + i, 0);
        }

        // update the PCS
        UpdateData();
    }

    /// <summary>
    /// Delegates to PlayerProgression.LoadData; this class reads nothing itself on this path.
    /// </summary>
    public void LoadData()
    {
        // call the new game Progression; 
        PlayerProgression.LoadData();
    }


    public void SendTrialTime(int difficulty, float time)
    {

    }

    public void SetVolume(float volume)
    {
        // Stores the value as given, with no clamping; the musicVolume property writes the same
        // field.
        _musicVolume = volume;
    }

    public void SetEffects(float volume)
    {
        // Same as SetVolume, but for the effects field that effectsVolume also reaches.
        _effectsVolume = volume;
    }


    public bool debug
    {
        get
        {
            return _debug;
        }
    }

    public bool uniqueScene
    {
        get
        {
            return _uniqueScene;
        }
    }

    public bool useNormalBrake
    {
        get
        {
            return _useNormalBrake;
        }
    }

    /// <summary>
    /// Unlike debug, uniqueScene and useNormalBrake, this value has a setter, so it can change
    /// after Awake sets FORWARD.
    /// </summary>
    public CameraRenderPath cameraRenderPath
    {
        get
        {
            return _cameraRenderPath;
        }
        set
        {
            _cameraRenderPath = value;
        }
    }

    /// <summary>
    /// Returns the live array, so callers can change individual flags; it is null until ResetGame
    /// allocates it.
    /// </summary>
    public bool[] enablePending
    {
        get
        {
            return _enablePending;
        }
    }

    public int playerJoystick
    {
        get
        {
            return _playerJoystick;
        }
        set
        {
            _playerJoystick = value;
        }
    }
    /// <summary>
    /// A cup index from 0 to 4 in CheckCup's mapping. The setter does no range check and does not
    /// call UpdateData, so GameManager keeps its old copy until UpdateData runs.
    /// </summary>
    public int lastUnlock
    {
        get
        {
            return _lastUnlock;
        }
        set
        {
            _lastUnlock = value;
        }
    }
    public bool allWin
    {
        get
        {
            return _allWin;
        }
        set
        {
            _allWin = value;
        }
    }
    /// <summary>
    /// Replacing this array changes what LoadPCData fills and what UpdateData passes to
    /// GameManager; an array shorter than ten makes LoadPCData read fewer keys.
    /// </summary>
    public float[] timeTrial
    {
        get
        {
            return _timeTrial;
        }
        set
        {
            _timeTrial = value;
        }
    }

    public int raceCircuit
    {
        get
        {
            return _raceCircuit;
        }
        set
        {
            _raceCircuit = value;
        }
    }
    public int lastUnlockedCircuit
    {
        get
        {
            return _lastUnlockedCircuit;
        }
        set
        {
            _lastUnlockedCircuit = value;
        }
    }

    public int championshipSession
    {
        get
        {
            return _championshipSession;
        }
        set
        {
            _championshipSession = value;
        }
    }
    /// <summary>
    /// Assigning a new array here changes which array the reset loops clear, and those loops follow
    /// its length.
    /// </summary>
    public int[] circuitOrder
    {
        get
        {
            return _circuitOrder;
        }
        set
        {
            _circuitOrder = value;
        }
    }
    public int[] circuitPoints
    {
        get
        {
            return _circuitPoints;
        }
        set
        {
            _circuitPoints = value;
        }
    }
    public bool isTraining
    {
        get
        {
            return _isTraining;
        }
        set
        {
            _isTraining = value;
        }
    }
    public int previousStanding
    {
        get
        {
            return _previousStanding;
        }
        set
        {
            _previousStanding = value;
        }
    }

    // character
    public int[] carMaxSpeed
    {
        // Each stat property returns the array itself, so writing carMaxSpeed[i] changes the
        // stored stat directly.
        get
        {
            return _carMaxSpeed;
        }
        set
        {
            _carMaxSpeed = value;
        }
    }
    public int[] carAcceleration
    {
        get
        {
            return _carAcceleration;
        }
        set
        {
            _carAcceleration = value;
        }
    }
    public int[] carBrake
    {
        get
        {
            return _carBrake;
        }
        set
        {
            _carBrake = value;
        }
    }
    public int[] carKers
    {
        get
        {
            return _carKers;
        }
        set
        {
            _carKers = value;
        }
    }
    public int[] carDrag
    {
        get
        {
            return _carDrag;
        }
        set
        {
            _carDrag = value;
        }
    }
    public int[] carTraction
    {
        get
        {
            return _carTraction;
        }
        set
        {
            _carTraction = value;
        }
    }

    public int saveCarPoints
    {
        get
        {
            return _saveCarPoints;
        }
        set
        {
            // These single-value setters store whatever they are given, with no range check.
            _saveCarPoints = value;
        }
    }
    public int saveCarMaxSpeed
    {
        get
        {
            return _saveCarMaxSpeed;
        }
        set
        {
            _saveCarMaxSpeed = value;
        }
    }
    public int saveCarAcceleration
    {
        get
        {
            return _saveCarAcceleration;
        }
        set
        {
            _saveCarAcceleration = value;
        }
    }
    public int saveCarBrake
    {
        get
        {
            return _saveCarBrake;
        }
        set
        {
            _saveCarBrake = value;
        }
    }
    public int saveCarKers
    {
        get
        {
            return _saveCarKers;
        }
        set
        {
            _saveCarKers = value;
        }
    }
    public int saveCarDrag
    {
        get
        {
            return _saveCarDrag;
        }
        set
        {
            _saveCarDrag = value;
        }
    }
    public int saveCarTraction
    {
        get
        {
            return _saveCarTraction;
        }
        set
        {
            _saveCarTraction = value;
        }
    }

    // time trials
    public float[] timeTrial1
    {
        // Each of the ten time-trial properties hands out its three-entry array itself, so element
        // writes go straight into the stored data.
        get
        {
            return _timeTrial1;
        }
        set
        {
            _timeTrial1 = value;
        }
    }
    public float[] timeTrial2
    {
        get
        {
            return _timeTrial2;
        }
        set
        {
            _timeTrial2 = value;
        }
    }
    public float[] timeTrial3
    {
        get
        {
            return _timeTrial3;
        }
        set
        {
            _timeTrial3 = value;
        }
    }
    public float[] timeTrial4
    {
        get
        {
            return _timeTrial4;
        }
        set
        {
            _timeTrial4 = value;
        }
    }
    public float[] timeTrial5
    {
        get
        {
            return _timeTrial5;
        }
        set
        {
            _timeTrial5 = value;
        }
    }
    public float[] timeTrial6
    {
        get
        {
            return _timeTrial6;
        }
        set
        {
            _timeTrial6 = value;
        }
    }
    public float[] timeTrial7
    {
        get
        {
            return _timeTrial7;
        }
        set
        {
            _timeTrial7 = value;
        }
    }
    public float[] timeTrial8
    {
        get
        {
            return _timeTrial8;
        }
        set
        {
            _timeTrial8 = value;
        }
    }
    public float[] timeTrial9
    {
        get
        {
            return _timeTrial9;
        }
        set
        {
            _timeTrial9 = value;
        }
    }
    public float[] timeTrial10
    {
        get
        {
            return _timeTrial10;
        }
        set
        {
            _timeTrial10 = value;
        }
    }
 
    public float[] timeTrialActual
    {
        get
        {
            // Reads and writes the field spelled _timelTrialActual.
            return _timelTrialActual;
        }
        set
        {
            _timelTrialActual = value;
        }
    }

    public float[] timeTrialDifference
    {
        get
        {
            return _timeTrialDifference;
        }
        set
        {
            _timeTrialDifference = value;
        }
    }

    // race end
    public bool finishedRace
    {
        get
        {
            // finishedRace and finishedRace2 are cleared to false by Awake and ResetGame, and by
            // nothing else in this class.
            return _finishedRace;
        }
        set
        {
            _finishedRace = value;
        }
    }
    public bool finishedRace2
    {
        get
        {
            return _finishedRace2;
        }
        set
        {
            _finishedRace2 = value;
        }
    }

    // 2 player race mod
    public int raceCircuit1
    {
        get
        {
            // Two-player counterpart of raceCircuit; Reset2PlayersMasterCup clears it along with
            // the session, order and points below.
            return _raceCircuit1;
        }
        set
        {
            _raceCircuit1 = value;
        }
    }
    public int championshipSession1
    {
        get
        {
            return _championshipSession1;
        }
        set
        {
            _championshipSession1 = value;
        }
    }
    public int[] circuitOrder1
    {
        get
        {
            return _circuitOrder1;
        }
        set
        {
            _circuitOrder1 = value;
        }
    }
    public int[] circuitPoints1
    {
        get
        {
            return _circuitPoints1;
        }
        set
        {
            _circuitPoints1 = value;
        }
    }
    public bool isTraining1
    {
        get
        {
            return _isTraining1;
        }
        set
        {
            _isTraining1 = value;
        }
    }
    public int previousStanding1
    {
        get
        {
            return _previousStanding1;
        }
        set
        {
            _previousStanding1 = value;
        }
    }

    // 2 player character
    public int saveCarPoints1
    {
        get
        {
            return _saveCarPoints1;
        }
        set
        {
            _saveCarPoints1 = value;
        }
    }
    public int saveCarMaxSpeed1
    {
        get
        {
            return _saveCarMaxSpeed1;
        }
        set
        {
            _saveCarMaxSpeed1 = value;
        }
    }
    public int saveCarAcceleration1
    {
        get
        {
            return _saveCarAcceleration1;
        }
        set
        {
            _saveCarAcceleration1 = value;
        }
    }
    public int saveCarBrake1
    {
        get
        {
            return _saveCarBrake1;
        }
        set
        {
            _saveCarBrake1 = value;
        }
    }
    public int saveCarKers1
    {
        get
        {
            return _saveCarKers1;
        }
        set
        {
            _saveCarKers1 = value;
        }
    }
    public int saveCarDrag1
    {
        get
        {
            return _saveCarDrag1;
        }
        set
        {
            _saveCarDrag1 = value;
        }
    }
    public int saveCarTraction1
    {
        get
        {
            return _saveCarTraction1;
        }
        set
        {
            _saveCarTraction1 = value;
        }
    }
    public int previousStanding2
    {
        get
        {
            // Only Reset2PlayersMasterCup clears this; Awake and ResetGame leave it at its
            // initializer or its last assigned value.
            return _previousStanding2;
        }
        set
        {
            _previousStanding2 = value;
        }
    }
    public int saveCarPoints2
    {
        get
        {
            return _saveCarPoints2;
        }
        set
        {
            _saveCarPoints2 = value;
        }
    }
    public int saveCarMaxSpeed2
    {
        get
        {
            return _saveCarMaxSpeed2;
        }
        set
        {
            _saveCarMaxSpeed2 = value;
        }
    }
    public int saveCarAcceleration2
    {
        get
        {
            return _saveCarAcceleration2;
        }
        set
        {
            _saveCarAcceleration2 = value;
        }
    }
    public int saveCarBrake2
    {
        get
        {
            return _saveCarBrake2;
        }
        set
        {
            _saveCarBrake2 = value;
        }
    }
    public int saveCarKers2
    {
        get
        {
            return _saveCarKers2;
        }
        set
        {
            _saveCarKers2 = value;
        }
    }
    public int saveCarDrag2
    {
        get
        {
            return _saveCarDrag2;
        }
        set
        {
            _saveCarDrag2 = value;
        }
    }
    public int saveCarTraction2
    {
        get
        {
            return _saveCarTraction2;
        }
        set
        {
            _saveCarTraction2 = value;
        }
    }

    // 2 players
    public bool TwoPlayers
    {
        get
        {
            // Set to false by Awake and ResetGame.
            return _twoPlayers;
        }
        set
        {
            _twoPlayers = value;
        }
    }


    // volume
    public float musicVolume
    {
        get
        {
            return _musicVolume;
        }
        set
        {
            _musicVolume = value;
        }
    }

    public float effectsVolume
    {
        get
        {
            return _effectsVolume;
        }
        set
        {
            _effectsVolume = value;
        }
    }



    // ------------------------ private variables 

    private GameManager gameManager;
    private bool _firstTime;

    // gameplay
    // ----------- 1 PLAYER

    // Time Trial Mode
    private int _lastUnlock = 0;
    private bool _allWin = false;
    /// <summary>
    /// Awake, ResetGame and DeleteLocalData each replace this with a fresh ten-slot array.
    /// </summary>
    private float[] _timeTrial = new float[10] ;
    private float _traveledDistance = 0f;

    // Championship Race Mode
    public int _raceCircuit = 0;
    public int _lastUnlockedCircuit = 0;
    public int _championshipSession = 1;
    /// <summary>
    /// Twenty entries each; the reset methods keep these arrays and zero their contents.
    /// </summary>
    public int[] _circuitOrder = new int[20];
    public int[] _circuitPoints = new int[20];
    public bool _isTraining = false;
    public int _previousStanding = 0;

    /// <summary>
    /// Public fields with properties over them, so code may write either the field or the property
    /// and reach the same array.
    /// </summary>
    public int[] _carMaxSpeed = new int[4];
    public int[] _carAcceleration = new int[4]; 
    public int[] _carBrake = new int[4];
    public int[] _carKers = new int[4];
    public int[] _carDrag = new int[4];
    public int[] _carTraction = new int[4];  
       

    public int _saveCarPoints = 0;
    public int _saveCarMaxSpeed = 1;
    public int _saveCarAcceleration = 1;
    public int _saveCarBrake = 1;
    public int _saveCarKers = 1;
    public int _saveCarDrag = 1;
    public int _saveCarTraction = 1;

    //TIME TRIALS
    public float[] _timeTrial1 = new float[3]; 
    public float[] _timeTrial2 = new float[3]; 
    public float[] _timeTrial3 = new float[3];
    public float[] _timeTrial4 = new float[3];
    public float[] _timeTrial5 = new float[3]; 
    public float[] _timeTrial6 = new float[3]; 
    public float[] _timeTrial7 = new float[3]; 
    public float[] _timeTrial8 = new float[3];
    public float[] _timeTrial9 = new float[3]; 
    public float[] _timeTrial10 = new float[3];
    /// <summary>
    /// Not reallocated by DeleteLocalData, unlike the ten arrays above; Awake and ResetGame replace
    /// it.
    /// </summary>
    public float[] _timelTrialActual = new float[3];
    public float[] _timeTrialDifference = new float[3];

    private bool _finishedRace = false;
    private bool _finishedRace2 = false;

    // ----------- 2 PLAYERS 

    // Two-player season, with player 1's car
    public int _raceCircuit1 = 0;
    public int _championshipSession1 = 1;
    /// <summary>
    /// Twenty entries each, zeroed in place by Awake, ResetGame and Reset2PlayersMasterCup.
    /// </summary>
    public int[] _circuitOrder1 = new int[20];
    public int[] _circuitPoints1 = new int[20];
    public bool _isTraining1 = false;
    public int _previousStanding1 = 0;
    /// <summary>
    /// Second player's standing; only Reset2PlayersMasterCup resets it.
    /// </summary>
    public int _previousStanding2 = 0;

    public int _saveCarPoints1 = 0;
    public int _saveCarMaxSpeed1 = 1;
    public int _saveCarAcceleration1 = 1;
    public int _saveCarBrake1 = 1;
    public int _saveCarKers1 = 1;
    public int _saveCarDrag1 = 1;
    public int _saveCarTraction1 = 1;

    // Two-player season: player 2's car
    public int _saveCarPoints2 = 0;
    public int _saveCarMaxSpeed2 = 1;
    public int _saveCarAcceleration2 = 1;
    public int _saveCarBrake2 = 1;
    public int _saveCarKers2 = 1;
    public int _saveCarDrag2 = 1;
    public int _saveCarTraction2 = 1;


    private bool _twoPlayers = false;

    /// <summary>
    /// This counter is set to 0 by Awake, ResetGame and DeleteLocalData.
    /// </summary>
    public int cameraUsedSlots = 0;

    // volume
    public float _musicVolume = 0.5f;
    /// <summary>
    /// These initializers match the values Awake and ResetGame assign.
    /// </summary>
    public float _effectsVolume = 0.5625f;

    // others
    private bool _pending = false;
    /// <summary>
    /// No initializer: ResetGame creates the eight-entry array.
    /// </summary>
    private bool[] _enablePending;
    /// <summary>
    /// No reset method touches this; it stays 0 until playerJoystick is set.
    /// </summary>
    private int _playerJoystick;
    /// <summary>
    /// finalPosition and finalPosition2 are zeroed by Awake, ResetGame and DeleteLocalData.
    /// </summary>
    public int finalPosition = 0;
    public int finalPosition2 = 0;
}
