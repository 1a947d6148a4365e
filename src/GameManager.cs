/*
 * Holds one ScriptableObject that carries race settings between scenes: player count, laps, cars,
 * controllers, points, the next scene and the active cup. Setting Cup copies the cup's first track
 * into these fields and clears the per-cup arrays, and DesactivateCupMode undoes that. Unlock
 * flags and best times live in PlayerPrefs under keys built from Difficulty names, and each method
 * that writes them then calls PlayerProgression.SaveData through SavePlayerPrefs. Per-player
 * arrays have ten slots addressed by 1-based player numbers. Several resets replace arrays instead
 * of clearing them, so an array reference taken earlier through a property keeps the old contents.
 */
using UnityEngine;
using System;

public class GameManager : ScriptableObject {
	/// <summary>
	/// Unity's == treats a destroyed object as null, so a destroyed instance is replaced by a new
	/// one whose OnEnable rebuilds all defaults.
	/// </summary>
	public static GameManager Instance
	{
		get{
			if(GameManager.instance == null)
			{
				instance = (GameManager)ScriptableObject.CreateInstance(typeof(GameManager));
			}

			return instance;
		}
	}
	
	private static int globalPlayers = 10;
	/// <summary>
	/// Created when the class is first used; it must stay below globalPlayers, since static fields
	/// initialize in textual order and the instance's array initializers read globalPlayers.
	/// </summary>
	private static GameManager instance = (GameManager)ScriptableObject.CreateInstance(typeof(GameManager));
	
	public int players;
	public string nextScene = "MainScene";
	public string stageName = string.Empty;
	public string activeMenu = string.Empty;
	private int laps = 3;
	private bool includeIA = true;
	private RacingGameKit.RaceTypeEnum raceType = RacingGameKit.RaceTypeEnum.Circuit;
	private PlayerInput[] ctrls = new PlayerInput[globalPlayers];
	private CarType[] playerCars = new CarType[globalPlayers];
	private int[] playerPoints = new int[globalPlayers];
	public int[] cupPoints = new int[globalPlayers];
	private int[] pointsVariation = new int[globalPlayers];
	public int[] lastPlayersOrder = new int[globalPlayers];
	public Difficulty difficulty = Difficulty.None;
	private string[] aiNames = new string[globalPlayers];
	/// <summary>
	/// Twelve track-time slots, fixed here and in every reset and not tied to globalPlayers.
	/// </summary>
	public float[] timeTrialTimes = new float[12];
	private CupManager cup;
	public ChampionType cType;
	private Difficulty lastUnlock;
	private GameMode gameMode;
	private int[] mpJoystick = new int[globalPlayers];
	private int lastUnlockInt = 1;
	private float[] highScores = new float[5];
	private string xliveName;
	private bool offTV = false;
	private int playerJoystick = 0;
	private bool allWin;
	private float traveledDistance = 0;
	public string playerName;
	private bool rankInitialized;
	private bool commonUploaded;
	
	
	// The engine forbids reading saved settings in a ScriptableObject constructor, so the set-up runs
	// in OnEnable, which CreateInstance calls.
	void OnEnable(){
		if(UnityEngine.WiiU.Core.accountName != string.Empty){
			playerName = UnityEngine.WiiU.Core.accountName;
		}else{
			playerName = "Player";
		}
		for(int i = 0; i < playerPoints.Length; i++){
			// Player points start at -1, which marks a player who has not raced (WinsLeaderBoard hides the row).
			playerPoints[i] = -1; 
		}
		for(int i = 0; i < GameManager.globalPlayers; i++){
			cupPoints[i] = 0;
			pointsVariation[i] = 0;
			lastPlayersOrder[i] = 0;
		}
		// Checks from the hardest cup down so lastUnlock lands on the highest one unlocked; with
		// no flag set it keeps the Difficulty value 0.
		if(CheckCup(Difficulty.Speedy)){
			lastUnlock =  Difficulty.Speedy;
		}else if(CheckCup(Difficulty.VeryHard)){
			lastUnlock =  Difficulty.VeryHard;
		}else if(CheckCup(Difficulty.Hard)){
			lastUnlock =  Difficulty.Hard;
		}else if(CheckCup(Difficulty.Normal)){
			lastUnlock =  Difficulty.Normal;
		}
		
		#region AI NAMES
		aiNames[0]="David Knight";
		aiNames[1]="Jackie Foh To";
		aiNames[2]="Burt McClure";
		aiNames[3]="Tom Trickle";
		aiNames[4]="M.A. Ramirez";
		aiNames[5]="Satoshi Kutaragi";
		aiNames[6]="Arcadi Dubnik";
		aiNames[7]="Samuel Amunike";
		aiNames[8]="Jonny Burton";
		aiNames[9]="Thunder Lee";
		#endregion
		
		
		OnScreenLog.Add("GameManager: initialization complete");
    }
	
