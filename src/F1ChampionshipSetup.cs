/*
 * Runs the championship start menu, with two panels tracked by index. On panel 0 (index1Objects
 * shown), button 0 loads the saved championship from GameMaster into GameManager. Button 1 starts
 * a new championship: straight away when the save is still at season 1, circuit 0, and otherwise
 * by switching to panel 1 (index2Objects shown), where Confirm wipes the saved progress and writes
 * a fresh championship before moving on. Single-player and two-player championships live in
 * separate GameMaster fields, suffixed 1 and 2 for two players, and each path sets the cup, game
 * mode and controllers before calling MenuManager.ChangeMenu.
 */
using UnityEngine;

public class F1ChampionshipSetup : MonoBehaviour {

    /// <summary>
    /// 0 is the choice panel and 1 the confirm-new panel; Start and OnEnable both reset it to 0.
    /// </summary>
    private int index;
    /// <summary>
    /// Number of standings entries cleared by the New* methods: 8 for OR, 10 for F1, and 0 (nothing
    /// cleared) for any other game type.
    /// </summary>
    int globalPlayers;

    MenuManager menuManager;
    GameManager gameManager;
    GameMaster gameMaster;
    /// <summary>
    /// Cup handed to GameManager whenever a championship is started or loaded from this menu.
    /// </summary>
    public CupManager cup;
    public GameObject[] index1Objects, index2Objects;
    MenuBehaviour menuBehaviour;
    /// <summary>
    /// Unity runs OnEnable first, so the panel reset here repeats it; only Start picks
    /// globalPlayers, from the game type at scene start.
    /// </summary>
    void Start()
    {
        gameManager = GameManager.Instance;
        menuManager = FindObjectOfType<MenuManager>();
        menuBehaviour = GetComponent<MenuBehaviour>();

        gameMaster = GameMaster.Instance;
        switch(gameMaster.gameType)
        {
            case GameType.OR:
                globalPlayers = 8;
                break;
            case GameType.F1:
                globalPlayers = 10;
                break;
        }

        index = 0;
        for (int i = 0; i < index2Objects.Length; i++)
        {
            index2Objects[i].SetActive(false);
        }
        for (int i = 0; i < index1Objects.Length; i++)
        {
            index1Objects[i].SetActive(true);
        }
    }
    /// <summary>
    /// Reopening the menu always comes back on panel 0.
    /// </summary>
    void OnEnable()
    {
        index = 0;
        for (int i = 0; i < index2Objects.Length; i++)
        {
            index2Objects[i].SetActive(false);
        }
        for (int i = 0; i < index1Objects.Length; i++)
        {
            index1Objects[i].SetActive(true);
        }
    }
    void Update()
    {
        if (menuManager.Confirm())
        {
            switch(index)
            {
                case 0:
                    // Button 1 is the new-championship choice.
                    if (menuBehaviour._buttonMenu[1].state == UIButtonColor.State.Hover)
                    {
                        if(gameMaster.TwoPlayers)
                        {
                            // Season 1 at circuit 0 counts as no progress, so no confirmation
                            // panel is shown and the saved counters are left as they are.
                            if (gameMaster.championshipSession1 == 1 && gameMaster.raceCircuit1 == 0)
                            {
                                // Nuevo campeonato
                                index = 0;
                                for (int i = 0; i < index1Objects.Length; i++)
                                {
                                    index1Objects[i].SetActive(true);
                                }
                                for (int i = 0; i < index2Objects.Length; i++)
                                {
                                    index2Objects[i].SetActive(false);
                                }
                                // No reset call is made on this path: GameManager only gets the
                                // cup, the mode and the controllers before the menu changes.
                                gameManager.Cup = cup;
                                gameManager.GameplayMode = GameMode.Championship;
                                gameManager.Players = 2;
                                // Two-player mode passes the single-argument PlayerInput for each
                                // slot, while single player uses the two-argument form. mpJoy
                                // entries 0 and 1 are then set to players 1 and 2.
                                gameManager.AssignController(1, new PlayerInput(1));
                                gameManager.AssignController(2, new PlayerInput(2));
                                gameManager.mpJoy[0] = 1;
                                gameManager.mpJoy[1] = 2;
                                //empezar campeonato
                                menuManager.ChangeMenu(menuBehaviour._nextMenu[1], true); 
                            }
                            else
                            {
                                //continuar campeonato
                                index = 1;
                                for (int i = 0; i < index2Objects.Length; i++)
                                {
                                    index2Objects[i].SetActive(true);
                                }
                                for (int i = 0; i < index1Objects.Length; i++)
                                {
                                    index1Objects[i].SetActive(false);
                                }
                            }
                        }
                        else
                        {
                            if (gameMaster.championshipSession == 1 && gameMaster.raceCircuit == 0)
                            {
                                // Nuevo campeonato
                                index = 0;
                                for (int i = 0; i < index1Objects.Length; i++)
                                {
                                    index1Objects[i].SetActive(true);
                                }
                                for (int i = 0; i < index2Objects.Length; i++)
                                {
                                    index2Objects[i].SetActive(false);
                                }
                                gameManager.Cup = cup;
                                gameManager.GameplayMode = GameMode.Championship;
                                gameManager.AssignController(1, new PlayerInput(true, 2));
                                //empezar campeonato
                                menuManager.ChangeMenu(menuBehaviour._nextMenu[1], true);
                            }
                            else
                            {
                                //continuar campeonato
                                index = 1;
                                for (int i = 0; i < index2Objects.Length; i++)
                                {
                                    index2Objects[i].SetActive(true);
                                }
                                for (int i = 0; i < index1Objects.Length; i++)
                                {
                                    index1Objects[i].SetActive(false);
                                }
                            }
                        }
                    }
                    else if (menuBehaviour._buttonMenu[0].state == UIButtonColor.State.Hover)
                    {
                        // Button 0 loads the saved championship for the active player count, then
                        // goes to _nextMenu[0].
                        if(gameMaster.TwoPlayers)
                        {
                            index = 0;
                            for (int i = 0; i < index1Objects.Length; i++)
                            {
                                index1Objects[i].SetActive(true);
                            }
                            for (int i = 0; i < index2Objects.Length; i++)
                            {
                                index2Objects[i].SetActive(false);
                            }
                            gameManager.Cup = cup;
                            gameManager.GameplayMode = GameMode.Championship;
                            gameManager.Players = 2;
                            gameManager.AssignController(1, new PlayerInput(1));
                            gameManager.AssignController(2, new PlayerInput(2));
                            // Loading has to come after the Cup assignment, because the Load
                            // methods write into gameManager.Cup.
                            LoadChampionship2Players();
                        }
                        else
                        {
                            index = 0;
                            for (int i = 0; i < index1Objects.Length; i++)
                            {
                                index1Objects[i].SetActive(true);
                            }
                            for (int i = 0; i < index2Objects.Length; i++)
                            {
                                index2Objects[i].SetActive(false);
                            }
                            gameManager.Cup = cup;
                            gameManager.GameplayMode = GameMode.Championship;
                            gameManager.AssignController(1, new PlayerInput(true, 2));
                            LoadChampionship();
                        }
                        menuManager.ChangeMenu(menuBehaviour._nextMenu[0], true);
                    }
                    break;
                // Confirm on panel 1 discards saved progress. The cup GameManager held before is
                // reset first, then the field cup is assigned and reset as well, so both start at
                // track 0 whether or not they are the same object.
                case 1:
                    if(gameMaster.TwoPlayers)
                    {
                        index = 0;
                        if (gameManager.Cup != null)
                        {
                            gameManager.Cup.ResetCup();
                            gameManager.Cup.ActualTrack = 0;
                        }
                        // GameMaster's two-player cup state is reset both before and after the cup
                        // swap; NewChampionship2Players then writes and saves the fresh season.
                        gameMaster.Reset2PlayersMasterCup();
                        for (int i = 0; i < index1Objects.Length; i++)
                        {
                            index1Objects[i].SetActive(true);
                        }
                        for (int i = 0; i < index2Objects.Length; i++)
                        {
                            index2Objects[i].SetActive(false);
                        }
                        gameManager.Cup = cup;
                        gameManager.GameplayMode = GameMode.Championship;
                        gameManager.Players = 2;
                        gameManager.Cup.ResetCup();
                        gameMaster.Reset2PlayersMasterCup();
                        gameManager.Cup.ActualTrack = 0;
                        gameManager.AssignController(1, new PlayerInput(1));
                        gameManager.AssignController(2, new PlayerInput(2));
                        NewChampionship2Players();
                        menuManager.ChangeMenu(menuBehaviour._nextMenu[1], true);
                    }
                    else
                    {
                        index = 0;
                        if (gameManager.Cup != null)
                        {
                            gameManager.Cup.ResetCup();
                            gameManager.Cup.ActualTrack = 0;
                        }
                        gameMaster.ResetMasterCup();
                        for (int i = 0; i < index1Objects.Length; i++)
                        {
                            index1Objects[i].SetActive(true);
                        }
                        for (int i = 0; i < index2Objects.Length; i++)
                        {
                            index2Objects[i].SetActive(false);
                        }
                        gameManager.Cup = cup;
                        gameManager.GameplayMode = GameMode.Championship;
                        gameManager.Cup.ResetCup();
                        gameMaster.ResetMasterCup();
                        gameManager.Cup.ActualTrack = 0;
                        gameManager.AssignController(1, new PlayerInput(true, 2));
                        NewChampionship();
                        menuManager.ChangeMenu(menuBehaviour._nextMenu[1], true);
                    }
                    break;
            }
        }
        // On panel 0, Cancel leaves cup mode and returns to the previous menu; on panel 1 it only
        // goes back to panel 0.
        if (menuManager.Cancel())
        {
            switch(index)
            {
                case 0:
                    for (int i = 0; i < index1Objects.Length; i++)
                    {
                        index1Objects[i].SetActive(true);
                    }
                    for (int i = 0; i < index2Objects.Length; i++)
                    {
                        index2Objects[i].SetActive(false);
                    }
                    // DesactivateCupMode is called only here, when leaving the menu from panel 0.
                    gameManager.DesactivateCupMode();
                    menuManager.ChangeMenu(menuBehaviour._lastMenu, true);
                    break;
                case 1:
                    index = 0;
                    for (int i = 0; i < index1Objects.Length; i++)
                    {
                        index1Objects[i].SetActive(true);
                    }
                    for (int i = 0; i < index2Objects.Length; i++)
                    {
                        index2Objects[i].SetActive(false);
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Copies the saved single-player circuit, finishing order and points from GameMaster into
    /// GameManager; Cup must already be set.
    /// </summary>
    void LoadChampionship()
    {
            gameManager.Cup.ActualTrack = gameMaster.raceCircuit;
            gameManager.lastPlayersOrder = gameMaster.circuitOrder;
            gameManager.CupPoints = gameMaster.circuitPoints;
            gameManager.Cup.ActualTrack = gameMaster.raceCircuit;
            gameManager.lastPlayersOrder = gameMaster.circuitOrder;
            gameManager.CupPoints = gameMaster.circuitPoints;
    }
    /// <summary>
    /// Two-player counterpart of LoadChampionship, reading the 1-suffixed fields.
    /// </summary>
    void LoadChampionship2Players()
    {
            gameManager.Cup.ActualTrack = gameMaster.raceCircuit1;
            gameManager.lastPlayersOrder = gameMaster.circuitOrder1;
            gameManager.CupPoints = gameMaster.circuitPoints1;
            gameManager.Cup.ActualTrack = gameMaster.raceCircuit1;
            gameManager.lastPlayersOrder = gameMaster.circuitOrder1;
            gameManager.CupPoints = gameMaster.circuitPoints1;
    }
    /// <summary>
    /// Writes a fresh single-player championship: circuit 0, season 1, and the first globalPlayers
    /// order and points entries zeroed. Those collections need at least globalPlayers entries, for
    /// example 10 in F1.
    /// </summary>
    void NewChampionship()
    {
        gameMaster.raceCircuit = 0;
        for (int i = 0; i < globalPlayers; i++)
        {
            gameMaster.circuitOrder[i] = 0;
            gameMaster.circuitPoints[i] = 0;
        }

        gameManager.Cup.ActualTrack = 0;
        gameMaster.championshipSession = 1;
        // Car upgrades go back to zero tokens and level 1 on every stat for the new season.
        gameMaster.saveCarPoints = 0;
        gameMaster.saveCarMaxSpeed = 1;
        gameMaster.saveCarAcceleration = 1;
        gameMaster.saveCarBrake = 1;
        gameMaster.saveCarKers = 1;
        gameMaster.saveCarDrag = 1;
        gameMaster.saveCarTraction = 1;
        // StageName is read after ActualTrack was set to 0, so it names the cup's first track.
        gameManager.StageName = gameManager.Cup.ActualTrackName;

        Debug.Log(gameManager.Cup.ActualTrackName);

        gameManager.lastPlayersOrder = gameMaster.circuitOrder;
        gameManager.CupPoints = gameMaster.circuitPoints;

        // SaveData runs only after every field has been reset, so what gets saved is the fresh
        // championship.
        gameMaster.SaveData();

        // GameManager is synced from GameMaster once more after the save.
        gameManager.Cup.ActualTrack = gameMaster.raceCircuit;
        gameManager.lastPlayersOrder = gameMaster.circuitOrder;
        gameManager.CupPoints = gameMaster.circuitPoints;
    }
    /// <summary>
    /// Same steps as NewChampionship for the two-player save, resetting the car upgrades of both
    /// players (suffixes 1 and 2) to 0 tokens and level 1.
    /// </summary>
    void NewChampionship2Players()
    {
        gameMaster.raceCircuit1 = 0;
        for (int i = 0; i < globalPlayers; i++)
        {
            gameMaster.circuitOrder1[i] = 0;
            gameMaster.circuitPoints1[i] = 0;
        }

        gameManager.Cup.ActualTrack = 0;
        gameMaster.championshipSession1 = 1;
        gameMaster.saveCarPoints1 = 0;
        gameMaster.saveCarMaxSpeed1 = 1;
        gameMaster.saveCarAcceleration1 = 1;
        gameMaster.saveCarBrake1 = 1;
        gameMaster.saveCarKers1 = 1;
        gameMaster.saveCarDrag1 = 1;
        gameMaster.saveCarTraction1 = 1;
        gameMaster.saveCarPoints2 = 0;
        gameMaster.saveCarMaxSpeed2 = 1;
        gameMaster.saveCarAcceleration2 = 1;
        gameMaster.saveCarBrake2 = 1;
        gameMaster.saveCarKers2 = 1;
        gameMaster.saveCarDrag2 = 1;
        gameMaster.saveCarTraction2 = 1;
        gameManager.StageName = gameManager.Cup.ActualTrackName;

        Debug.Log(gameManager.Cup.ActualTrackName);

        gameManager.lastPlayersOrder = gameMaster.circuitOrder1;
        gameManager.CupPoints = gameMaster.circuitPoints1;

        gameMaster.SaveData();

        gameManager.Cup.ActualTrack = gameMaster.raceCircuit1;
        gameManager.lastPlayersOrder = gameMaster.circuitOrder1;
        gameManager.CupPoints = gameMaster.circuitPoints1;
    }
}
