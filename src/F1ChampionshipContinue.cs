/*
 * Drives the championship screen shown between races. Each frame it refreshes the track counter,
 * the next-GP name, the season label and the circuit preview from GameMaster and GameManager, then
 * reads menu input through MenuManager. A small state machine in index moves between three panels
 * (firstIndex, secondIndex, thirdIndex). From these panels the player launches either the next
 * championship race with IncludeIA on or a training session with it off, both through
 * MenuManager.LaunchGame. Two-player mode reads the 1-suffixed GameMaster fields and passes
 * through an extra confirmation panel, while single player acts at once.
 */
using UnityEngine;

public class F1ChampionshipContinue : MonoBehaviour {
    /// <summary>
    /// One preview object per circuit; the entry whose position equals the current circuit index is
    /// the only one kept active.
    /// </summary>
    public GameObject[] previews;
    public ChampionshipLeaderBoard leaderboard;
    public GameObject firstIndex, secondIndex, thirdIndex;
    public CupManager[] trialCup;
    public UILabel trackCount, trackLabel, seasonLabel, lapsLabel;
    public enum MenuType { CHAMPIONSHIP, TRIAL };
    /// <summary>
    /// Current panel: 0 shows firstIndex, 1 secondIndex, 2 thirdIndex (two-player confirmation).
    /// Start sets it to 0; OnEnable leaves it as it was.
    /// </summary>
    private int index;
    private GameMaster gameMaster;
    private GameManager gameManager;
    private MenuManager menuManager;
    private MenuBehaviour menuBehaviour;
    /// <summary>
    /// Action waiting for confirmation on panel 2: true to race, false to train.
    /// </summary>
    private bool toRace;
    
