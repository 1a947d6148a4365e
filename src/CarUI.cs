/*
 * Drives the HUD for one car, chosen by PlayerNumber. Start caches the GameMaster and GameManager
 * singletons, gathers the RPM light objects and takes a camera slot. It then defers Initialization
 * by 0.1 s, which finds the matching car, caches its components and sets canWork. From then on
 * each Update copies standing, speed, laps and RPM ratio out of those components in GetReferences.
 * UpdateUI then redraws the labels, the nitro bar and the RPM lights from those copies. While the
 * race runs, Update also writes the standing back into GameMaster.
 */
using UnityEngine;
using RacingGameKit;
using RacingGameKit.RGKCar;

public class CarUI : MonoBehaviour {

    /// <summary>
    /// Zero-based. It is matched against CarController.PlayerNum minus one, so 0 selects the car
    /// whose PlayerNum is 1.
    /// </summary>
    public int PlayerNumber;
    private bool canWork;

    [Header("Main")]
    [SerializeField]
    public UILabel position;
    [SerializeField]
    public UILabel positionName;
    public UILabel velocity;
    public UILabel lapUI;
    public UIProgressBar nitroBar;

    public Transform rpmSlotRoot;
    public UILabel gearLabel;

    GameObject[] players;
    GameObject targetPlayer;
    int playerStanding;
    float playerSpeed;
    int lap, laps;
    float auxRPM;
    int slotIndex;
    int number;

    Racer_Register register;
    RGKCar_Engine engine;
    Race_Manager raceManager;
    RGKCar_Setup setup;
    CarController controller;

    GameObject[] rpmSlots;

    GameMaster gameMaster;
    GameManager gameManager;

    	void Start () {

        gameMaster = GameMaster.Instance;
        gameManager = GameManager.Instance;

		canWork = false;
		// Because of the delay, the cars searched are the Player-tagged objects that exist 0.1 s
		// after Start, not those present at Start.
		Invoke ("Initialization", 0.1f);

		if ( GameObject.Find ("_RaceManager") ) {
			
			raceManager = GameObject.Find ("_RaceManager").GetComponent <Race_Manager>();

		}

        // The shared counter is read before it is incremented below, so instances get 0, 1, ... in
        // the order their Start runs.
        number = gameMaster.cameraUsedSlots;

		if (rpmSlotRoot != null) {

			// The child order under rpmSlotRoot is the order in which UpdateUI lights the
			// indicators.
			rpmSlots = new GameObject[ rpmSlotRoot.childCount ];

			for (int i = 0; i < rpmSlots.Length; i++) {
				rpmSlots [i] = rpmSlotRoot.transform.GetChild (i).gameObject;
			}

		}

        gameMaster.cameraUsedSlots++;
    }
	
	void Update () {

		if (canWork) {
			
			GetReferences ();
			UpdateUI ();

			// Standings are copied every frame until the race finishes, so GameMaster keeps the
			// last standing seen before the finish.
			if ( !raceManager.IsRaceFinished ) {
				
				if ( gameMaster.TwoPlayers ) {

					if (controller.PlayerNum == 1) {
						gameMaster.previousStanding1 = playerStanding;
					} else if (controller.PlayerNum == 2) {
						gameMaster.previousStanding2 = playerStanding;
					}

				} else {

					gameMaster.previousStanding = playerStanding;

				}

			}

		}
	
	}

	void Initialization () {
		
        players = GameObject.FindGameObjectsWithTag("Player");

		for (int i = 0; i < players.Length; i++) {
			
			// The first matching car is taken, and the component lookups below need one to have
			// been found.
			if( players[i].GetComponent<CarController>().PlayerNum - 1 == PlayerNumber ) {
				
				targetPlayer = players [i];
				break;
				
			}
		}

		register = targetPlayer.GetComponent <Racer_Register> ();
		engine = targetPlayer.GetComponent <RGKCar_Engine> ();

		setup = targetPlayer.GetComponent<RGKCar_Setup> ();

		controller = targetPlayer.GetComponent <CarController> ();
		// The standing starts at 0 and the matching GameMaster slot is cleared, so no earlier
		// value stands before the first Update copies a new one.
		playerStanding = 0;
		if (gameMaster.TwoPlayers) {
			if (controller.PlayerNum == 1) {
				gameMaster.previousStanding1 = 0;
			} else if (controller.PlayerNum == 2) {
				gameMaster.previousStanding2 = 0;
			}
		} else {
			gameMaster.previousStanding = 0;
		}

		canWork = true;
		
	}

