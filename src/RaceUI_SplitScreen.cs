/*
 * Draws the immediate-mode GUI for a two-player split-screen race on the Race_Manager of the same
 * object, and takes show/hide requests through the IRGKUI properties. Update resolves the two
 * players' Racer_Detail, rebuilds every window rectangle from the current screen size and runs the
 * image-countdown hide timer. OnGUI, on repaint only, draws per-player placement, lap and
 * wrong-way windows in the top and bottom halves, plus the shared countdown, GO, results and
 * checkpoint windows. The character countdown hands over to the GO window when its count reaches
 * 0.
 */
using UnityEngine;
using RacingGameKit;
using System.Collections.Generic;
using System;

[AddComponentMenu("Racing Game Kit/UI/Race UI - Split Screen")]
[RequireComponent(typeof(Race_Manager))]
public class RaceUI_SplitScreen : MonoBehaviour, RacingGameKit.Interfaces.IRGKUI
{

    /// <summary>
    /// These are the start-light textures for the Images countdown style. All four must be set, or
    /// a warning label is drawn instead of the lights.
    /// </summary>
    public Texture2D StartRedTexture;
    public Texture2D StartGreenTexture;
    public Texture2D StartYellowTexture;
    public Texture2D StartBlankTexture;
    public Texture2D WrongWayTexture;

    //Window Position and sizing
    float iScreenWidth;
    float iScreenHeight;

    Rect windowPlacementP1;
    Rect windowPlacementP2;

    Rect windowTimeP1;
    Rect windowTimeP2;

    Rect windowCountdownCharacter;
    public bool _ShowCharacterCountdown = false;

    Rect windowCountdownImage;
    public bool _ShowImageCountdown = false;
    /// <summary>
    /// Set when the image countdown is told to hide. processHideTimers then keeps it shown for
    /// ImageCountdownDelay more seconds before clearing both flags.
    /// </summary>
    bool StartHideTimerForImageCoutdown = false;

    Rect windowResults;
    public bool _ShowResults = false;

    Rect windowCheckPointTimer;
    public bool _ShowCheckPointTimer = false;

    Rect windowWrongP1;
    Rect windowWrongP2;
    public bool _ShowWrongWay = false;

    Rect windowGo;
    public bool _ShowGoWindow = false;

    public enum enumCoundownStyle
    {
        Character = 1,
        Images = 2
    }

    public enumCoundownStyle CountdownWindowStyle = enumCoundownStyle.Character;

    public bool _ShowPlacementWindow = true;
    public bool _ShowTimeWindow = true;

    Race_Manager _RaceManager;
    List<Racer_Detail> RacerList;

    public int ImageCountdownDelay = 1; //This controls the length of time the graphical countdown stays on screen. It is in seconds.
    /// <summary>
    /// Both this and ImageCountdownDelay are decremented in place and never restored here, so each
    /// delay is spent once per component.
    /// </summary>
    public int GoHideWindowDelay = 1;

    /// <summary>
    /// A one-second tick shared by processHideTimers and CountDownForGoWindow. Each of them resets
    /// it to 1 whenever it drops below 0.1.
    /// </summary>
    float countdown_internal_timer = 1;

    /// <summary>
    /// Written by the race manager through CurrentCount and read by both countdown renderers.
    /// </summary>
    float currentCount;

    public GUISkin UISkin;

    Racer_Detail Player1;
    Racer_Detail Player2;

    bool racersFound = false;

    /// <summary>
    /// Set by RenderCountdownWindow when the count reaches 0, so OnGUI starts running the GO timer.
    /// </summary>
    bool isGoShowing = false;

    // Use this for initialization
    void Start()
    {
        iScreenWidth = Screen.width;
        iScreenHeight = Screen.height;

        // RequireComponent ensures a Race_Manager sits on this object.
        _RaceManager = GetComponent(typeof(Race_Manager)) as Race_Manager;
        // The results window lists racers in this list's order.
        RacerList = _RaceManager.RegisteredRacers;
    }

