/*
 * Drives the race-screen interface: the intro track card and fade, the results table, the exit
 * flow after a race, and the pause and confirm menus. Start reads the shared GameManager and
 * GameMaster state to set labels, the roster size and the pause button layout. Finishers arrive
 * through RacerFinished and are kept sorted by time; when the last expected racer arrives, RaceEnd
 * fills the table or the time-trial panel and awards points. An exit request set through the Exit
 * property is handled by Update, which chooses the next scene and schedules ChangeLevel after the
 * fade. The pause menus are driven by ActivePause or PauseAll, MousePauseCursor, Confirm and the
 * Yes, No, Exit and Restart buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RacingGameKit;

public class GameplayUIManager : MonoBehaviour {
  /// <summary>
  /// Results rows kept per game type: 8 for OR and 10 for F1. Other types leave it unset in Start.
  /// Because it is static, it keeps its value across scene loads.
  /// </summary>
  private static int globalPlayers;
  private GameManager gameManager;
  private Race_Manager raceManager;
  private GameplayManager gameplayManager;
  public GameObject playerList;
  public GameObject timeList;
  public GameObject positionList;
  public GameObject endPanel;
  public UILabel offTvText;
  public TweenAlpha fade;
  public GameObject pauseMenu;
  public UIButton[] pauseButtons;
  public GameObject trackInfoPanel;
  public UILabel trackNameLabel;
  public UILabel lapsLabel;

  /// <summary>
  /// Filled in RaceEnd from the children of each list object. Index a of each array shows the racer
  /// at sorted position a, so each list needs at least as many labels as there are finishers.
  /// </summary>
  private UILabel[] playerLabels;
  private UILabel[] timeLabels;
  private UILabel[] positionLabels;

  //data to sort
  List<string> ids = new List<string>();
  List<string> names = new List<string>();

  List<string> standings = new List<string>();
  List<float> times = new List<float>();
  List<bool> players = new List<bool>();
  private bool exit;
  private bool exitActive = false;
  public UIPanel championshipLeaderboard;
  public GameObject continueButton;
  public GameObject timeTrialPanel;
  /// <summary>
  /// Row colours for racer ids 7, 9 and 10 in non-multiplayer results.
  /// </summary>
  private Color32 customWhite = new Color32(160 , 160 , 160 , 255);
  private Color32 customFosforo = new Color32(174 , 255 , 0 , 255);
  private Color32 customPurpura = new Color32(152 , 46 , 109 , 255);
  Color[] playerColors = {Color.black, Color.blue, Color.red, Color.green};
  /// <summary>
  /// Number of paused frames that must pass before the cursor can move again. At 60 frames per
  /// second this is about 0.2 s between moves.
  /// </summary>
  private int frameMovementDelay = 12;
  /// <summary>
  /// Set once an exit or restart starts from the pause menu. It blocks further cursor moves and a
  /// second level change.
  /// </summary>
  private bool changedByPause = false;
  /// <summary>
  /// Set after the first exit in an F1 championship has swapped the results panel for the
  /// leaderboard, so the next exit fades out.
  /// </summary>
  private bool leaderBoard = false;
  private UISprite offTVIcon;
  private bool volumeOut = false;
  //pause menu
  private int playerPaused;
  /// <summary>
  /// Index into pauseButtons. YesButton reads it to choose restart (1) or exit (2).
  /// </summary>
  private int pauseCursor;
  public GameObject confirmMenu;
  public UIButton[] confirmButtons;
  private bool confirmed = false;

  private int confirmCursor;
  /// <summary>
  /// Counts frames only while the game is paused (see Update) and is reset on every accepted cursor
  /// move and every pause toggle.
  /// </summary>
  private int frameCounter = 0;
  public UILabel timeTrialBestTime;
  public UILabel timeTrialTrackCounter;
  public UILabel championshipTrackCounter;
  private float bestTimeValue;

  /// <summary>
  /// Next write slot in gameManager.lastPlayersOrder. It advances once per recorded finisher.
  /// </summary>
  private int lastOrderCounter = 0;

  public GameObject cButton;
  public GameObject rButton;
  public GameObject eButton;

  private GameObject cameraMain;
  private bool useAA = true;

  public GameObject endContainer;

  // Use this for initialization
  void Start () {
    // The volume lowered before the last level change comes back, also when a race loads a race.
    AudioListener.volume = 1.0f;
    raceManager = GameObject.FindObjectOfType<RacingGameKit.Race_Manager>();

    gameplayManager = GameObject.FindObjectOfType<GameplayManager>();

    gameManager = GameManager.Instance;
    gameMaster = GameMaster.Instance;
    cameraRig = FindObjectOfType<CameraRig>();
    endPanelPositionTween = endPanel.GetComponent<TweenPosition>();
    endPanelAlphaTween = endPanel.GetComponent<TweenAlpha>();


    // In both training flags the race is shown as a single lap, whatever gameManager.Laps holds.
    if (gameMaster.isTraining || gameMaster.isTraining1) {
      lapsLabel.text = "1 Lap";
    } else {
      lapsLabel.text = gameManager.Laps + " Laps";
    }

    trackNameLabel.text = gameManager.StageName;
    pausedAll = false;
    endPanel.SetActive(false);

    _finished = false;

    canPause = false;

    // Only OR and F1 set a roster size. Any other type keeps whatever the static field last held.
    switch (gameMaster.gameType) {
    case GameType.OR:
      globalPlayers = 8;
      break;
    case GameType.F1:
      globalPlayers = 10;
      break;
    default:
      break;
    }


    offTVIcon = offTvText.GetComponentInChildren<UISprite>();
    // Fades the screen in. RemoveTrackInfo slides the track card away four seconds later.
    fade.PlayForward();
    Invoke("RemoveTrackInfo", 4f);
    if (gameManager.GameplayMode == GameMode.TimeTrial) {
      // The best time shown is the sum of the three stored track times for the cup's difficulty
      // index. For example, times of 60, 62.5 and 58 show 180.5. An index outside 0–9 matches no
      // case and shows 0.
      int cupIndex = (int)gameManager.Cup.difficulty;
      float bestTime = 0.0f;
      OnScreenLog.Add("LOADED BEST TIME TRIAL FOR CUP: " + gameManager.Cup.difficulty.ToString());
      switch (cupIndex) {
        case 0:
          bestTime = gameMaster.timeTrial1[0] + gameMaster.timeTrial1[1] + gameMaster.timeTrial1[2];
          break;
        case 1:
          bestTime = gameMaster.timeTrial2[0] + gameMaster.timeTrial2[1] + gameMaster.timeTrial2[2];
          break;
        case 2:
          bestTime = gameMaster.timeTrial3[0] + gameMaster.timeTrial3[1] + gameMaster.timeTrial3[2];
          break;
        case 3:
          bestTime = gameMaster.timeTrial4[0] + gameMaster.timeTrial4[1] + gameMaster.timeTrial4[2];
          break;
        case 4:
          bestTime = gameMaster.timeTrial5[0] + gameMaster.timeTrial5[1] + gameMaster.timeTrial5[2];
          break;
        case 5:
          bestTime = gameMaster.timeTrial6[0] + gameMaster.timeTrial6[1] + gameMaster.timeTrial6[2];
          break;
        case 6:
          bestTime = gameMaster.timeTrial7[0] + gameMaster.timeTrial7[1] + gameMaster.timeTrial7[2];
          break;
        case 7:
          bestTime = gameMaster.timeTrial8[0] + gameMaster.timeTrial8[1] + gameMaster.timeTrial8[2];
          break;
        case 8:
          bestTime = gameMaster.timeTrial9[0] + gameMaster.timeTrial9[1] + gameMaster.timeTrial9[2];
          break;
        case 9:
          bestTime = gameMaster.timeTrial10[0] + gameMaster.timeTrial10[1] + gameMaster.timeTrial10[2];
          break;
      }
      bestTimeValue = bestTime;
      timeTrialBestTime.text = gameManager.FormatTime(bestTimeValue, true, 2f, false);

      if (gameMaster.gameType == GameType.F1) {
        timeTrialTrackCounter.text = gameManager.Cup.ActualTrackName;
      } else {
        // ActualTrack is zero-based, so track index 1 of a three-track cup reads "Track 2 / 3".
        timeTrialTrackCounter.text = "Track " + (gameManager.Cup.ActualTrack + 1).ToString() + " / " + gameManager.Cup.trackNames.Length.ToString();
      }


    } else if (gameManager.GameplayMode == GameMode.Championship) {
      championshipTrackCounter.text = "Track " + (gameManager.Cup.ActualTrack + 1).ToString() + " / " + gameManager.Cup.trackNames.Length.ToString();
    } else if (gameManager.GameplayMode == GameMode.Training) {
      lapsLabel.gameObject.SetActive(false);
    }

    // An F1 championship outside training hides the restart button and rebuilds pauseButtons as
    // continue and exit. After this, cursor index 1 means exit, which is why YesButton maps that
    // case to ExitButton.
    if (gameMaster.gameType == GameType.F1) {
      if (gameManager.GameplayMode == GameMode.Championship) {
        if (gameMaster.TwoPlayers) {
          if (!gameMaster.isTraining1) {
            rButton.SetActive(false);
            cButton.transform.localPosition = new Vector3(0, 15f, 0);
            eButton.transform.localPosition = new Vector3(0, -85f, 0);
            pauseButtons = new UIButton[2];
            pauseButtons[0] = cButton.GetComponent<UIButton>();
            pauseButtons[1] = eButton.GetComponent<UIButton>();
          }
        } else {
          if (!gameMaster.isTraining) {
            pauseButtons = new UIButton[2];
            rButton.SetActive(false);
            cButton.transform.localPosition = new Vector3(0, 15f, 0);
            eButton.transform.localPosition = new Vector3(0, -85f, 0);
            pauseButtons[0] = cButton.GetComponent<UIButton>();
            pauseButtons[1] = eButton.GetComponent<UIButton>();
          }
        }
      }
    }
  }

  // Update is called once per frame

  void Update () {

    // While a ChangeLevel call is pending, the volume drops 0.05 per frame, reaching zero from 1.0
    // in 20 frames. Start restores it in the next scene.
    if (IsInvoking("ChangeLevel")) {
      AudioListener.volume -= 0.05f;
    }
    // After the race ends and VolumeOut has run, the volume eases down 0.005 per frame and stops
    // once it is no longer above 0.5, about 100 frames from full volume.
    if (volumeOut) {
      if (raceManager.IsRaceFinished) {
        if (AudioListener.volume > 0.5f) {
          AudioListener.volume -= 0.005f;
        }
      }
    }


    // exit is raised through the Exit property, which accepts it only while exitActive is true. It
    // is cleared here so that each request is handled once.
    if (exit) {
      exit = false;
      switch (gameManager.GameplayMode) {
        case GameMode.Championship:
          // In an F1 championship the first exit slides the results panel away and shows the
          // championship leaderboard; exitActive is cleared and restored two seconds later by
          // CanExit, so the second exit is what fades out. Other game types fade out at once.
          if (!leaderBoard && gameMaster.gameType == GameType.F1) {
            if (gameMaster.gameType == GameType.F1) {
              if (gameMaster.TwoPlayers) {
                if (gameMaster.isTraining1) {
                  Debug.Log("1");
                  fade.PlayReverse();
                  Invoke("ChangeLevel", fade.duration + 0.2f);
                } else {
                  Debug.Log("2");
                  leaderBoard = true;
                  exitActive = false;
                  endPanelPositionTween.delay = 0.0f;
                  endPanelPositionTween.to.x = -2000;
                  endPanelPositionTween.from.x = 0;
                  endPanelPositionTween.ResetToBeginning();
                  endPanelPositionTween.PlayForward();
                  endPanelAlphaTween.delay = 0.0f;
                  endPanelAlphaTween.PlayReverse();
                  championshipLeaderboard.gameObject.SetActive(true);
                  championshipLeaderboard.GetComponent<TweenPosition>().PlayForward();
                  Invoke("CanExit", 2.0f);
                }
              } else {
                if (gameMaster.isTraining) {
                  Debug.Log("3");
                  fade.PlayReverse();
                  Invoke("ChangeLevel", fade.duration + 0.2f);
                } else {
                  Debug.Log("4");
                  leaderBoard = true;
                  exitActive = false;
                  endPanelPositionTween.delay = 0.0f;
                  endPanelPositionTween.to.x = -2000;
                  endPanelPositionTween.from.x = 0;
                  endPanelPositionTween.ResetToBeginning();
                  endPanelPositionTween.PlayForward();
                  endPanelAlphaTween.delay = 0.0f;
                  endPanelAlphaTween.PlayReverse();
                  championshipLeaderboard.gameObject.SetActive(true);
                  championshipLeaderboard.GetComponent<TweenPosition>().PlayForward();
                  Invoke("CanExit", 2.0f);
                }
              }
            }
          } else {
            fade.PlayReverse();
            Invoke("ChangeLevel", fade.duration + 0.2f);
          }
          break;

        // Multiplayer returns to the main scene for the game type. With more than one local player
        // it goes to the leaderboard menu, otherwise to car selection.
        case GameMode.Multiplayer:

          switch (gameMaster.gameType) {
            case GameType.OR:
              gameManager.NextScene = "MainScene";
              break;
            case GameType.F1:
              gameManager.NextScene = "F1MainScene";
              break;
          }


          if (gameManager.Players > 1) {
            gameManager.ActiveMenu = "Multiplayer Local RaceLeaderboard";
          } else {
            gameManager.ActiveMenu = "Multiplayer Local CarSelect";
          }
          fade.PlayReverse();
          Invoke("ChangeLevel", fade.duration + 0.2f);
          break;

        case GameMode.TimeTrial:
          // While the cup has tracks left, the next scene is the cup's current track. RaceEnd has
          // already called NextTrack, so this is the following track. When the cup is finished,
          // the total time is saved as a high score and the game returns to the pre-play menu.
          if (!gameManager.Cup.Finished) {
            gameManager.Laps = gameManager.Cup.ActualTrackLaps;
            gameManager.NextScene = gameManager.Cup.ActualTrackScene;
            gameManager.StageName = gameManager.Cup.ActualTrackName;
          } else {
            if (gameMaster.gameType == GameType.F1) {
              gameManager.NextScene = "F1MainScene";
              GameMaster.Instance.SetHighScore((int)gameManager.Cup.difficulty, gameManager.TotalTime);
              GameMaster.Instance.SetHighScoreToLeaderboard((int)gameManager.Cup.difficulty, gameManager.TotalTime);
              gameManager.ActiveMenu = "Time Trial PrePlay Menu";
            } else {
              gameManager.NextScene = "MainScene";
              GameMaster.Instance.SetHighScore((int)gameManager.Cup.difficulty, gameManager.TotalTime);
              GameMaster.Instance.SetHighScoreToLeaderboard((int)gameManager.Cup.difficulty, gameManager.TotalTime);
              gameManager.ActiveMenu = "Time Trial PrePlay Menu";
            }

          }
          fade.PlayReverse();
          Invoke("ChangeLevel", fade.duration + 0.2f);
          break;

        default:
          gameManager.NextScene = "MainScene";
          if (gameManager.Players > 1) {
            gameManager.ActiveMenu = "Multiplayer Local RaceLeaderboard";
          } else {
            gameManager.ActiveMenu = "Multiplayer Local CarSelect";
          }

          fade.PlayReverse();
          Invoke("ChangeLevel", fade.duration + 0.2f);
          break;
      }
    }

    // The label and icon are rewritten only when the sprite differs from the wanted one, so they
    // are not reset every frame.
    if (gameManager.IsOffTV) {
      if (offTVIcon.spriteName != "wiiUgamepadIcon") {
        offTvText.text = "Look at the Wii U GamePad";
        offTVIcon.spriteName = "wiiUgamepadIcon";
        offTVIcon.width = 60;
        offTVIcon.height = 35;
      }
    } else {
      if (offTVIcon.spriteName != "menos") {
        offTvText.text = "Enable Off-TV";
        offTVIcon.spriteName = "menos";
        offTVIcon.width = 30;
        offTVIcon.height = 30;
      }
    }
    // Feeds the cursor-move delay checked in MousePauseCursor.
    if (gameplayManager.Pause) {
      frameCounter++;
    }
  }

  void RemoveTrackInfo() {
    trackInfoPanel.GetComponent<TweenPosition>().PlayReverse();
    trackInfoPanel.GetComponent<TweenAlpha>().PlayReverse();
  }

  /// <summary>
  /// Clears the per-track time-trial times and loads the loading scene for the game type. It is
  /// always reached through Invoke, after the fade or after PauseChangeLevel.
  /// </summary>
  void ChangeLevel() {
    gameMaster.timeTrialActual = new float[3];
    Application.LoadLevel(GameMaster.Instance.gameType == GameType.F1 ? "F1LoadingScene" : "LoadingScene");
  }
  /// <summary>
  /// Reopens exit requests. Invoked two seconds after RaceEnd and after the leaderboard swap, so an
  /// early button press cannot skip the results.
  /// </summary>
  void CanExit() {
    exitActive = true;
  }
  /// <summary>
  /// Starts the slow volume fade handled in Update and plays the camera's depth-of-field animation.
  /// </summary>
  void VolumeOut() {
    volumeOut = true;
    Camera.main.GetComponent<Animation>().Play("camera_dof");
  }

  //start ordering

  void SortPlayers () {
    float timeAux;
    string idAux, nameAux;
    bool playerAux;
    for (int i = 0; i < times.Count; i++) {
      for (int a = i + 1; a < times.Count; a++) {
        if (times[i] > times[a]) {
          timeAux = times[a];
          idAux = ids[a]; 
          nameAux = names[a];
          playerAux = players[a];
          times[a] = times[i];
          ids[a] = ids[i];
          names[a] = names[i];
          players[a] = players[i];
          times[i] = timeAux;
          ids[i] = idAux;
          names[i] = nameAux;
          players[i] = playerAux;

        }
      }
    }
  }

  /// <summary>
  /// Records one finisher and returns its 1-based position in time order as a string. For example,
  /// a racer finishing with 70 s while 72 s and 75 s are already listed returns "1". If the id was
  /// added before, IndexOf reports its first entry.
  /// </summary>
  public string RacerFinished (string id, string name, float time, bool isPlayer) {
    Debug.Log("racer: " + name + " finished");
    times.Add(time);
    ids.Add(id);
    names.Add(name);
    players.Add(isPlayer);
    // For last-race championship types, arrival order (not time order) is written to
    // lastPlayersOrder. The id must parse as an int, and the array needs one slot per recorded
    // finisher. F1 training runs skip this step.
    if (gameManager.cType == ChampionType.LastRace || gameManager.cType == ChampionType.LastRaceI) {
      switch (gameMaster.gameType) {
        case GameType.OR:
          gameManager.lastPlayersOrder[lastOrderCounter] = int.Parse(id);
          lastOrderCounter++;
          Debug.Log("log_1");
          break;
        case GameType.F1:
          if (gameMaster.TwoPlayers) {
            if (!gameMaster.isTraining1) {
              gameManager.lastPlayersOrder[lastOrderCounter] = int.Parse(id);
              lastOrderCounter++;
              Debug.Log("log_2");
            } else {

              Debug.Log("GameplayUIManager: it is training, don't save lastPlayersOrder");
            }
          } else {
            if (!gameMaster.isTraining) {
              gameManager.lastPlayersOrder[lastOrderCounter] = int.Parse(id);
              lastOrderCounter++;
              Debug.Log("log_2");
            } else {
              Debug.Log("GameplayUIManager: it is training, don't save lastPlayersOrder");
            }
          }
          break;
      }
    }

    SortPlayers();

    // The results screen opens once the number of recorded finishers reaches the race's player
    // count.
    if (players.Count >= raceManager.RacePlayers) {
      RaceEnd();
    }

    return (ids.IndexOf(id) + 1) + "";
  }

  CameraRig cameraRig;

  TweenPosition endPanelPositionTween;
  TweenAlpha endPanelAlphaTween;

  public bool finished {
    get {
      return _finished;
    }
    set {
      _finished = value;
    }
  } 

  private bool _finished;

  GameMaster gameMaster;

  /// <summary>
  /// Closes the race. It sets finished, turns on depth of field for every game camera, shows the
  /// continue button, re-enables exit after two seconds and starts the volume fade once the end
  /// panel's slide delay has passed. It then fills either the results table or the time-trial
  /// panel.
  /// </summary>
  void RaceEnd () {
    _finished = true;

    if (cameraRig == null) {
      cameraRig = FindObjectOfType<CameraRig>();
    }

    for (int i = 0; i < cameraRig.gameCameras.Length; i++) {
      cameraRig.gameCameras[i].GetComponent<DepthOfFieldScatter>().enabled = true;
    }

    OnScreenLog.Add("HECHO");
    if (endContainer != null) {
      endContainer.SetActive(true);
    }
    continueButton.SetActive(true);
    Invoke("CanExit", 2.0f);
    // Uses the end panel tween's delay so the audio fade begins when the panel starts to slide in.
    Invoke("VolumeOut", endPanelPositionTween.delay);
    if (gameManager.GameplayMode != GameMode.TimeTrial) {

      endPanel.SetActive(true);
      playerLabels = playerList.GetComponentsInChildren<UILabel>();
      timeLabels = timeList.GetComponentsInChildren<UILabel>();
      positionLabels = positionList.GetComponentsInChildren<UILabel>();



      SortPlayers();


      // Hides every row past the race's player count or past the roster size for the game type.
      for (int a = 0; a < playerLabels.Length; a++) {
        if (a + 1 > raceManager.RacePlayers || a >= globalPlayers) {
          playerLabels[a].gameObject.SetActive(false);
          timeLabels[a].gameObject.SetActive(false);
          positionLabels[a].gameObject.SetActive(false);


        }
      }

      for (int a = 0; a < times.Count; a++) {
        if (ids[a] != string.Empty) {
          Color thisPlayerColor = Color.white;
          // Multiplayer colours only ids 1 to 4 and shows other ids in white. Other modes colour
          // ids 1 to 10 and default to black.
          if (gameManager.GameplayMode == GameMode.Multiplayer) {
            switch (ids[a]) {
              case "1":
                thisPlayerColor = Color.black;
                break;
              case "2":
                thisPlayerColor = Color.blue;
                break;
              case "3":
                thisPlayerColor = Color.red;
                break;
              case "4":
                thisPlayerColor = Color.green;
                break;
              default:
                thisPlayerColor = Color.white;
                break;
            }
          } else {
            switch (ids[a]) {
              case "1":
                thisPlayerColor = Color.black;
                break;
              case "2":
                thisPlayerColor = Color.blue;
                break;
              case "3":
                thisPlayerColor = Color.red;
                break;
              case "4":
                thisPlayerColor = Color.green;
                break;
              case "5":
                thisPlayerColor = Color.yellow;
                break;
              case "6":
                thisPlayerColor = Color.magenta;
                break;
              case "7":
                thisPlayerColor = customWhite;
                break;
              case "8":
                thisPlayerColor = Color.cyan;
                break;
              case "9":
                thisPlayerColor = customFosforo;
                break;
              case "10":
                thisPlayerColor = customPurpura;
                break;
              default:
                thisPlayerColor = Color.black;
                break;
            }
          }
          playerLabels[a].color = thisPlayerColor;
          timeLabels[a].color = thisPlayerColor;
          positionLabels[a].color = thisPlayerColor;
          playerLabels[a].text = names[a];
          // 99999 is used as the time of a racer who did not finish; such rows show "OUT" and
          // never earn points. Racers 1 and 2 who finish set the finished-race flags.
          if (times[a] != 99999.0f) {
            timeLabels[a].text = gameManager.FormatTime(times[a], true, 2f, false);
            if (ids[a] == "1") {
              gameMaster.finishedRace = true;
            } else if (ids[a] == "2") {
              gameMaster.finishedRace2 = true;
            }
          } else {
            timeLabels[a].text = "OUT";

          }

          // Points come from playerPoints indexed by finishing position, so playerPoints needs an
          // entry for every finishing slot. Only multiplayer races count for the wins board.
          if (gameManager.GameplayMode == GameMode.Multiplayer && names[a].Contains("Player") && gameManager.Players > 1 && times[a] != 99999.0f) {
            Debug.Log(names[a] + " has ended in " + (a + 1) + " position. Earns " + gameplayManager.playerPoints[a] + " points.");
            gameManager.GivePointsToPlayer(int.Parse(ids[a]), gameplayManager.playerPoints[a], true);
          }
          // Championship cup points follow the same rule as multiplayer points. F1 training runs
          // award none.
          switch (gameMaster.gameType) {
            case GameType.OR:
              if (gameManager.GameplayMode == GameMode.Championship && times[a] != 99999.0f) {
                Debug.Log(names[a] + " has ended in " + (a + 1) + " position. Earns " + gameplayManager.playerPoints[a] + " points.");
                gameManager.AddCupPoints(int.Parse(ids[a]), gameplayManager.playerPoints[a]);

              }
              break;
            case GameType.F1:
              if (gameMaster.TwoPlayers) {
                if (!gameMaster.isTraining1) {
                  if (gameManager.GameplayMode == GameMode.Championship && times[a] != 99999.0f) {
                    Debug.Log(names[a] + " has ended in " + (a + 1) + " position. Earns " + gameplayManager.playerPoints[a] + " points.");
                    gameManager.AddCupPoints(int.Parse(ids[a]), gameplayManager.playerPoints[a]);

                  }
                } else {
                  Debug.Log("it is training, no give scores");
                }
              } else {
                if (!gameMaster.isTraining) {
                  if (gameManager.GameplayMode == GameMode.Championship && times[a] != 99999.0f) {
                    Debug.Log(names[a] + " has ended in " + (a + 1) + " position. Earns " + gameplayManager.playerPoints[a] + " points.");
                    gameManager.AddCupPoints(int.Parse(ids[a]), gameplayManager.playerPoints[a]);

                  }
                } else {
                  Debug.Log("it is training, no give scores");
                }
              }
              break;
          }
        }
      }

      if (gameManager.GameplayMode == GameMode.Championship) {

        // The championship leaderboard is prepared here but only shown when the first exit in
        // Update slides it in.
        championshipLeaderboard.GetComponent<ChampionshipLeaderBoard>().Activate();

      }

    } else {
      //end of time trial
      endContainer.SetActive(true);
      gameManager.SetTrackTime(raceManager.RegisteredRacers[0].RacerTotalTime);
      timeTrialPanel.SetActive(true);
      timeTrialPanel.GetComponent<TimeTrialLeaderBoard>().Activate();
      gameManager.Cup.NextTrack();

    }
  }

  /**************PAUSE MENU************/


  public void PauseAll () {

    // Does nothing if the game is already paused. It resets the move delay and highlights the
    // first button only.
    if (!gameplayManager.Pause) {
      if (cameraRig == null) {
        cameraRig = FindObjectOfType<CameraRig>();
      }
      cameraRig.DisableMinimap();
      gameplayManager.PauseGame(!gameplayManager.Pause);
      frameCounter = 0;
      pauseMenu.SetActive(true);
      for (int i = 0; i < pauseButtons.Length; i++) {
        pauseButtons[i].SendMessage("OnHover", false);
      }
      pauseButtons[0].SendMessage("OnHover", true);
      pauseCursor = 0;
      pausedAll = true;
    }
  }



  /// <summary>
  /// Toggles the pause for one player. When not paused, it pauses, opens the menu on the first
  /// button and records the player as owner. When paused, it resumes only for the owner or after
  /// PauseAll, and other players' presses are ignored.
  /// </summary>
  public void ActivePause (int player) {
    OnScreenLog.Add("ActivePause(" + player + ");");
    if (!gameplayManager.Pause) {
      if (cameraRig == null) {
        cameraRig = FindObjectOfType<CameraRig>();
      }
      cameraRig.DisableMinimap();
      gameplayManager.PauseGame(!gameplayManager.Pause);
      frameCounter = 0;
      pauseMenu.SetActive(true);
      for (int i = 0; i < pauseButtons.Length; i++) {
        // In F1 the restart button may have been hidden in Start, so inactive buttons are skipped.
        if (gameMaster.gameType == GameType.F1) {
          if (pauseButtons[i].gameObject.activeSelf)
            pauseButtons[i].SendMessage("OnHover", false);
        } else {
          pauseButtons[i].SendMessage("OnHover", false);
        }
      }
      pauseButtons[0].SendMessage("OnHover", true);
      pauseCursor = 0;
      playerPaused = player;

    } else {
      bool aux = false;
      // Resuming closes both menus and clears the confirmation, the owner and the pausedAll flag,
      // so the next pause starts fresh.
      if (playerPaused == player || (pausedAll)) {
        aux = true;
        if (aux) {
          if (cameraRig == null) {
            cameraRig = FindObjectOfType<CameraRig>();
          }
          cameraRig.EnableMiniMap();
          gameplayManager.PauseGame(!gameplayManager.Pause);
          frameCounter = 0;
          pauseMenu.SetActive(false);
          confirmMenu.SetActive(false);
          confirmed = false;
          playerPaused = 0;
          pausedAll = false;
        }
      } else {
        OnScreenLog.Add("aux is false");
      }
    }
  }

  /// <summary>
  /// Moves the highlight by pos on whichever menu is open: the pause menu if it is active,
  /// otherwise the confirm menu. Moves are accepted only for the owning player, before any level
  /// change, and once more than frameMovementDelay paused frames have passed.
  /// </summary>
  public void MousePauseCursor (int pos, int player) {
    if (pauseMenu.activeSelf) {
      if (!changedByPause && frameCounter > frameMovementDelay) {
        if (player == playerPaused || pausedAll) {
          frameCounter = 0;
          // A move past either end clamps the cursor and leaves the highlight as it is. For
          // example, with three buttons, cursor 2 and pos +1, the cursor stays at 2.
          if (pauseCursor + pos > pauseButtons.Length - 1) {
            pauseCursor = pauseButtons.Length - 1;
          } else {
            if (pauseCursor + pos < 0) {
              pauseCursor = 0;
            } else {
              pauseCursor += pos;
              for (int a = 0; a < pauseButtons.Length; a++) {
                if (a != pauseCursor) {
                  pauseButtons[a].SendMessage("OnHover", false);
                }
              }
              pauseButtons[pauseCursor].SendMessage("OnHover", true);
            }
          }
        }
      }
    } else {
      if (!changedByPause && frameCounter > frameMovementDelay) {
        if (player == playerPaused || pausedAll) {
          frameCounter = 0;
          if (confirmCursor + pos > confirmButtons.Length - 1) {
            confirmCursor = confirmButtons.Length - 1;
          } else {
            if (confirmCursor + pos < 0) {
              confirmCursor = 0;
            } else {
              confirmCursor += pos;
              for (int a = 0; a < confirmButtons.Length; a++) {
                if (a != confirmCursor) {
                  confirmButtons[a].SendMessage("OnHover", false);
                }
              }
              confirmButtons[confirmCursor].SendMessage("OnHover", true);
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Clicks the highlighted button of whichever menu is open. Only the owning player, or anyone
  /// after PauseAll, can confirm.
  /// </summary>
  public void Confirm (int player) {
    if (player == playerPaused || pausedAll) {
      if (pauseMenu.activeSelf) {
        pauseButtons[pauseCursor].SendMessage("OnClick");
      } else {
        confirmButtons[confirmCursor].SendMessage("OnClick");
      }

    }
  }

  /// <summary>
  /// Runs after the player accepts the confirm menu. It sets confirmed so that the next ExitButton
  /// or RestartButton call acts instead of asking again, choosing between them by the pause cursor
  /// left from before the confirm menu opened.
  /// </summary>
  public void YesButton () {
    confirmed = true;
    if (gameMaster.gameType == GameType.F1) {
      if (gameManager.GameplayMode == GameMode.Championship) {
        if (gameMaster.isTraining || gameMaster.isTraining1) {
          switch (pauseCursor) {
            case 1:
              RestartButton();
              break;
            case 2:
              ExitButton();
              break;
          }
        } else {
          // With the two-button layout built in Start, index 1 is the exit button, so both indices
          // lead to ExitButton.
          switch (pauseCursor) {
            case 1:
              ExitButton();
              break;
            case 2:
              ExitButton();
              break;
          }
        }
      } else {
        switch (pauseCursor) {
          case 1:
            RestartButton();
            break;
          case 2:
            ExitButton();
            break;
        }
      }
    } else {
      switch (pauseCursor) {
        case 1:
          RestartButton();
          break;
        case 2:
          ExitButton();
          break;
      }
    }
  }

  /// <summary>
  /// Backs out of the confirm menu to the pause menu, keeping the earlier cursor highlighted.
  /// </summary>
  public void NoButton () {
    confirmed = false;
    confirmMenu.SetActive(false);
    pauseMenu.SetActive(true);
    pauseButtons[pauseCursor].SendMessage("OnHover", true);
  }

  /// <summary>
  /// The first call, with confirmed false, only opens the confirm menu. After YesButton, it sets
  /// the next scene and menu for the mode, fades out and loads the loading scene. The finished-race
  /// flags for players 1 and 2 are cleared on every call.
  /// </summary>
  public void ExitButton () {
    if (confirmed) {

      if (!changedByPause) {
        if (gameMaster.gameType == GameType.F1) {
          if (cameraRig == null) {
            cameraRig = FindObjectOfType<CameraRig>();
          }
          cameraRig.DisableMinimap();
          switch (gameManager.GameplayMode) {
            case GameMode.Championship:

              // Leaving an F1 championship on its first track clears the finishing order and the
              // circuit order and points arrays of the one-player or two-player set.
              if (gameManager.Cup.actualTrack == 0) {


                Debug.Log("SE HA LEIDO ESTO");
                for (int i = 0; i < gameManager.lastPlayersOrder.Length; i++) {
                  gameManager.lastPlayersOrder[i] = 0;
                }
                if (gameMaster.TwoPlayers) {
                  for (int i = 0; i < gameMaster.circuitOrder1.Length; i++) {
                    gameMaster.circuitOrder1[i] = 0;
                  }

                  for (int i = 0; i < gameMaster.circuitPoints1.Length; i++) {
                    gameMaster.circuitPoints1[i] = 0;
                  }
                } else {
                  for (int i = 0; i < gameMaster.circuitOrder.Length; i++) {
                    gameMaster.circuitOrder[i] = 0;
                  }

                  for (int i = 0; i < gameMaster.circuitPoints.Length; i++) {
                    gameMaster.circuitPoints[i] = 0;
                  }
                }
              }
              Debug.Log("GameplayUIManager: no need to reset, just change screen");
              gameManager.stageName = string.Empty;
              gameManager.NextScene = "F1MainScene";
              gameManager.ActiveMenu = "Championship Preview";
              break;

            case GameMode.TimeTrial:
              gameManager.DesactivateCupMode();
              gameManager.NextScene = "F1MainScene";
              gameManager.ActiveMenu = "Main ModeSelect";
              Debug.Log("GameplayUIManager: reset values for time trial");

              break;
            case GameMode.Training:
              gameManager.Players = 0;
              gameManager.UnassignController(1);
              gameManager.SelectCar(1, CarType.Jeep);
              gameManager.NextScene = "F1MainScene";
              gameManager.ActiveMenu = "Main ModeSelect";
              break;

            case GameMode.Multiplayer:
              gameManager.DesactivateCupMode();
              gameManager.NextScene = "F1MainScene";
              gameManager.ActiveMenu = "Main ModeSelect";
              Debug.Log("GameplayUIManager: reset values for time trial");

              break;

          }

          fade.PlayReverse();
          Invoke("ChangeLevel", fade.duration + 0.2f);
          // changedByPause is set before PauseChangeLevel so that cursor moves and repeated clicks
          // are ignored while the level change is pending.
          changedByPause = true;
          fade.duration = 1.0f;
          PauseChangeLevel();
          fade.PlayReverse();
          pauseMenu.SetActive(false);
          confirmMenu.SetActive(false);
        } else {
          if (gameManager.GameplayMode == GameMode.Championship || gameManager.GameplayMode == GameMode.TimeTrial) {
            gameManager.DesactivateCupMode();

          }
          if (gameManager.GameplayMode == GameMode.Training) {
            gameManager.Players = 0;
            gameManager.UnassignController(1);
            gameManager.SelectCar(1, CarType.Jeep);
          }
          fade.PlayReverse();
          Invoke("ChangeLevel", fade.duration + 0.2f);

          gameManager.NextScene = "MainScene";
          gameManager.ActiveMenu = "Main ModeSelect";
          changedByPause = true;
          fade.duration = 1.0f;
          PauseChangeLevel();
          fade.PlayReverse();
          pauseMenu.SetActive(false);
          confirmMenu.SetActive(false);

        }

      }
    } else {
      ShowConfirmMenu();
    }
    gameMaster.finishedRace = false;
    gameMaster.finishedRace2 = false;
  }

  /// <summary>
  /// Works like ExitButton: the first call asks for confirmation, and after YesButton it sets the
  /// next scene and reloads through PauseChangeLevel.
  /// </summary>
  public void RestartButton () {
    if (confirmed) {

      if (!changedByPause) {
        // A championship or time trial outside training restarts from the cup's first track, with
        // its laps, scene and name. Any other mode reloads the current scene.
        if (gameManager.GameplayMode == GameMode.Championship || gameManager.GameplayMode == GameMode.TimeTrial) {
          gameManager.ResetTimeTrial();
          gameManager.ResetPointsVariation();
          if (!gameMaster.isTraining1 && !gameMaster.isTraining) {
            Debug.Log("FATAL");
            gameManager.Cup.ActualTrack = 0;
            gameManager.Laps = gameManager.Cup.ActualTrackLaps;
            gameManager.NextScene = gameManager.Cup.ActualTrackScene;
            gameManager.StageName = gameManager.Cup.ActualTrackName;
            if (gameMaster.gameType == GameType.F1) {
              if (gameManager.GameplayMode != GameMode.Championship) {
                // An F1 time trial gets a new zeroed finishing-order array sized by the roster,
                // and an F1 championship has its cup points cleared.
                gameManager.lastPlayersOrder = new int[globalPlayers];
                for (int i = 0; i < gameManager.lastPlayersOrder.Length; i++) {
                  gameManager.lastPlayersOrder[i] = 0;
                  Debug.Log("log_1");
                }
              } else {
                gameManager.ResetCupPoints();
                gameManager.ResetPointsVariation();
              }
            }
          }
        } else {
          gameManager.NextScene = Application.loadedLevelName;
        }
        changedByPause = true;
        fade.duration = 1.0f;
        PauseChangeLevel();
        fade.PlayReverse();
        pauseMenu.SetActive(false);
        confirmMenu.SetActive(false);
      }
    } else {
      ShowConfirmMenu();
    }
  }

  /// <summary>
  /// Swaps the pause menu for the confirm menu and highlights its first button. pauseCursor is left
  /// unchanged for YesButton to read.
  /// </summary>
  void ShowConfirmMenu () {
    pauseMenu.SetActive(false);
    confirmMenu.SetActive(true);
    confirmCursor = 0;
    confirmButtons[0].SendMessage("OnHover", true);
  }


  /// <summary>
  /// Invoke runs on scaled time, so timeScale is set back to 1 first. Otherwise, if the pause has
  /// frozen time, ChangeLevel would never fire.
  /// </summary>
  void PauseChangeLevel () {
    Time.timeScale = 1f;
    Invoke("ChangeLevel", 1.05f);
  }

  /// <summary>
  /// ActivePause is called with the current owner, so the pause toggles off whichever player opened
  /// it.
  /// </summary>
  public void ResumeButton () {
    if (cameraRig == null) {
      cameraRig = FindObjectOfType<CameraRig>();
    }
    cameraRig.EnableMiniMap();
    ActivePause(playerPaused);
  }

  /// <summary>
  /// True while a pause started by PauseAll is open. It lets every player act on the menu.
  /// </summary>
  private bool pausedAll = false;

  /// <summary>
  /// Write-only exit request. It is ignored unless exitActive is true, which CanExit sets two
  /// seconds after the race ends or after the leaderboard swap.
  /// </summary>
  public bool Exit {
    set {
      if (exitActive) {
        this.exit = value;
      }
    }
  }

  public bool canPause = false;
}
