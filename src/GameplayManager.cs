using UnityEngine;
using RacingGameKit;

/// <summary>
/// Follows the race for the HUD and the results: each racer's laps go to CountLap and each racer's
/// finish to GameplayUIManager, with 99999 for a racer still running when the race is closed. It
/// reads every player's controller for the pause menu and for leaving the results.
/// </summary>
public class GameplayManager : MonoBehaviour {

	public int[] playerPoints;		// Points for each finishing place, first place first

	private bool pause;
	private bool lastPlayerCountdown;
	private bool started;

	private Race_Manager raceManager;
	private GameplayUIManager uiManager;
	private CountLap countLap;
	private GameManager gameManager;

	private CarController[] cars;
	private int[] laps;
	private bool[] reported;

	void Start () {
		gameManager = GameManager.Instance;
		raceManager = FindObjectOfType<Race_Manager>();
		uiManager = FindObjectOfType<GameplayUIManager>();
		cars = FindObjectsOfType<CarController>();
		laps = new int[cars.Length];
		reported = new bool[cars.Length];
	}

	void Update () {
		ReadControllers();

		if (!raceManager.IsRaceStarted) {
			return;
		}
		// CountLap is on the HUD, which comes with the cameras after the intro; its lap clock
		// counts the first lap from the start.
		if (!started) {
			started = true;
			countLap = FindObjectOfType<CountLap>();
			countLap.SetFinalTemp();
		}

		for (int i = 0; i < cars.Length; i++) {
			if (reported[i]) {
				continue;
			}
			Racer_Detail detail = cars[i].GetComponent<Racer_Register>().RacerDetail;
			// Slot PlayerNum - 1 shows the laps done; a finisher has done them all.
			int done = detail.RacerFinished ? raceManager.RaceLaps : detail.RacerLap - 1;
			if (done > laps[i]) {
				laps[i] = done;
				countLap.ChangeLap(cars[i].PlayerNum - 1, done + 1);
			}
			if (detail.RacerFinished) {
				lastPlayerCountdown = true;
				Finished(cars[i], detail.RacerTotalTime);
			} else if (raceManager.IsRaceFinished) {
				Finished(cars[i], 99999);
			}
			reported[i] = detail.RacerFinished || raceManager.IsRaceFinished;
		}
	}

	/// <summary>
	/// Every player in the race: PLUS opens or closes the pause (once the intro allows it), UP/DOWN
	/// move its cursor and A clicks; on the results A leaves.
	/// </summary>
	void ReadControllers () {
		for (int player = 1; player <= gameManager.Players; player++) {
			PlayerInput input = gameManager.GetController(player);
			if (uiManager.finished) {
				if (input.Confirm()) {
					uiManager.Exit = true;
				}
			} else if (uiManager.canPause) {
				if (input.Start()) {
					uiManager.ActivePause(player);
				} else if (pause) {
					if (input.Up()) {
						uiManager.MousePauseCursor(-1, player);
					} else if (input.Down()) {
						uiManager.MousePauseCursor(1, player);
					} else if (input.Confirm()) {
						uiManager.Confirm(player);
					}
				}
			}
		}
	}

	/// <summary>
	/// Racer ids are the cars' PlayerNum. Players are "Player n" when several race, else the
	/// player's name; AI car n carries AInames[n - 1], as the championship standings name them.
	/// </summary>
	void Finished (CarController car, float time) {
		bool isPlayer = car.tag == "Player";
		string name;
		if (!isPlayer) {
			name = gameManager.AInames[car.PlayerNum - 1];
		} else if (gameManager.Players > 1) {
			name = "Player " + car.PlayerNum;
		} else {
			name = gameManager.playerName;
		}
		uiManager.RacerFinished(car.PlayerNum.ToString(), name, time, isPlayer);
	}

	public void PauseGame (bool value) {
		pause = value;
		Time.timeScale = value ? 0f : 1f;
	}

	public bool Pause {
		get { return pause; }
	}

	/// <summary>
	/// True once the first racer has finished: the others then get CountLap's last countdown.
	/// </summary>
	public bool LastPlayerCountdown {
		get { return lastPlayerCountdown; }
	}

	/// <summary>
	/// The 1-based player number of lap slot or results row i.
	/// </summary>
	public int GetPlayerNumber (int slot) {
		return slot + 1;
	}
}
