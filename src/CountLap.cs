/*
 * Drives the race HUD: a lap counter per player slot, a clock drawn from digit sprites, the start
 * countdown and a final countdown once one player has finished. Start caches the managers, fills
 * actualLapsSprite for globalPlayers slots, sets the lap digits and colours from the game type and
 * player number, and hides unused slots. Each frame Update advances the clock and lapTime while
 * the race runs, follows raceManager.CurrentCount before the start, and plays "go" once when the
 * race begins. After gameplayManager.LastPlayerCountdown, a 21-second timer runs down and
 * ReverseCountDown ends the race when it goes negative. ChangeLap updates one slot's lap digit and
 * resets lapTime; in TimeTrial mode it first hands lapTime to timeTrialLaps.
 */
using UnityEngine;
using RacingGameKit;

public class CountLap : MonoBehaviour
{
	/// <summary>
	/// Receives a completed lap's time from ChangeLap, and only in TimeTrial mode.
	/// </summary>
	public TimeTrialLaps timeTrialLaps;
	/// <summary>
	/// Needs at least globalPlayers entries, because Start reads indexes 0 to globalPlayers - 1.
	/// Entries past that are deactivated.
	/// </summary>
	public GameObject[] playerLaps;
	/// <summary>
	/// Its child sprites are matched by name in Timer: Minutes, SecondsDec, SecondsUn, CentDec,
	/// CentUn.
	/// </summary>
	public GameObject timer;
	public GameObject countDown;

	Race_Manager raceManager;
	GameplayManager gameplayManager;
    GameManager gameManager;
    GameMaster gameMaster;
    SoundBank soundBank;

	/// <summary>
	/// Set by CountDown(-1). Once true, the start-sequence branch in Update no longer runs.
	/// </summary>
	bool started;
    /// <summary>
    /// Makes the hurry-up voice play only once during the final countdown.
    /// </summary>
    bool hurryUp;
    /// <summary>
    /// Makes the crowd ambience and start cue play only once before the race starts.
    /// </summary>
    bool publicStart;

    int totalLaps;
	UISprite[] actualLapsSprite;
	UISprite[] timerItems;
	UISprite countDownSprite;

	/// <summary>
	/// Adds up Time.deltaTime while the race runs. ChangeLap and SetFinalTemp set it back to zero.
	/// </summary>
	float lapTime;
    /// <summary>
    /// Seconds left after LastPlayerCountdown. Starting at 21 means the first truncated value is
    /// 20. Digits only appear once it drops below 10.
    /// </summary>
    float lastPlayerTimer = 21;

    /// <summary>
    /// Shared by both countdowns. Starting at -1 means the first CurrentCount read always counts as
    /// a change.
    /// </summary>
    int lastCount = -1;

    //Custom colors
    Color32 customBlack = new Color32(120, 120, 120, 255);
    Color32 customBlue = new Color32(1, 147, 254, 255);
    Color32 customFosforo = new Color32(174, 255, 0, 255);
    Color32 customPurpura = new Color32(152, 46, 109, 255);

	/// <summary>
	/// Fixed number of HUD slots, used both to size actualLapsSprite and to bound the setup loop.
	/// </summary>
	static int globalPlayers = 10;