	#region TIME FORMATTER
	/// <summary>
	/// Turns seconds into mm:ss:hh, mm:ss:t or mm.ss. Example: 75.25 with fraction and 2 decimals
	/// gives 01:15:25, with any other decimals value 01:15:2, and without fraction 01.15.
	/// </summary>
	public string FormatTime(float TimeValue, bool ShowFraction, float FractionDecimals, bool FractionMinutes = false)
    {

        // A time of zero returns these defaults as they are, so the fractionless zero uses a colon
        // while other values use a dot.
        string TimeString = "00:00:00"; //default format
        if (!ShowFraction)
        {
            TimeString = "00:00"; //mm:ss
        }
        if (TimeValue < 0)
        {
            TimeValue = Math.Abs(TimeValue);
        }
        if (TimeValue > 0)
        {
			TimeSpan t = TimeSpan.FromSeconds((double)TimeValue);
			// t.Minutes is only the minutes part, so hours drop out: 3700 seconds shows as
			// 01:40:00. FractionMinutes caps the shown minutes at 9.
			float tM = (float)t.Minutes;
			if(tM > 9 && FractionMinutes)tM = 9;
			float tS = (float)t.Seconds;
			// Hundredths come from the fraction: 75.25 * 100 = 7525, and 7525 % 100 = 25.
			float tH = TimeValue*100%100;
            // Values of 99 or more print as 00, so the 00 format, which rounds, never prints a
            // three-digit 100.
            if (tH >= 99)
            {
                tH = 0;
            }
            if (ShowFraction)
            {
                if (FractionDecimals == 2)
                {
                    TimeString = string.Format("{0:00}:{1:00}:{2:00}", tM, tS, tH);
                }
                else
                {
                    // Tenths are floored: 25 hundredths prints 2 and 98 prints 9.
                    TimeString = string.Format("{0:00}:{1:00}:{2:0}", tM, tS, Math.Floor(tH / 10));
                }
            }
            else
            {
                TimeString = string.Format("{0:00}.{1:00}", tM, tS);
            }
        }
        return TimeString;
    }
	#endregion
	
	#region WIIU
	
	/// <summary>
	/// Swaps every camera between display 0 and display 1, leaving cameras on other displays where
	/// they are, then routes audio to match offTV.
	/// </summary>
	public void OffTV(bool changeValue = true){
		Camera[] cams = GameObject.FindObjectsOfType(typeof(Camera))as Camera[];
        foreach (Camera c in cams)
        {
            if (c.targetDisplay == 0)
                c.targetDisplay = 1;
            else if (c.targetDisplay == 1)
                c.targetDisplay = 0;
        }
		// With changeValue false the cameras swap but offTV keeps its value, and GamePadSound
		// re-applies routing from that unchanged flag.
		if(changeValue)offTV = !offTV;
		GamePadSound();
		Debug.Log("OFFTV - " + offTV);
	}
	
	public void GamePadSound(){
		// Only AudioSources that exist in the scene now are routed; any created later follow the
		// flag only after the next call.
		AudioSource[] sounds = GameObject.FindObjectsOfType(typeof(AudioSource))as AudioSource[];
		if(offTV){
			foreach(AudioSource sound in sounds){
				UnityEngine.WiiU.AudioSourceOutput.Assign(sound,UnityEngine.WiiU.AudioOutput.GamePad);
			}
		}
		else{
			foreach(AudioSource sound in sounds){
				UnityEngine.WiiU.AudioSourceOutput.Unassign(sound,UnityEngine.WiiU.AudioOutput.GamePad);
			}
		}
		Debug.Log(sounds.Length + " sounds moved from/to gamepad");
	}
	