    void Update()
    {
        // The players are resolved once the race manager has both, because Race_Manager may
        // register them after Start runs.
        if (!racersFound)
        {
            // The lookup starts once Player1 is registered; Player2 is looked up once it is
            // registered too.
            if (_RaceManager.Player1 != null || _RaceManager.Player1 != null)
            {
           
                Racer_Register P1 = _RaceManager.Player1.gameObject.GetComponent(typeof(Racer_Register)) as Racer_Register;
                if (P1 != null)
                {
                    Player1 = P1.RacerDetail;
                }

                Racer_Register P2 = _RaceManager.Player2 == null ? null : _RaceManager.Player2.gameObject.GetComponent(typeof(Racer_Register)) as Racer_Register;
                if (P2 != null)
                {
                    Player2 = P2.RacerDetail;
                }

                // Set even if a player has no Racer_Register, so a missing register is never
                // retried and that player's detail stays null; until Player2 is registered the
                // lookup runs again.
                racersFound = _RaceManager.Player2 != null;
            }
        }

        iScreenWidth = Screen.width;
        iScreenHeight = Screen.height;

        // Rectangles are rebuilt every frame, so windows follow a resolution change and any
        // position returned by GUI.Window lasts one frame. Player 2 windows start at height/2 +
        // 20; for example, at 1280x720 the P2 placement window starts at (1080, 380).
        windowPlacementP1 = new Rect(iScreenWidth - 200, 20, 300, 300);
        windowPlacementP2 = new Rect(iScreenWidth - 200, iScreenHeight / 2 + 20, 300, 300);

        windowTimeP1 = new Rect(10, 20, 350, 215);
        windowTimeP2 = new Rect(10, iScreenHeight / 2 + 20, 350, 215);

        windowCountdownCharacter = new Rect((iScreenWidth / 2 - 300), iScreenHeight / 2 - 100, 600, 200);
        windowCountdownImage = new Rect((iScreenWidth / 2 - 150), iScreenHeight / 2 - 50, 300, 150);
        windowGo = new Rect((iScreenWidth / 2 - 300), iScreenHeight / 2 - 100, 600, 200);

        windowResults = new Rect((iScreenWidth / 2 - 200), iScreenHeight / 2 - 125, 400, 250);

        windowCheckPointTimer = new Rect((iScreenWidth / 2 - 150), 20, 300, 215);

        // Each wrong-way icon sits 100 pixels above the middle of its half: for example, y 80 for
        // P1 and y 440 for P2 at height 720.
        windowWrongP1 = new Rect((iScreenWidth / 2 - 20), iScreenHeight / 4 - 100, 100, 100);
        windowWrongP2 = new Rect((iScreenWidth / 2 - 20), (iScreenHeight / 4) * 3 - 100, 100, 100);

        processHideTimers();

    }

    void processHideTimers()
    {
        // Each time the shared tick falls below 0.1, one second of ImageCountdownDelay is spent
        // and the tick is reset. With a delay of 1 and a tick starting at 1, the images hide about
        // 0.9 s after the request.
        if (StartHideTimerForImageCoutdown == true)
        {
            countdown_internal_timer -= Time.deltaTime;
            if (ImageCountdownDelay > 0)
            {
                if (countdown_internal_timer < 0.1f)
                {
                    ImageCountdownDelay -= 1;
                    countdown_internal_timer = 1;
                }

                _ShowImageCountdown = true;
            }
            else
            {
                _ShowImageCountdown = false;
                StartHideTimerForImageCoutdown = false;
            }
        }
    }

