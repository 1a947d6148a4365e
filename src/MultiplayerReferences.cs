/*
 * Shows one player's lobby panel in one of several looks by switching four object groups on and
 * off. MultiplayerGUI calls SetJoin, SetInit and SetReady as that player's state changes. The init
 * group holds GarageManager tuning screens, which SetInit turns on and SetReady freezes in place.
 */
using UnityEngine;

public class MultiplayerReferences : MonoBehaviour {

    public int playerId;

    public GameObject[] defaultObjects;
    public GameObject[] canSelectObjects;
    public GameObject[] initObjects;
    public GameObject[] readyObjects;

	// Use this for initialization
	void OnEnable () 
    {
        // On enable, playerId 1 starts in the join look and every other id starts in the default
        // look. The init and ready groups always start hidden.
        if (playerId == 1)
        {
            for (int i = 0; i < defaultObjects.Length; i++)
            {
                defaultObjects[i].SetActive(false);
            }
            

            for (int i = 0; i < canSelectObjects.Length; i++)
            {
                canSelectObjects[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < defaultObjects.Length; i++)
            {
                defaultObjects[i].SetActive(true);
            }

            for (int i = 0; i < canSelectObjects.Length; i++)
            {
                canSelectObjects[i].SetActive(false);
            }
        }

        for (int i = 0; i < initObjects.Length; i++)
        {
            initObjects[i].SetActive(false);
        }

        for (int i = 0; i < readyObjects.Length; i++)
        {
            readyObjects[i].SetActive(false);
        }

        
	}

    /// <summary>
    /// Shows only the default group.
    /// </summary>
    public void SetWaiting()
    {
        for (int i = 0; i < defaultObjects.Length; i++)
        {
            defaultObjects[i].SetActive(true);
        }

        for (int i = 0; i < canSelectObjects.Length; i++)
        {
            canSelectObjects[i].SetActive(false);
        }

        for (int i = 0; i < initObjects.Length; i++)
        {
            initObjects[i].SetActive(false);
        }

        for (int i = 0; i < readyObjects.Length; i++)
        {
            readyObjects[i].SetActive(false);
        }

        Debug.Log("Set Waiting llamado");
    }

    /// <summary>
    /// Shows only the join prompt group.
    /// </summary>
    public void SetJoin()
    {
        for (int i = 0; i < defaultObjects.Length; i++)
        {
            defaultObjects[i].SetActive(false);
        }

        for (int i = 0; i < canSelectObjects.Length; i++)
        {
            canSelectObjects[i].SetActive(true);
        }

        for (int i = 0; i < initObjects.Length; i++)
        {
            initObjects[i].SetActive(false);
        }

        for (int i = 0; i < readyObjects.Length; i++)
        {
            readyObjects[i].SetActive(false);
        }

        Debug.Log("Set Can llamado");
    }

    public void SetInit()
    {
        for (int i = 0; i < defaultObjects.Length; i++)
        {
            defaultObjects[i].SetActive(false);
        }

        for (int i = 0; i < canSelectObjects.Length; i++)
        {
            canSelectObjects[i].SetActive(false);
        }

        // Activating the object and enabling its GarageManager runs GarageManager.OnEnable, which
        // reloads the stats and token count. Every init object must carry a GarageManager.
        for (int i = 0; i < initObjects.Length; i++)
        {
            initObjects[i].SetActive(true);
            initObjects[i].GetComponent<GarageManager>().enabled = true;
            initObjects[i].GetComponent<GarageManager>().EnableTitle();
        }

        for (int i = 0; i < readyObjects.Length; i++)
        {
            readyObjects[i].SetActive(false);
        }

        Debug.Log("Set Init llamado");
    }

    public void SetReady()
    {
        for (int i = 0; i < defaultObjects.Length; i++)
        {
            defaultObjects[i].SetActive(false);
        }

        for (int i = 0; i < canSelectObjects.Length; i++)
        {
            canSelectObjects[i].SetActive(false);
        }

        // The init group is not hidden here. Its garage stays visible but its GarageManager stops
        // updating, so the tuned stats can no longer change.
        for (int i = 0; i < initObjects.Length; i++)
        {
            initObjects[i].GetComponent<GarageManager>().DisableTitle();
            initObjects[i].GetComponent<GarageManager>().enabled = false;
        }

        for (int i = 0; i < readyObjects.Length; i++)
        {
            readyObjects[i].SetActive(true);
        }

        Debug.Log("Set ready llamado");
    }
}