	/// <summary>
	/// Player numbers are 1-based: player 1 is slot 0, and a number outside 1 to 10 throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void AssignController(int playerNum, PlayerInput input)
	{
		ctrls[playerNum-1] = input;
	}
	
	public void UnassignController(int playerNum)
	{
		ctrls[playerNum-1] = null;
	}
	
	public PlayerInput GetController(int playerNum)
	{
		return ctrls[playerNum-1];
	}
	
	public void SelectCar(int playerNum, CarType car)
	{
		playerCars[playerNum-1] = car;
	}
	
	public CarType PlayerCar(int playerNum)
	{
		return playerCars[playerNum-1];
	}
	
	public void GivePointsToPlayer(int playerNum, int points, bool addVariation)
	{
		// The -1 set in OnEnable is clamped to 0 before adding, so a first award of 10 stores 10
		// and a second of 8 stores 18.
		playerPoints[playerNum-1] = Mathf.Max(playerPoints[playerNum-1], 0) + points;
		// The variation is recorded only when asked; AddCupPoints always records it.
		if(addVariation)
			pointsVariation[playerNum-1] = points;
	}
	
	public void AddCupPoints(int playerNum, int points)
	{
		// cupPoints starts at 0 with no -1 marker, and the variation keeps only this race's gain,
		// not the total.
		cupPoints[playerNum-1] += points;
		pointsVariation[playerNum-1] = points;
	}
	
	public int[] PointsVariation
	{
		get
		{
			return pointsVariation;
		}
	}
	
	public void ResetPointsVariation()
	{
		pointsVariation = new int[globalPlayers];
		for(int i = 0; i < pointsVariation.Length; i ++){
			pointsVariation[i]=0;
		}
    }
	
	public int[] CupPoints
	{
		get
		{
			return cupPoints;
		}
		set
		{
			cupPoints = value;
		}
	}
	
	public int[] PlayerPoints
	{
		get
		{
			return playerPoints;
		}
		set
		{
			playerPoints = value;
		}
	}
	
	public string NextScene
	{
		get
		{
			return nextScene;
		}
		set
		{
			// Strips either scene suffix first so a name that already carries one is not doubled;
			// for other game types the value is stored unchanged.
			string auxScene = value;
			switch(GameMaster.Instance.gameType){
				case GameType.OR:
					if(auxScene.Contains("_Atardece")){
						auxScene = auxScene.Replace("_Atardece", string.Empty);
					}
					if(auxScene.Contains("_night")){
						auxScene = auxScene.Replace("_night", string.Empty);
					}
					// In OR mode a name containing rack gets a random variant: Random.Range(0,3)
					// returns 0, 1 or 2, so the plain scene, _night and _Atardece each have a
					// one-in-three chance.
					if(auxScene.Contains("rack")){
						switch (UnityEngine.Random.Range(0,3)){
							case 1: auxScene += "_night"; break;
							case 2: auxScene += "_Atardece"; break;
						}
					}
				break;
				case GameType.F1:
					if(auxScene.Contains("_Atardece")){
						auxScene = auxScene.Replace("_Atardece", string.Empty);
					}
					if(auxScene.Contains("_night")){
						auxScene = auxScene.Replace("_night", string.Empty);
					}
				break;
			}
			nextScene = auxScene;
		}
	}
	
	public int Players
	{
		get
		{
			return players;
		}
		set
		{
			players = value;
		}
	}
	
	public bool IncludeIA
	{
		get
		{
			return includeIA;
		}
		set
		{
			includeIA = value;
		}
	}
	
	public int Laps
	{
		get
		{
			return laps;
		}
		set
		{
			laps = value;
		}
	}
	
	public RacingGameKit.RaceTypeEnum RaceType
	{
		get
		{
			return raceType;
		}
		set
		{
			raceType = value;
		}
	}
	
	public string StageName
	{
		get
		{
			return stageName;
		}
		set
		{
			stageName = value;
		}
	}
	
	public string ActiveMenu
	{
		get
		{
			return activeMenu;
		}
		set
		{
			activeMenu = value;
		}
	}
	
	public Difficulty DifficultyLevel
	{
		get
		{
			return difficulty;
		}
		set
		{
			difficulty = value;
		}
	}
	