	// Use this for initialization
	void Start ()
	{
        gameMaster = GameMaster.Instance;

        raceManager = FindObjectOfType<Race_Manager>();
		gameplayManager = FindObjectOfType<GameplayManager>();
        soundBank = gameplayManager.GetComponentInChildren<SoundBank>();

        gameManager = GameManager.Instance;

		timerItems = timer.GetComponentsInChildren<UISprite>();
		countDownSprite = countDown.GetComponent<UISprite>();

		lapTime = 0;

		totalLaps = raceManager.RaceLaps;

		actualLapsSprite = new UISprite[globalPlayers];

		// Slots at or past globalPlayers are hidden and never set up.
		for (int i = 0; i < playerLaps.Length; i++)
		{
			if (i >= globalPlayers)
			{
				playerLaps[i].SetActive(false);
			}
		}

		for (int i = 0; i < globalPlayers; i++)
		{

			UISprite[] sprites = playerLaps[i].GetComponentsInChildren<UISprite>();
			UISprite sprite;

			for (int j = 0; j < sprites.Length; j++)
			{
				sprite = sprites[j];

				// Digits are sprite names built by joining text. For example, totalLaps 3 gives
				// "number3", while 12 would give "number12".
				if (sprite.gameObject.name == "ActualLaps")
				{
					actualLapsSprite[i] = sprite;
					sprite.spriteName = "number" + 0;
				}
				else
				{
					if (sprite.gameObject.name == "TotalLaps")
					{
						sprite.spriteName = "number" + totalLaps;
					}
				}

                // The colour goes on every child sprite of the slot, not only on the two lap
                // digits.
                switch (gameMaster.gameType)
                {
                    case GameType.OR:
                        //Player color
                        switch (gameplayManager.GetPlayerNumber(i))
                        {
                            case 1:
                                sprite.color = customBlack;
                                break;

                            case 2:
                                sprite.color = customBlue;
                                break;

                            case 3:
                                sprite.color = Color.red;
                                break;

                            case 4:
                                sprite.color = Color.green;
                                break;

                            case 5:
                                sprite.color = Color.yellow;
                                break;

                            case 6:
                                sprite.color = Color.magenta;
                                break;

                            case 7:
                                sprite.color = Color.white;
                                break;

                            case 8:
                                sprite.color = Color.cyan;
                                break;

                            default:
                                sprite.color = Color.black;
                                break;
                        }
                        break;

                    case GameType.F1:
                        //Player color
                        if (gameManager.GameplayMode == GameMode.Multiplayer)
                        {
                            switch (gameplayManager.GetPlayerNumber(i))
                            {
                                case 1:
                                    if (gameManager.Players - 1 >= i)
                                    {
                                        sprite.color = Color.black;
                                    }
                                    else
                                    {
                                        sprite.color = Color.white;
                                    }
                                    break;

                                case 2:
                                    if (gameManager.Players - 1 >= i)
                                    {
                                        sprite.color = customBlue;
                                    }
                                    else
                                    {
                                        sprite.color = Color.white;
                                    }
                                    break;

                                case 3:
                                    if (gameManager.Players - 1 >= i)
                                    {
                                        sprite.color = Color.red;
                                    }
                                    else
                                    {
                                        sprite.color = Color.white;
                                    }
                                    break;

                                case 4:
                                    if (gameManager.Players - 1 >= i)
                                    {
                                        sprite.color = Color.green;
                                    }
                                    else
                                    {
                                        sprite.color = Color.white;
                                    }
                                    break;

                                default:
                                    sprite.color = Color.white;
                                    break;
                            }
                        }
                        else
                        {
                            // This switch has no default, so a player number outside 1 to 10
                            // leaves the sprite's colour unchanged.
                            switch (gameplayManager.GetPlayerNumber(i))
                            {
                                case 1:
                                    sprite.color = customBlack;
                                    break;

                                case 2:
                                    sprite.color = customBlue;
                                    break;

                                case 3:
                                    sprite.color = Color.red;
                                    break;

                                case 4:
                                    sprite.color = Color.green;
                                    break;

                                case 5:
                                    sprite.color = Color.yellow;
                                    break;

                                case 6:
                                    sprite.color = Color.magenta;
                                    break;

                                case 7:
                                    sprite.color = Color.white;
                                    break;

                                case 8:
                                    sprite.color = Color.cyan;
                                    break;

                                case 9:
                                    sprite.color = customFosforo;
                                    break;

                                case 10:
                                    sprite.color = customPurpura;
                                    break;
                            }
                        }
                        break;

                    default:
                        break;
                }
			}

			// Hides slots past the race's player count. For example, RacePlayers 4 hides slots 4
			// to 9.
			if (i + 1 > raceManager.RacePlayers)
			{
				playerLaps[i].SetActive(false);
			}
		}
	}

	void Update ()
	{
		// The clock and lapTime only advance between the start and the finish.
		if (!raceManager.IsRaceFinished && raceManager.IsRaceStarted)
		{
			Timer();
			lapTime += Time.deltaTime;
		}

		if (!started)
		{
			if (!raceManager.IsRaceStarted)
			{
                if (!publicStart)
                {
                    NGUITools.PlaySound(soundBank.publicAmbient, GameMaster.Instance.effectsVolume * 0.75f, 1, true);
                    NGUITools.PlaySound(soundBank.publicStart[Random.Range(0, soundBank.publicStart.Length)], GameMaster.Instance.effectsVolume * 1.5f);

                    publicStart = true;
                }

				// Reacts only when CurrentCount changes, so each number is shown and voiced once.
				// Sounds play for counts 1 to countDown.Length, using index count - 1.
				if (lastCount != raceManager.CurrentCount)
				{
					lastCount = raceManager.CurrentCount;
					CountDown(lastCount);

					if (lastCount <= soundBank.countDown.Length && lastCount > 0)
					{
						NGUITools.PlaySound(soundBank.bip, GameMaster.Instance.effectsVolume / 2);
						NGUITools.PlaySound(soundBank.countDown[lastCount - 1], GameMaster.Instance.effectsVolume + GameMaster.Instance.effectsVolume / 2);
					}
				}
			}
			else
			{
				// Runs on the first frame after the race starts. CountDown(-1) then sets started,
				// so "go" plays only once.
				NGUITools.PlaySound(soundBank.finalBip, GameMaster.Instance.effectsVolume / 2);
				NGUITools.PlaySound(soundBank.go[Random.Range(0, soundBank.go.Length)], GameMaster.Instance.effectsVolume + GameMaster.Instance.effectsVolume / 2);
				CountDown(-1);
			}
		}

        //When a player finished the last lap, a countdown start for the other players
        if (gameplayManager.LastPlayerCountdown)
        {
            // While the race is unfinished, the tween is reset and the sprite turned red every
            // frame, which keeps the countdown fully visible.
            if (!raceManager.IsRaceFinished)
            {
                countDown.GetComponent<TweenAlpha>().ResetToBeginning();
                countDown.GetComponent<UISprite>().color = Color.red;

                lastPlayerTimer -= Time.deltaTime;

                // Updates once for each change of whole second. A cast truncates toward zero, so
                // -0.5 still gives 0. ReverseCountDown(-1) therefore comes only when the timer
                // reaches -1, about 22 seconds after it starts.
                if (lastCount != (int)lastPlayerTimer)
                {
                    lastCount = (int)lastPlayerTimer;

                    if (lastPlayerTimer < 10)
                    {
                        if (!hurryUp)
                        {
                            NGUITools.PlaySound(soundBank.hurryUp[Random.Range(0, soundBank.hurryUp.Length)], GameMaster.Instance.effectsVolume + GameMaster.Instance.effectsVolume / 2);
                            hurryUp = true;
                        }
                        ReverseCountDown((int)lastPlayerTimer);
                    }
                    else
                    {
                        countDown.GetComponent<UISprite>().spriteName = "go";
                    }
                }
            }
            else
            {
                // Once the race is over, the countdown sprite's alpha tween plays forward.
                countDown.GetComponent<TweenAlpha>().PlayForward();
            }
        }
    }