    /// <summary>
    /// Unity runs OnEnable before the first Start, so gameManager has already been fetched there by
    /// the time Start writes CupPoints.
    /// </summary>
    void Start()
    {
        menuManager = FindObjectOfType<MenuManager>();
        menuBehaviour = transform.GetComponent<MenuBehaviour>();
        gameMaster = GameMaster.Instance;
        if (gameMaster.TwoPlayers)
        {
            seasonLabel.text = "Season " + gameMaster.championshipSession1;
            gameManager.CupPoints = gameMaster.circuitPoints1;
        }
        else
        {
            seasonLabel.text = "Season " + gameMaster.championshipSession;
            gameManager.CupPoints = gameMaster.circuitPoints;
        }
        lapsLabel.text = "Laps: " + GameManager.Instance.Laps;
        // ActualTrack is zero-based, hence the +1: on the third of five tracks this reads "Track 3
        // / 5".
        int trackNumber = gameManager.Cup.ActualTrack + 1;
        trackCount.text = "Track " + trackNumber + " / " + gameManager.Cup.trackScenes.Length;
        
        if (gameMaster.TwoPlayers)
            trackLabel.text = "Next GP: " + gameManager.Cup.trackNames[gameMaster.raceCircuit1];
        else
            trackLabel.text = "Next GP: " + gameManager.Cup.trackNames[gameMaster.raceCircuit];
        index = 0;
        leaderboard.GetComponent<ChampionshipLeaderBoard>().Activate();
    }
    void OnEnable()
    {
        // OnEnable runs before Start and again whenever the menu is shown, so the singletons are
        // fetched here if they are not yet held.
        if (gameManager == null)
            gameManager = GameManager.Instance;
        if (gameMaster == null)
        {
            gameMaster = GameMaster.Instance;
        }
        // This picks the preview by the single-player circuit only; in two-player mode Update
        // re-selects it by raceCircuit1 on the next frame.
        for (int i = 0; i < previews.Length; i++)
        {
            if (gameMaster.raceCircuit == i)
                previews[i].SetActive(true);
            else
                previews[i].SetActive(false);
        }
        if (gameMaster.TwoPlayers)
        {
            seasonLabel.text = "Season " + gameMaster.championshipSession1;
            gameManager.CupPoints = gameMaster.circuitPoints1;
        }
        else
        {
            seasonLabel.text = "Season " + gameMaster.championshipSession;
            gameManager.CupPoints = gameMaster.circuitPoints;
        }
        leaderboard.GetComponent<ChampionshipLeaderBoard>().Activate();
    }
    void Update()
    {
        // Labels are rewritten every frame so they follow changes to the cup or GameMaster made
        // while this menu is open.
        int trackNumber = gameManager.Cup.ActualTrack + 1;
        trackCount.text = "Track " + trackNumber + " / " + gameManager.Cup.trackScenes.Length;

        if (gameMaster.TwoPlayers)
        {
            trackLabel.text = "Next GP: " + gameManager.Cup.trackNames[gameMaster.raceCircuit1];
            seasonLabel.text = "Season " + gameMaster.championshipSession1;
        }
        else
        {
            trackLabel.text = "Next GP: " + gameManager.Cup.trackNames[gameMaster.raceCircuit];
            seasonLabel.text = "Season " + gameMaster.championshipSession;
        }
        // SetActive is called only when the state differs, so unchanged previews are left alone
        // each frame.
        for (int i = 0; i < previews.Length; i++)
        {
            if(gameMaster.TwoPlayers)
            {
                if (gameMaster.raceCircuit1 == i)
                {
                    if (!previews[i].activeSelf)
                        previews[i].SetActive(true);
                }
                else
                if (previews[i].activeSelf)
                    previews[i].SetActive(false);
            }
            else
            {
                if (gameMaster.raceCircuit == i)
                {
                    if (!previews[i].activeSelf)
                        previews[i].SetActive(true);
                }
                else
                    if (previews[i].activeSelf)
                        previews[i].SetActive(false);
            }
        }
        // Panel 0: Start launches the race, Cancel returns to the previous menu, and the secondary
        // button opens panel 1.
        if (index == 0)
        {

            if(menuManager.StartButton())
            {
                // entrar primera carrera en modo campeonato
                gameMaster.isTraining = false;
                // Both training flags are cleared regardless of the player count.
                gameMaster.isTraining1 = false;

                // The race scene comes from the cup's scene list at the GameMaster circuit index,
                // whereas training uses Cup.ActualTrackScene.
                if (gameMaster.TwoPlayers)
                    gameManager.NextScene = gameManager.Cup.trackScenes[gameMaster.raceCircuit1];
                else
                    gameManager.NextScene = gameManager.Cup.trackScenes[gameMaster.raceCircuit];
                // IncludeIA is true for the race and false for every training launch.
                gameManager.IncludeIA = true;

                menuManager.LaunchGame();
            }
            if (menuManager.Cancel())
            {
                //menu anterior
                menuManager.ChangeMenu(menuBehaviour._lastMenu, true);
            }
            if (menuManager.SecondaryButton())
            {
                // Played at a third of NGUI's global sound volume, the same factor every menu
                // sound here uses.
                NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * .33f);
                index = 1;
                secondIndex.SetActive(true);
                firstIndex.SetActive(false);

                thirdIndex.SetActive(false);
            }
        }
        else if (index == 1)
        {
            // Panel 1: in two-player mode the secondary and Start buttons only open the
            // confirmation panel, recording in toRace which one was pressed. In single player they
            // act immediately: secondary starts training and Start starts the race.
            if (menuManager.SecondaryButton())
            {
                if (gameMaster.TwoPlayers)
                {
                    index = 2;
                    toRace = false;
                    firstIndex.SetActive(false);
                    secondIndex.SetActive(false);
                    thirdIndex.SetActive(true);
                    NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * .33f);
                }
                else
                {
                    //Training Menu
                    if (gameMaster.TwoPlayers)
                        gameMaster.isTraining1 = true;
                    else
                        gameMaster.isTraining = true;
                    // Training runs on the cup's current track scene, with F1 cars selected for
                    // the active players and IncludeIA off.
                    gameManager.NextScene = gameManager.Cup.ActualTrackScene;
                    gameManager.IncludeIA = false;

                    if (gameMaster.TwoPlayers)
                    {
                        gameManager.SelectCar(1, CarType.F1);
                        gameManager.SelectCar(2, CarType.F1);
                    }
                    else
                        gameManager.SelectCar(1, CarType.F1);

                    gameManager.IncludeIA = false;
                    menuManager.LaunchGame();
                }


            }
            if (menuManager.StartButton())
            {
                if (gameMaster.TwoPlayers)
                {
                    index = 2;
                    toRace = true;
                    firstIndex.SetActive(false);
                    secondIndex.SetActive(false);
                    thirdIndex.SetActive(true);
                    NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * .33f);
                }
                else
                {
                    // entrar primera carrera en modo campeonato
                    gameMaster.isTraining = false;
                    gameMaster.isTraining1 = false;


                    if (gameMaster.TwoPlayers)
                        gameManager.NextScene = gameManager.Cup.trackScenes[gameMaster.raceCircuit1];
                    else
                        gameManager.NextScene = gameManager.Cup.trackScenes[gameMaster.raceCircuit];
                    gameManager.IncludeIA = true;

                    menuManager.LaunchGame();
                }
            }
            // Cancel steps back to panel 0 and restores its objects.
            if (menuManager.Cancel())
            {
                NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * .33f);
                index = 0;
                firstIndex.SetActive(true);
                secondIndex.SetActive(false);
                thirdIndex.SetActive(false);
            }
        }
        else if (index == 2)
        {
            // Panel 2, reached only in two-player mode: Confirm carries out the action stored in
            // toRace, while Cancel clears it and returns to panel 1.
            if (menuManager.Confirm())
            {
                if (toRace)
                {
                    // entrar primera carrera en modo campeonato
                    gameMaster.isTraining = false;
                    gameMaster.isTraining1 = false;

                    if (gameMaster.TwoPlayers)
                        gameManager.NextScene = gameManager.Cup.trackScenes[gameMaster.raceCircuit1];
                    else
                        gameManager.NextScene = gameManager.Cup.trackScenes[gameMaster.raceCircuit];
                    gameManager.IncludeIA = true;

                    menuManager.LaunchGame();
                }
                else
                {
                    //Training Menu
                    if (gameMaster.TwoPlayers)
                        gameMaster.isTraining1 = true;
                    else
                        gameMaster.isTraining = true;
                    gameManager.NextScene = gameManager.Cup.ActualTrackScene;
                    gameManager.IncludeIA = false;
                    if (gameMaster.TwoPlayers)
                    {
                        gameManager.SelectCar(1, CarType.F1);
                        gameManager.SelectCar(2, CarType.F1);
                    }
                    else
                        gameManager.SelectCar(1, CarType.F1);
                    gameManager.IncludeIA = false;
                    menuManager.LaunchGame();
                }
                // The cursor sound plays after LaunchGame has been called.
                NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * .33f);
            }
            else if (menuManager.Cancel())
            {
                toRace = false;
                NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * .33f);
                index = 1;
                firstIndex.SetActive(false);
                secondIndex.SetActive(true);
                thirdIndex.SetActive(false);
            }
        }
    }
}