    void OnGUI()
    {
        // Only repaint events draw here, so the GO timer's Time.deltaTime steps run once per
        // repainted frame.
        if (Event.current.type.Equals(EventType.Repaint))
        {
            if (isGoShowing)
            {
                CountDownForGoWindow();
            }

            if (UISkin != null)
            {
                GUI.skin = UISkin;
            }



            if (_ShowPlacementWindow == true)
            {
                // Window IDs must be unique per frame; the 800s are placement, the 850s lap time,
                // the 900s wrong-way.
                // A player not resolved yet, or without a Racer_Register, has no windows.
                if (Player1 != null) windowPlacementP1 = GUI.Window(800, windowPlacementP1, RenderPlacementWindowP1, string.Empty, "PlacementWindowStyle");
                if (Player2 != null) windowPlacementP2 = GUI.Window(801, windowPlacementP2, RenderPlacementWindowP2, string.Empty, "PlacementWindowStyle");
            }

            if (_ShowTimeWindow == true)
            {
                if (Player1 != null) windowTimeP1 = GUI.Window(850, windowTimeP1, RenderLapWindowP1, string.Empty, "LapWindowStyle");
                if (Player2 != null) windowTimeP2 = GUI.Window(851, windowTimeP2, RenderLapWindowP2, string.Empty, "LapWindowStyle");
            }


            // The character, image and GO windows share window ID 999. RenderCountdownWindow
            // clears the character flag at 0, and the GO flag is set by CountDownForGoWindow on
            // the following repaint.
            if (_ShowCharacterCountdown == true)
            {
                windowCountdownCharacter = GUI.Window(999, windowCountdownCharacter, RenderCountdownWindow, string.Empty, "CountDownWindowStyle");
            }
            if (_ShowImageCountdown == true)
            {
                windowCountdownImage = GUI.Window(999, windowCountdownImage, RenderCountDownWindowImages, string.Empty, "TransparentWindow");
            }
            if (_ShowGoWindow == true)
            {
                windowGo = GUI.Window(999, windowGo, RenderGoWindow, string.Empty, "CountDownWindowStyle");
            }

            if (_ShowResults == true)
            {
                // Results use ID 4 and the checkpoint timer ID 5, apart from the per-player 800,
                // 850 and 900 ranges.
                windowResults = GUI.Window(4, windowResults, RenderResultsWindow, "RACE RESULTS", "ResultsWindowStyle");
            }

            if (_ShowCheckPointTimer == true)
            {
                windowCheckPointTimer = GUI.Window(5, windowCheckPointTimer, RenderCheckPointTimer, string.Empty, "LapWindowStyle");
            }

            if (Player1 != null && Player1.RacerWrongWay == true)
            {
                windowWrongP1 = GUI.Window(900, windowWrongP1, RenderWrongWayWindowP1, string.Empty, "TransparentWindow");
            }

            if (Player2 != null && Player2.RacerWrongWay == true)
            {
                windowWrongP2 = GUI.Window(901, windowWrongP2, RenderWrongWayWindowP2, string.Empty, "TransparentWindow");
            }

        }
    }


    #region IRGKUI members

    public float CurrentCount
    {
        get { return currentCount; }
        set { currentCount = value; }
    }

    public bool ShowCountdownWindow
    {
        get { return _ShowCharacterCountdown; }

        set
        {

            // In Character style the value passes straight through. In Images style, true shows
            // the lights at once, but false only starts the hide timer, so they linger. The getter
            // reports the character flag alone, so in Images style it reads false.
            if (CountdownWindowStyle == enumCoundownStyle.Character)
            {
                _ShowCharacterCountdown = value;
            }
            else
            {
                if (value == true)
                {
                    _ShowImageCountdown = value;
                }
                else
                {
                    StartHideTimerForImageCoutdown = true;
                }
            }
        }
    }

    public bool ShowPlacementWIndow
    {
        get { return _ShowPlacementWindow; }
        set
        {
            _ShowPlacementWindow = value;
        }
    }

    public bool ShowTimeWindow
    {
        get { return _ShowTimeWindow; }
        set
        {
            _ShowTimeWindow = value;
        }
    }

    public bool ShowCheckPointWindow
    {
        get { return _ShowCheckPointTimer; }
        set
        {
            _ShowCheckPointTimer = value;
        }
    }

    public bool ShowWrongWayWindow
    {
        get { return _ShowWrongWay; }
        set
        {
            _ShowWrongWay = value;
        }
    }

    /// <summary>
    /// Hides the placement, time and checkpoint windows and shows the results. Wrong-way and
    /// countdown windows are left as they are.
    /// </summary>
    public void ShowResultsWindow()
    {
        _ShowPlacementWindow = false;
        _ShowTimeWindow = false;
        _ShowPlacementWindow = false;
        _ShowResults = true;
        _ShowCheckPointTimer = false;
    }
    #endregion

