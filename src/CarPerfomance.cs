/*
 * Weakens a car's RGKCar setup according to five ratings on a 0 to 10 scale. Start picks the
 * ratings and an automatic-gearbox flag. Human players read them from GameMaster: per-slot saves
 * in a championship, arrays indexed by player in other modes. AI cars take them from a fixed
 * ladder indexed by playerNum. SetUpCar, run 0.1 s later by Invoke, shifts each setup value by (10
 * - rating) times an inspector coefficient, so a rating of 10 leaves that value unchanged.
 */
using UnityEngine;
using System;


public class CarPerfomance : MonoBehaviour {

	/// <summary>
	/// ID derives the championship index from PlayerNum; POSITION uses the starting position.
	/// </summary>
	public enum PerfomanceType{ ID, POSITION }
	public PerfomanceType perfomanceType;
	public bool isPlayer;
	/// <summary>
	/// Per-rating-point coefficients: each point below 10 shifts the matching setup value by this
	/// much.
	/// </summary>
	public float finalDrive;
	public float engineTorque;
	public float frontBrakeTorque;
	public float rearBrakeTorque;
	public float frontHandBrakeTorque;
	public float rearHandBrakeTorque;
	public float turboPower;
	public float frontWheelGrip;
	public float frontWheelSideGrip;
	public float rearWheelGrip;
	public float rearWheelSideGrip;

	private bool isChampion;
	private int playerNum;
	private float maxSpeed;
	private float acceleration;
	private float brake;
	private float kers;
	private float drag;
	private bool isAutomatic;
	private RacingGameKit.RGKCar.RGKCar_Setup carSetup;
	private CarController carController;
	private GameManager gameManager;
	private GameMaster gameMaster;

	/// <summary>
	/// Serializable pair of a player number and points; the constructor also logs a message.
	/// </summary>
	[Serializable]
	public class PerfomanceSlot{

		public int points;
		public int playerNum;

		public PerfomanceSlot(int player, int playerPoints){

			playerNum = player;
			points = playerPoints;
			Debug.Log ("Well Done");
		}
	}

	/// <summary>
	/// The drag rating (0 to 10) chosen in Start; 0 before Start runs.
	/// </summary>
	public float dragValue{
		get{
			return drag;
		}
	}

