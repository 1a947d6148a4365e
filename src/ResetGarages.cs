/*
 * On every enable, resets each player's stored tuning in GameMaster to 5 on the rated stats and 1
 * on traction, and clears both training flags.
 */
using UnityEngine;

public class ResetGarages : MonoBehaviour 
{

    GameMaster gameMaster;

	// Use this for initialization
	void OnEnable () 
    {
        if (!gameMaster)
        {
            gameMaster = GameMaster.Instance;
        }

        // The loop length comes from carMaxSpeed, so the other stat arrays must be at least as
        // long.
        for (int i = 0; i < gameMaster.carMaxSpeed.Length; i++)
        {
            gameMaster.carMaxSpeed[i] = 5;
            gameMaster.carAcceleration[i] = 5;
            gameMaster.carBrake[i] = 5;
            gameMaster.carKers[i] = 5;
            gameMaster.carDrag[i] = 5;
            gameMaster.carTraction[i] = 1;
        }

        gameMaster.isTraining = false;
        gameMaster.isTraining1 = false;
	}
}