    #region Rendered Windows

    void RenderCountdownWindow(int windowID)
    {
        string CountDownDisplay;

        CountDownDisplay = currentCount.ToString();

        // The opening count, equal to TimerCountdownFrom, shows "Ready!". At 0 the label still
        // draws "0" this frame while the window hides itself and starts GO. If the countdown
        // starts at 0, it shows "Ready!" and GO never starts.
        if (currentCount == _RaceManager.TimerCountdownFrom)
        {
            CountDownDisplay = "Ready!";
        }
        else
        {
            if (CountDownDisplay == "0")
            {
                _ShowCharacterCountdown = false;
                isGoShowing = true;
            }
        }


        GUI.Label(new Rect(280, 70, 35, 20), CountDownDisplay, "CountDownText");
    }

    void RenderCountDownWindowImages(int WindowID)
    {
        if (StartBlankTexture != null && StartRedTexture != null && StartYellowTexture != null && StartGreenTexture != null)
        {
            // Red is always lit, yellow once the count is 1 or less, and green at 0. For example,
            // count 2 shows red, blank, blank, and count 0 shows red, yellow, green.
            GUI.DrawTexture(new Rect(0, 0, 100, 100), StartRedTexture);

            if (currentCount <= 1)
            {
                GUI.DrawTexture(new Rect(100, 0, 100, 100), StartYellowTexture);
            }
            else
            {
                GUI.DrawTexture(new Rect(100, 0, 100, 100), StartBlankTexture);
            }

            if (currentCount == 0)
            {
                GUI.DrawTexture(new Rect(200, 0, 100, 100), StartGreenTexture);
            }
            else
            {
                GUI.DrawTexture(new Rect(200, 0, 100, 100), StartBlankTexture);
            }
        }
        else
        {
            GUI.Label(new Rect(280, 70, 35, 20),"MISSING TEXTURE!" , "CountDownText");
        }
    }

    void RenderGoWindow(int windowID)
    {
        GUI.Label(new Rect(280, 70, 35, 20), "GO!", "CountDownText");
    }

    /// <summary>
    /// Uses the same tick scheme as processHideTimers, driven from OnGUI instead of Update. The GO
    /// window stays up while GoHideWindowDelay is above 0, and each tick spends one.
    /// </summary>
    void CountDownForGoWindow()
    {
        if (isGoShowing == true)
        {
            countdown_internal_timer -= Time.deltaTime;
            if (GoHideWindowDelay > 0)
            {
                if (countdown_internal_timer < 0.1f)
                {
                    GoHideWindowDelay -= 1;
                    countdown_internal_timer = 1;
                }

                _ShowGoWindow = true;
            }
            else
            {
                _ShowGoWindow = false;
                isGoShowing = false;
            }
        }
    }

    /// <summary>
    /// After Player1 finishes, the current time reads "00:00:00", because FormatTime returns its
    /// default string for 0.
    /// </summary>
    void RenderLapWindowP1(int windowID)
    {
        GUI.Label(new Rect(5, 0, 90, 20), "Player 1", "PL_LapLabel_Gray");
        GUI.Label(new Rect(5, 15, 90, 20), "LAP", "PL_LapLabel_Gray");
        GUI.Label(new Rect(100, 10, 70, 20), Player1.RacerLap.ToString() + "/" + _RaceManager.RaceLaps.ToString(), "PL_LapLabelBig_White");

        GUI.Label(new Rect(5, 55, 90, 20), "CURRENT", "PL_LapLabel_Gray");
        if (Player1.RacerFinished == false)
        {
            GUI.Label(new Rect(100, 50, 70, 20), FormatTime(Player1.RacerCurrentLapTime, true, 2), "PL_LapLabelBig_White");
        }
        else
        {
            GUI.Label(new Rect(100, 50, 70, 20), FormatTime(0, true, 2), "PL_LapLabelBig_White");
        }

        GUI.Label(new Rect(5, 95, 90, 20), "LAST", "PL_LapLabel_Gray");
        GUI.Label(new Rect(100, 90, 70, 20), FormatTime(Player1.RacerLastTime, true, 2), "PL_LapLabelBig_White");

        GUI.Label(new Rect(5, 135, 90, 20), "BEST", "PL_LapLabel_Gray");
        GUI.Label(new Rect(100, 130, 70, 20), FormatTime(Player1.RacerBestTime, true, 2), "PL_LapLabelBig_White");
    }