	public CupManager Cup
	{
		get
		{
			return cup;
		}
		set
		{
			// Needs a non-null cup whose trackNames, trackScenes and laps each have an entry 0;
			// the race settings are taken from that first track.
			cup = value;
			difficulty = cup.difficulty;
			stageName = cup.trackNames[0];
			nextScene = cup.trackScenes[0];
			laps = cup.laps[0];
			playerCars[0] = cup.PlayerCar;
			// Cup play always starts as one player with AI, even when two players are given
			// controllers below.
			includeIA = true;
			players = 1;
			cupPoints = new int[globalPlayers];
			lastPlayersOrder = new int[globalPlayers];
			pointsVariation = new int[globalPlayers];
			for(int i = 0; i < globalPlayers; i++){
				cupPoints[i] = 0;
				lastPlayersOrder[i] = 0;
				pointsVariation[i] = 0;
			}
			timeTrialTimes = new float[12];
			gameMode = GameMode.Championship;
			// Clears players 2 to 5 (slots 1 to 4); player 1 keeps its controller unless
			// two-player mode gives players 1 and 2 fresh inputs.
			for(int i = 1; i < 5; i++){
				UnassignController(i+1);
			}
			if(GameMaster.Instance.TwoPlayers){
				AssignController(1, new PlayerInput(1));
				AssignController(2, new PlayerInput(2));
			}
            // Called last so the cup restarts at track 0 with finished and hadUnlock cleared.
            cup.ResetCup();
		}
	}
	
	/// <summary>
	/// Adds all twelve slots; tracks not yet run hold 0 and add nothing.
	/// </summary>
	public float TotalTime
	{
		get{
			float tTime = 0;
			for(int i = 0; i < timeTrialTimes.Length; i++){
				tTime += timeTrialTimes[i];
			}
			return tTime;
		}
	}
	
	public GameMode GameplayMode
	{
		get{
			return gameMode;
		}
		set{
			gameMode = value;
		}
	}
	
	public string[] AInames
	{
		get{
			return aiNames;
		}
	}

	/// <summary>
	/// Indexes by the cup's current track, so Cup must be set and ActualTrack below 12.
	/// </summary>
	public void SetTrackTime(float time)
	{
		timeTrialTimes[cup.ActualTrack] = time;
	}
	
	public float GetTrackTime(int track)
	{
		return timeTrialTimes[track];
	}
	
	/// <summary>
	/// Stores 1 under the Difficulty's name; CheckCup reads that key with a default of 0, so a
	/// never-unlocked cup reports false.
	/// </summary>
	public void UnlockCup(Difficulty difficulty){
		lastUnlock = difficulty;
		PlayerPrefs.SetInt(difficulty.ToString(), 1);
		SavePlayerPrefs();
	}
	
	public bool CheckCup(Difficulty difficulty){
		return System.Convert.ToBoolean(PlayerPrefs.GetInt(difficulty.ToString(), 0));
	}
	
	public void SetTraditional(){
		cType = ChampionType.Traditional;
		Debug.Log("GameManager: Traditional Mode loaded");
	}
	
	public void SetAlwaysLast(){
		cType = ChampionType.AlwaysLast;
		Debug.Log("GameManager: Always Last Mode loaded");
	}
	
	public void SetLastRace(){
		cType = ChampionType.LastRace;
		Debug.Log("GameManager: Last Race Mode loaded");
	}
	
	public void SetLastRaceI(){
		cType = ChampionType.LastRaceI;
		Debug.Log("GameManager: Last Race Inverted Mode loaded");
	}
	#endregion
	
	#region MP PROFILES SORTED METHOD
	
	//SE GUARDA EL PROGRESO DEL JUGADOR
	//-------------------------------------------------
	private void SavePlayerPrefs(){
		PlayerProgression.SaveData();
	}
	//-------------------------------------------------

	//SE CARGAN LAS VARIABLES A GUARDAR DE LA PARTIDA ACTUAL
	//-------------------------------------------------		
	public void UpdateDifficulty(){
		// LastUnlockInt is cast straight to Difficulty, so its default 1 gives whichever member
		// has value 1. With the default five-entry HighScore, CopyTo overwrites slots 0 to 4 of
		// timeTrialTimes and leaves 5 to 11.
		lastUnlock = (Difficulty)LastUnlockInt;
		// The best times are copied into the twelve track slots; the two arrays stay apart.
		HighScore.CopyTo(timeTrialTimes, 0);
	}
	//-------------------------------------------------

