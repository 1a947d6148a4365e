using UnityEngine;

/// <summary>
/// Respawns an AI car after it has stayed in contact with ground tagged "Suelo" for dumpTempInit
/// seconds while the race is running.
/// </summary>
public class AIDumpDetection : MonoBehaviour {

    bool isDump;
    float dumpTemp;
    public float dumpTempInit;

    AIRespawnCar respawnCar;

    RacingGameKit.Race_Manager raceManager;

    void Start()
    {
        isDump = false;
        dumpTemp = dumpTempInit;

        // This has to sit on a child of the car, since AIRespawnCar is taken from the parent.
        respawnCar = transform.parent.GetComponent<AIRespawnCar>();
        raceManager = GameObject.Find("_RaceManager").GetComponent<RacingGameKit.Race_Manager>();
    }

    void Update()
    {
        //decrementa el contador del tiempo que lleva un bot caido
        if (raceManager.IsRaceStarted && isDump)
        {   
            dumpTemp -= Time.deltaTime;
            if (dumpTemp <= 0)
            {
                // The timer is reset before the respawn, so the next fall waits the full time
                // again.
                dumpTemp = dumpTempInit;
                respawnCar.RespawnCar();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        //Cuando el modelo del bot toca el suelo se activa el contador de caida 
        if (other.tag == "Suelo")
        {
            isDump = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Suelo")
        {
            isDump = false;
            // Leaving the ground cancels the countdown and restores the full delay.
            dumpTemp = dumpTempInit;
        }
    }
}