    /// <summary>
    /// Mirrors RenderLapWindowP1 for Player2, so a layout change must be made in both.
    /// </summary>
    void RenderLapWindowP2(int windowID)
    {
        GUI.Label(new Rect(5, 0, 90, 20), "Player 2", "PL_LapLabel_Gray");
        GUI.Label(new Rect(5, 15, 90, 20), "LAP", "PL_LapLabel_Gray");
        GUI.Label(new Rect(100, 10, 70, 20), Player2.RacerLap.ToString() + "/" + _RaceManager.RaceLaps.ToString(), "PL_LapLabelBig_White");

        GUI.Label(new Rect(5, 55, 90, 20), "CURRENT", "PL_LapLabel_Gray");
        if (Player2.RacerFinished == false)
        {
            GUI.Label(new Rect(100, 50, 70, 20), FormatTime(Player2.RacerCurrentLapTime, true, 2), "PL_LapLabelBig_White");
        }
        else
        {
            GUI.Label(new Rect(100, 50, 70, 20), FormatTime(0, true, 2), "PL_LapLabelBig_White");
        }

        GUI.Label(new Rect(5, 95, 90, 20), "LAST", "PL_LapLabel_Gray");
        GUI.Label(new Rect(100, 90, 70, 20), FormatTime(Player2.RacerLastTime, true, 2), "PL_LapLabelBig_White");

		GUI.Label(new Rect(5, 135, 90, 20), "BEST", "PL_LapLabel_Gray");
		GUI.Label(new Rect(100, 130, 70, 20), FormatTime(Player2.RacerBestTime, true, 2), "PL_LapLabelBig_White");
    }

    void RenderPlacementWindowP1(int windowID)
    {
        GUI.Label(new Rect(5, 15, 90, 20), "POS", "PL_LapLabel_Gray");
		// Shows the standing over the count of all registered racers, for example "2/6".
		GUI.Label(new Rect(100, 10, 70, 20), Player1.RacerStanding.ToString() + "/" + _RaceManager.RegisteredRacers.Count, "PL_LapLabelBig_White");
    }

    void RenderPlacementWindowP2(int windowID)
    {
        GUI.Label(new Rect(5, 15, 90, 20), "POS", "PL_LapLabel_Gray");
		GUI.Label(new Rect(100, 10, 70, 20), Player2.RacerStanding.ToString() + "/" + _RaceManager.RegisteredRacers.Count, "PL_LapLabelBig_White");
    }

    /// <summary>
    /// Each racer takes two 20-pixel rows, starting at y 60: time or status with place and name,
    /// then the lap times. Finished racers show total time, destroyed unfinished ones "DNF", and
    /// the rest their distance in whole metres, with negatives clamped to 0.
    /// </summary>
    void RenderResultsWindow(int windowID)
    {
        float yStartPos = 60;

        for (int i = 0; i < RacerList.Count; i++)
        {
            float Distance = RacerList[i].RacerDistance;
            if (Distance < 0)
            {
                Distance = 0;
            }

            if (RacerList[i].RacerFinished == true)
            {
                GUI.Label(new Rect(10, yStartPos, 55, 20), FormatTime(RacerList[i].RacerTotalTime, true, 2), "PL_Time_White");
            }
            else
            {
                if (RacerList[i].RacerDestroyed == true)
                {
                    GUI.Label(new Rect(10, yStartPos, 55, 20), "DNF", "PL_Time_White");
                }
                else
                {
                    GUI.Label(new Rect(10, yStartPos, 55, 20), String.Format("{0:0}m", Distance), "PL_Time_White");
                }
            }

            GUI.Label(new Rect(65, yStartPos, 20, 20), (i + 1) + ".", "PL_Time_White");

            GUI.Label(new Rect(90, yStartPos, 150, 20), RacerList[i].RacerName.ToString(), "PL_Label_White");

            //Add Lap Times
            string LapTimes = string.Empty;
            // Laps use one decimal, and each is followed by " - ", so the list ends with a
            // separator; for example, laps of 62.5 s and 59.75 s give "[01:02:5 - 00:59:7 - ]".
            foreach (float LapTime in RacerList[i].RacerLapTimes)
            {
                LapTimes = LapTimes + FormatTime(LapTime, true, 1).ToString() + " - ";
            }

            yStartPos += 20;

            GUI.Label(new Rect(90, yStartPos, 450, 20), "[" + LapTimes + "]", "PL_Label_White");

            yStartPos += 20;
        }
    }