	void GetReferences () {
		
		playerStanding = register.RacerStanding;
		playerSpeed = engine.SpeedAsKM;
		lap = register.GamerCurrentLap;
		laps = raceManager.RaceLaps;
		// This is the fraction of maximum RPM; for example, 4500 of 9000 gives 0.5.
		auxRPM = engine.RPM / setup.EngineData.EngineMaxRPM;
		
	}

	void UpdateUI () {
		
		nitroBar.value = setup.Nitro.NitroLeft / 5;
		lapUI.text = lap.ToString () + " / " + laps.ToString ();

        if(gameManager.GameplayMode == GameMode.TimeTrial) {
            // Time trial has no standing, so the position label shifts to x = -240 and shows the
            // total race time, with the suffix blanked.
            position.transform.localPosition = new Vector3(-240, position.transform.localPosition.y, position.transform.localPosition.z);
            position.text = gameManager.FormatTime(raceManager.TimeTotal, true, 2f, true);
            positionName.text = string.Empty;
        } else {
            position.text = playerStanding.ToString();

            switch (playerStanding) {
                case 1:
                    position.gradientBottom = new Color32(246, 209, 4, 255);
                    positionName.gradientBottom = new Color32(246, 209, 4, 255);
                    positionName.text = "st";
                    break;

                case 2:
                    position.gradientBottom = Color.gray;
                    positionName.gradientBottom = Color.gray;
                    positionName.text = "nd";
                    break;

                case 3:
                    position.gradientBottom = new Color32(199, 119, 34, 255);
                    positionName.gradientBottom = new Color32(199, 119, 34, 255);
                    positionName.text = "rd";
                    break;

                default:
                    position.gradientBottom = new Color32(19, 38, 89, 255);
                    positionName.gradientBottom = new Color32(19, 38, 89, 255);
                    positionName.text = "th";
                    break;
            }
        }

        velocity.text = playerSpeed.ToString ("F0");

		//Setting RPM Indicators
		if ( auxRPM <= 0.15f ) {
			slotIndex = 0;
		} else if ( auxRPM > 0.15f && auxRPM <= 0.3f ) {
			slotIndex = 1;
		} else if ( auxRPM > 0.3f && auxRPM <= 0.45f ) {
			slotIndex = 2;
		} else if ( auxRPM > 0.45f && auxRPM <= 0.5f ) {
			slotIndex = 3;
		} else if ( auxRPM > 0.5f && auxRPM <= 0.65f ) {
			slotIndex = 4;
		} else if ( auxRPM > 0.65f && auxRPM <= 0.8f ) {
			slotIndex = 5;
		} else if ( auxRPM > 0.8f && auxRPM <= 0.95f ) {
			slotIndex = 6;
		} else if ( auxRPM > 0.95f ) {
			slotIndex = 7;
		}

		// Lights are refreshed only in gear; in neutral they keep the last state. All are switched
		// on, then those above slotIndex are switched off.
		if ( engine.Gear != 0 ) {
			for (int i = 0; i < rpmSlots.Length; i++) {
				rpmSlots [i].SetActive (true);
			}
			for (int i = 0; i < rpmSlots.Length; i++) {
				if (i > slotIndex) {
					rpmSlots [i].SetActive (false);
				}
			}
		}

		// Gear -1 reads as reverse, and any other nonzero gear prints its number.
		if ( engine.Gear == 0 ) {
			gearLabel.text = "N";
		} else if ( engine.Gear == -1 ) {
			gearLabel.text = "R";
		} else {
			gearLabel.text = engine.Gear.ToString();
		}
	}
}