	//SE DESACTIVA EL MODO CUP
	//-------------------------------------------------
	public void DesactivateCupMode(){
		// Does nothing when no cup is set, so a second call has no effect.
		if (cup != null ){
			cup = null;
			stageName = string.Empty;
			nextScene =  string.Empty;
			laps =  3;
			playerCars[0] =  CarType.Jeep;
			includeIA = false;
			players = 0;
			cupPoints = new int[globalPlayers];
			lastPlayersOrder = new int[globalPlayers];
			pointsVariation = new int[globalPlayers];
			for(int i = 0; i < globalPlayers; i++){
				cupPoints[i] = 0;
				lastPlayersOrder[i] = 0;
				pointsVariation[i] = 0;
			}
			timeTrialTimes = new float[12];
			ResetTimeTrial();
			gameMode = GameMode.None;
			UnassignController(1);
			UnassignController(2);
        
            Debug.Log("GameManager: cup values reset complete");
        }
	}
	//-------------------------------------------------

	//SE RESETEAN LOS PUNTAJES
	//-------------------------------------------------
	public void ResetPoints(){
		cupPoints = new int[globalPlayers];
		lastPlayersOrder = new int[globalPlayers];
		pointsVariation = new int[globalPlayers];
		// Clears only the GameMaster circuit arrays for the current mode: the fields ending in 1
		// for two players, the others for one.
		if(GameMaster.Instance.TwoPlayers){
            GameMaster.Instance.circuitPoints1 = new int[globalPlayers];
            GameMaster.Instance.circuitOrder1 = new int[globalPlayers];
        }else{
            GameMaster.Instance.circuitPoints = new int[globalPlayers];
            GameMaster.Instance.circuitOrder = new int[globalPlayers];
        }
		Debug.Log("GameManager: points reset");
    }
	//-------------------------------------------------

	//SE DESBLOQUEAN LAS COPAS
	//-------------------------------------------------
	public void UnlockAll(){
		Debug.Log("GameManager: all items unlocked");
		// Unlocks in rising order, so lastUnlock ends on Speedy.
		UnlockCup(Difficulty.Normal);
		UnlockCup(Difficulty.Hard);
		UnlockCup(Difficulty.VeryHard);
		UnlockCup(Difficulty.Speedy);
		SavePlayerPrefs();
    }
	//-------------------------------------------------

	//SE REALIZA UN GUARDADO AUTOMATICO
	//-------------------------------------------------
	public void MasterSave(){
		OnScreenLog.Add("GameManager: auto-save completed (every minute)");
		SavePlayerPrefs();
	}
	//-------------------------------------------------
	
	#region BORRADO DE DATOS
	//SE BORRAN LOS DATOS ALMACENADOS
	//-------------------------------------------------
	public void DeleteData(){
		Debug.Log("GameManager: all data erased");
		lastUnlock = Difficulty.Easy;
		// DeleteAll removes every key, including unlock flags, high scores and last uploaded
		// scores, before SavePlayerPrefs runs.
		PlayerPrefs.DeleteAll();
		SavePlayerPrefs();		
	}
	//-------------------------------------------------

	//SE BORRAN LOS DATOS ALMACENADOS SIN GUARDAR
	//-------------------------------------------------
	public void DeleteLocalData(){
		Debug.Log("GameManager: all local data erased without saving");
		// Resets only the in-memory lastUnlock; PlayerPrefs is untouched, so CheckCup still
		// reports saved unlocks.
		lastUnlock = Difficulty.Easy;
	}
	//-------------------------------------------------
	#endregion

	#region ARCADE HIGH SCORE

	//SE OBTIENE EL HIGH SCORE LOCAL
	//-------------------------------------------------
	public float GetHighScore(Difficulty difficulty){
		// A stored 0 and a missing key both read as 0, meaning no score.
		return PlayerPrefs.GetFloat("New_HighScore-" + difficulty.ToString(), 0);
	}
	//-------------------------------------------------