    /// <summary>
    /// A negative count ends the race and plays a time-out cue. Otherwise the digit is shown, and
    /// counts 3, 2 and 1 also play countDown[count - 1], so that array needs at least three clips.
    /// </summary>
    void ReverseCountDown(int count)
    {
        if (count < 0)
        {
            raceManager.IsRaceFinished = true;
            NGUITools.PlaySound(soundBank.timeOut[Random.Range(0, soundBank.timeOut.Length)], GameMaster.Instance.effectsVolume + GameMaster.Instance.effectsVolume / 2);
        }
        else
        {
            countDownSprite.spriteName = "number" + count;

            if (count < 4 && count > 0)
            {
                NGUITools.PlaySound(soundBank.countDown[count - 1], GameMaster.Instance.effectsVolume + GameMaster.Instance.effectsVolume / 2);
            }
        }
    }

	/// <summary>
	/// A count of 0 shows "go" instead of "number0". A count of -1 only turns on the alpha tween
	/// and marks the start sequence as done.
	/// </summary>
	void CountDown(int count)
	{
		if (count != -1)
		{
			countDownSprite.spriteName = "number" + count;

			if (count == 0)
			{
				countDownSprite.spriteName = "go";
			}
		}
		else
		{
			countDown.GetComponent<TweenAlpha>().enabled = true;
			started = true;
		}
	}

	/// <summary>
	/// Shows lap - 1. For example, lap 2 displays "number1". player indexes actualLapsSprite, so it
	/// must be below globalPlayers. In TimeTrial mode, lapTime is handed over before it is reset.
	/// </summary>
	public void ChangeLap(int player, int lap)
	{
		actualLapsSprite[player].spriteName = "number" + (lap - 1);

		if (gameManager.GameplayMode == GameMode.TimeTrial)
		{
			timeTrialLaps.SetLapTime(lapTime);
		}

		lapTime = 0;
	}

	/// <summary>
	/// Resets the lap timer without recording its value.
	/// </summary>
	public void SetFinalTemp()
	{
		lapTime = 0;
	}

	/// <summary>
	/// Splits the formatted total time on ':' and reads fixed character positions. This requires at
	/// least three fields of at least two characters each. For example, "01:23:45" sets Minutes to
	/// "number1" (only the second minutes character), SecondsDec 2, SecondsUn 3, CentDec 4 and
	/// CentUn 5.
	/// </summary>
	void Timer()
	{
		string time = gameManager.FormatTime(raceManager.TimeTotal, true, 2, true);
		string[] words = time.Split(':');

		for (int i = 0; i < timerItems.Length; i++)
		{
			if (timerItems[i].name == "CentUn")
			{
				timerItems[i].spriteName = "number" + words[2][1];
			}
			else
			{
				if (timerItems[i].name == "CentDec")
				{
					timerItems[i].spriteName = "number" + words[2][0];
				}
				else
				{
					if (timerItems[i].name == "Minutes")
					{
						timerItems[i].spriteName = "number" + words[0][1];
					}
					else
					{
						if (timerItems[i].name == "SecondsDec")
						{
							timerItems[i].spriteName = "number" + words[1][0];
						}
						else
						{
							if (timerItems[i].name == "SecondsUn")
							{
								timerItems[i].spriteName = "number" + words[1][1];
							}
						}
					}
				}
			}
		}
	}
}