	void Start(){
		carSetup = GetComponent<RacingGameKit.RGKCar.RGKCar_Setup>();
		carController = GetComponent<CarController>();
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;

		// Nitro is emptied here and again in SetUpCar.
		carSetup.Nitro.NitroLeft = 0f;

		if (gameManager.GameplayMode == GameMode.Championship) {
			isChampion = true;
		}

		if (isChampion) {
			
			switch (perfomanceType) {
			//Comprobar el num de jugador
				//En el Quick saldria 1 o 2 en el championship del 1 al 20
			case PerfomanceType.ID:
				// Example: PlayerNum 1 gives 19 and PlayerNum 20 gives 0, so the AI ladder below
				// turns a higher PlayerNum into higher ratings.
				playerNum = 20 - carController.PlayerNum;
				break;
				//Comprobar la posicion del jugador
			case PerfomanceType.POSITION:
				playerNum = carController.InitialPos;
				break;
			}
		} else {
			// Outside a championship, playerNum is zero-based and indexes the GameMaster arrays.
			playerNum = carController.PlayerNum - 1; 
		}

		if (isPlayer) {
			if (isChampion) {
				// Establecemos los nuevos parametros segun lo guardado en el gamemaster
					//Hay dos posibles jugadores, 1 o 2, en el caso en que estuvieran ambos tendremos en cuenta el numero del jugador.
				if (gameMaster.TwoPlayers) {
					// A PlayerNum other than 1 or 2 here sets nothing, leaving every rating at 0
					// and the gearbox manual.
					if (carController.PlayerNum == 1) {
						maxSpeed = gameMaster.saveCarMaxSpeed1;
						acceleration = gameMaster.saveCarAcceleration1;
						brake = gameMaster.saveCarBrake1;
						kers = gameMaster.saveCarKers1;
						drag = gameMaster.saveCarDrag1;
						// A saved traction value of 1 means automatic; any other value means
						// manual.
						isAutomatic = gameMaster.saveCarTraction1 == 1 ? true : false;
					} else if (carController.PlayerNum == 2) {
						maxSpeed = gameMaster.saveCarMaxSpeed2;
						acceleration = gameMaster.saveCarAcceleration2;
						brake = gameMaster.saveCarBrake2;
						kers = gameMaster.saveCarKers2;
						drag = gameMaster.saveCarDrag2;
						isAutomatic = gameMaster.saveCarTraction2 == 1 ? true : false;
					}
				} else {
					maxSpeed = gameMaster.saveCarMaxSpeed;
					acceleration = gameMaster.saveCarAcceleration;
					brake = gameMaster.saveCarBrake;
					kers = gameMaster.saveCarKers;
					drag = gameMaster.saveCarDrag;
					isAutomatic = gameMaster.saveCarTraction == 1 ? true : false;
				}

				// Only manual cars have ClutchTime changed; automatic ones keep the setup's value.
				if (!isAutomatic) {
					carSetup.EngineData.ClutchTime = 0.05F;
				}

			} else {
				maxSpeed = gameMaster.carMaxSpeed [playerNum];
				acceleration = gameMaster.carAcceleration [playerNum];
				brake = gameMaster.carBrake [playerNum];
				kers = gameMaster.carKers [playerNum];
				drag = gameMaster.carDrag [playerNum];
				isAutomatic = gameMaster.carTraction [playerNum] == 1 ? true : false;
				if (!isAutomatic) {
					carSetup.EngineData.ClutchTime = 0.05F;
				}
			}

		} else {
				// AI cars are always automatic and follow rating = 10 - 0.5 × playerNum: 0 gives
				// 10 and 19 gives 0.5. A playerNum outside 0 to 19 matches no case and leaves all
				// ratings at 0, the largest penalty.
				isAutomatic = true;
				switch (playerNum) {
				case 19: 
					maxSpeed = 0.5f;
					acceleration = 0.5f;
					brake = 0.5f;
					kers = 0.5f;
					drag = 0.5f;
					
					break;
				case 18:
					maxSpeed = 1f;
					acceleration = 1f;
					brake = 1f;
					kers = 1f;
					drag = 1f;
					break;
				case 17:
					maxSpeed = 1.5f;
					acceleration = 1.5f;
					brake = 1.5f;
					kers = 1.5f;
					drag = 1.5f;
					break;
				case 16:
					maxSpeed = 2f;
					acceleration = 2f;
					brake = 2f;
					kers = 2f;
					drag = 2f;
					break;
				case 15:
					maxSpeed = 2.5f;
					acceleration = 2.5f;
					brake = 2.5f;
					kers = 2.5f;
					drag = 2.5f;
					break;
				case 14:
					maxSpeed = 3f;
					acceleration = 3f;
					brake = 3f;
					kers = 3f;
					drag = 3f;
					break;
				case 13:
					maxSpeed = 3.5f;
					acceleration = 3.5f;
					brake = 3.5f;
					kers = 3.5f;
					drag = 3.5f;
					break;
				case 12:
					maxSpeed = 4f;
					acceleration = 4f;
					brake = 4f;
					kers = 4f;
					drag = 4f;
					break;
				case 11:
					maxSpeed = 4.5f;
					acceleration = 4.5f;
					brake = 4.5f;
					kers = 4.5f;
					drag = 4.5f;
					break;
				case 10:
					maxSpeed = 5f;
					acceleration = 5f;
					brake = 5f;
					kers = 5f;
					drag = 5f;
					break;
				case 9:
					maxSpeed = 5.5f;
					acceleration = 5.5f;
					brake = 5.5f;
					kers = 5.5f;
					drag = 5.5f;
					break;
				case 8:
					maxSpeed = 6f;
					acceleration = 6f;
					brake = 6f;
					kers = 6f;
					drag = 6f;
					break;
				case 7:
					maxSpeed = 6.5f;
					acceleration = 6.5f;
					brake = 6.5f;
					kers = 6.5f;
					drag = 6.5f;
					break;
				case 6:
					maxSpeed = 7f;
					acceleration = 7f;
					brake = 7f;
					kers = 7f;
					drag = 7f;
					break;
				case 5:
					maxSpeed = 7.5f;
					acceleration = 7.5f;
					brake = 7.5f;
					kers = 7.5f;
					drag = 7.5f;
					break;
				case 4:
					maxSpeed = 8f;
					acceleration = 8f;
					brake = 8f;
					kers = 8f;
					drag = 8f;
					break;
				case 3:
					maxSpeed = 8.5f;
					acceleration = 8.5f;
					brake = 8.5f;
					kers = 8.5f;
					drag = 8.5f;
					break;
				case 2:
					maxSpeed = 9f;
					acceleration = 9f;
					brake = 9f;
					kers = 9f;
					drag = 9f;
					break;
				case 1:
					maxSpeed = 9.5f;
					acceleration = 9.5f;
					brake = 9.5f;
					kers = 9.5f;
					drag = 9.5f;
					break;
				case 0:
					maxSpeed = 10f;
					acceleration = 10f;
					brake = 10f;
					kers = 10f;
					drag = 10f;
					break;

				
				}
		} 

		//Llamaremos la funcion en su momento, asi mantendremos los valores en la variable y no se perderan.
		Invoke ("SetUpCar", 0.1f);
	}