	//SE GUARDA EL HIGH SCORE NUEVO SI ES MENOR O NO EXISTE PREVIAMENTE UNO
	//-------------------------------------------------
	public void SetHighScore(Difficulty difficulty, float highScore){
		// Lower is better: with 95.5 saved, 90.2 is stored and 100 is ignored; a saved 0 counts as
		// empty and is always overwritten.
		if(GetHighScore(difficulty) > highScore || GetHighScore(difficulty) == 0){
			PlayerPrefs.SetFloat("New_HighScore-" + difficulty.ToString(), highScore);
				
			SavePlayerPrefs();
		}
	}
	//-------------------------------------------------
	
	public void SetHighScoreToLeaderboard(Difficulty difficulty, float highScore){
		if(highScore > 0){
		}
	}
	//-------------------------------------------------

	//SE OBTIENE EL ULTIMO HIGH SCORE SUBIDO AL LEADERBOARD
	//-------------------------------------------------
	public float GetLastUploadedHighScore(Difficulty difficulty){
		// Uses its own key prefix, so the last uploaded score is kept apart from the local best.
		return PlayerPrefs.GetFloat("New_LU-HighScore-" + difficulty.ToString(), 0);
	}
	//-------------------------------------------------

	//SE GUARDA EL ULTIMO HIGH SCORE SUBIDO AL LEADERBOARD
	//-------------------------------------------------
	public void SetLastUploadedHighScore(Difficulty difficulty, float highScore){
		PlayerPrefs.SetFloat("New_LU-HighScore-" + difficulty.ToString(), highScore);
		SavePlayerPrefs();
	}
	//-------------------------------------------------
	#endregion

	#region TIME TRIAL
	//SE RESETEAN LOS TIEMPOS DEL MODO CONTRA RELOJ
	//-------------------------------------------------
	public void ResetTimeTrial()
	{
		timeTrialTimes = new float[12];
	}
	
	/// <summary>
	/// Clears only cupPoints; pointsVariation and lastPlayersOrder keep their values, unlike
	/// ResetPoints.
	/// </summary>
	public void ResetCupPoints(){
		cupPoints = new int[globalPlayers];
		for(int i = 0; i < cupPoints.Length; i++){
			cupPoints[i] =  0;
		}
	}
	#endregion

	#region TOTAL VARIABLES
	//SE RECUPERA EL VALOR DE LA VARIABLE
	//-------------------------------------------------
	
	public int[] mpJoy
	{
		get
		{
			return mpJoystick;
		}
		set
		{
			mpJoystick = value;
		}
	}
	
	public int LastUnlockInt
	{
		get
		{
			return lastUnlockInt;
		}
		set
		{
			lastUnlockInt = value;
		}
		
	}
	
	public float[] HighScore
	{
		get
		{
			return highScores;
		}
		set
		{
			highScores = value;
		}
	}
	
	public CarType[] PlayerCars
	{
		get
		{
			return playerCars;
		}
		set
		{
			playerCars = value;
		}
	}
	
	/// <summary>
	/// Read-only: offTV changes only through OffTV.
	/// </summary>
	public bool IsOffTV
	{
		get
		{
			return offTV;
		}
	}
	
	public int PlayerJoystick
	{
		get
		{
			return playerJoystick;
		}
		set
		{
			playerJoystick = value;
		}
	}
	
	public bool AllWin
	{
		get
		{
			return allWin;
		}
		set
		{
			allWin = value;
		}
	}
	
	public float TraveledDistance
	{
		get
		{
			return traveledDistance;
		}
		set
		{
			traveledDistance = value;
		}
	}
	
	public string XliveName
	{
		get
		{
			return xliveName;
		}
		set
		{
			xliveName = value;
		}
	}
	
	public bool RankInitialized
	{
		get
		{
			return rankInitialized;
		}
		set
		{
			rankInitialized = value;
		}
	}
	
	public bool CommonUploaded
	{
		get
		{
			return commonUploaded;
		}
		set
		{
			commonUploaded = value;
		}
	}
	
	public Difficulty LastUnlock
    {
		get{return lastUnlock;}
		set{lastUnlock = value;}
	}
	
	public float[] TimeTrialTimes
    {
		get{return timeTrialTimes;}
		set{timeTrialTimes = value;}
	}
	#endregion
	#endregion
}