    void RenderCheckPointTimer(int windowID)
    {
        GUI.Label(new Rect(85, 30, 335, 20), "Next Checkpoint", "PL_Label_White");
        GUI.Label(new Rect(0, 60, 335, 20), FormatTime(_RaceManager.TimeNextCheckPoint, true, 1), "CountDownText");
    }

    void RenderWrongWayWindowP1(int windowID)
    {
        if (WrongWayTexture != null)
        {
            GUI.DrawTexture(new Rect((windowWrongP1.width / 2) - 37.5f, 0, 75, 75), WrongWayTexture);
        }
        else
        {
            GUI.Label(new Rect(0, 0, 75, 75), "Wrong Way!", "PL_Label_White");
        }
    }

    void RenderWrongWayWindowP2(int windowID)
    {
        if (WrongWayTexture != null)
        {
            GUI.DrawTexture(new Rect((windowWrongP2.width / 2) - 37.5f, 0, 75, 75), WrongWayTexture);
        }
        else
        {
            GUI.Label(new Rect(0, 0, 75, 75), "Wrong Way!", "PL_Label_White");
        }
    }
    #endregion

    #region OnEvents
    /// <summary>
    /// Called through IRGKUI when the race ends; the race type is not used.
    /// </summary>
    public void RaceFinished(string RaceType)
    {
        ShowResultsWindow();
    }

    public void PlayerCheckPointPassed(RacingGameKit.CheckPointItem PassedCheckPointItem)
    {
        //No processsing required - keep for consistency in IRGKUI interface.
    }
    #endregion
    #region Utility
    /// <summary>
    /// Zero or negative times return the default "00:00:00" in every format. Minutes come from
    /// TimeSpan.Minutes, so whole hours drop out: 3725 s shows as 02:05. Any FractionDecimals other
    /// than exactly 2 takes the one-digit branch.
    /// </summary>
    public string FormatTime(float TimeValue, bool ShowFraction, float FractionDecimals)
    {
        string Result = "00:00:00";
        if (TimeValue > 0)
        {
            TimeSpan t = TimeSpan.FromSeconds(TimeValue);
            float RaceTimeMins = t.Minutes;
            float RaceTimeSecs = t.Seconds;
            // The fraction is two digits worth of hundredths, 83.456 s gives 45.6, and the formats
            // round it, so 45.6 prints as "46"; from 99 it stays 99, as the seconds are not carried.
            // With one decimal the same value prints as the tenths digit "4".
            float RaceTimeHundreths = Math.Min((TimeValue * 100) % 100, 99);
            if (ShowFraction == true)
            {
                if (FractionDecimals == 2)
                {
                    Result = String.Format("{0:00}:{1:00}:{2:00}", RaceTimeMins, RaceTimeSecs, RaceTimeHundreths);
                }
                else
                {
                    Result = String.Format("{0:00}:{1:00}:{2:0}", RaceTimeMins, RaceTimeSecs, Math.Floor(RaceTimeHundreths / 10));
                }

            }
            else
            {
                Result = String.Format("{0:00}:{1:00}", RaceTimeMins, RaceTimeSecs);
            }
        }
        return Result;
    }
    #endregion
}