	/// <summary>
	/// Adds (10 - maxSpeed) × finalDrive to the final gear ratio and subtracts the other offsets.
	/// Example: brake 7 with frontBrakeTorque 50 lowers FrontBrakeTorque by 150. Each call shifts
	/// values from their current state, so a second call doubles the change. It is called by name
	/// through Invoke, so renaming it breaks that call.
	/// </summary>
	public void SetUpCar(){
		carSetup.Nitro.NitroLeft = 0f;

		//Manipulamos los valores restando a 10 (el mejor en todos atributos) dependiendo de sus mejoras
		carSetup.EngineData.GearFinalRatio += (10f - maxSpeed) * finalDrive;
		carSetup.EngineData.EngineMaxTorque -= (10f - acceleration) * engineTorque;
		carSetup.WheelData.FrontBrakeTorque -= (10f - brake) * frontBrakeTorque;
		carSetup.WheelData.RearBrakeTorque -= (10f - brake) * rearBrakeTorque;
		carSetup.WheelData.HandBrakeTorqueFront -= (10f - brake) * frontHandBrakeTorque;
		// HandBrakeTorque takes the rear coefficient and HandBrakeTorqueFront the front one.
		carSetup.WheelData.HandBrakeTorque -= (10f - brake) * rearHandBrakeTorque;
		carSetup.Nitro.ForceAdd -= (10f - kers) * turboPower;
		// The drag rating lowers all four grip values.
		carSetup.WheelData.FrontWheelGrip -= (10f - drag) * frontWheelGrip;
		carSetup.WheelData.FrontWheelSideGrip -= (10f - drag) * frontWheelSideGrip;
		carSetup.WheelData.RearWheelGrip -= (10f - drag) * rearWheelGrip;
		carSetup.WheelData.RearWheelSideGrip -= (10f - drag) * rearWheelSideGrip;
		// The same flag drives both automatic shifting and AutoReverse.
		carSetup.EngineData.Automatic = isAutomatic;
		carSetup.EngineData.AutoReverse = isAutomatic;
	}
}
