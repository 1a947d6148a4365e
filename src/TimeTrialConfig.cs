/*
 * Lets the player pick a cup for a time-trial race from a list of buttons. Cups past the last
 * unlocked one get a lock icon and lose their collider. Confirm applies the hovered cup and
 * time-trial settings to the shared game state, while Cancel clears the cup mode and player count
 * and goes back.
 */
using UnityEngine;

public class TimeTrialConfig : MonoBehaviour 
{
    public UIButton[] cupsList;

    public CupManager[] cups;

    private GameManager gameManager;
    private GameMaster gameMaster;
    private MenuManager menuManager;
    private MenuBehaviour menuBehaviour;
    private int cupSelected;
    
    void Start()
    {
        gameManager = GameManager.Instance;
        gameMaster = GameMaster.Instance;
        menuManager = FindObjectOfType<MenuManager>();
        menuBehaviour = GetComponent<MenuBehaviour>();
        // Starts at 1, so the first cup is never locked. Example: with lastUnlockedCircuit 2, cups
        // 3 and up are locked.
        for (int i = 1; i < cups.Length; i++)
        {
            if (gameMaster.lastUnlockedCircuit < i)
            {
                cupsList[i].gameObject.GetComponent<Collider>().enabled = false;
                cupsList[i].transform.FindChild("Lock").gameObject.SetActive(true);
            }
        }
    }

    void OnEnable()
    {
        // Restores the selection to the last confirmed cup, or the first one before any choice.
        UICamera.selectedObject = cupsList[cupSelected].gameObject;
    }

    void Update()
    {
        if (menuManager.Confirm())
        {
            for (int i = 0; i < cupsList.Length; i++)
            {
                if (cupsList[i].state == UIButtonColor.State.Hover)
                {
                    // cupsList and cups must line up by index, because the hovered button picks
                    // the cup at the same position.
                    gameManager.Cup = cups[i];
                    gameManager.GameplayMode = GameMode.TimeTrial;
                    gameManager.IncludeIA = false;
                    gameMaster.isTraining = false;
                    gameMaster.isTraining1 = false;
                    cupSelected = i;
                    // Passes the confirm on to the button's own click handler.
                    cupsList[i].SendMessage("OnClick", true);
                }
            }
        }

        if (menuManager.Cancel())
        {
            gameManager.DesactivateCupMode();
            gameManager.Players = 0;
            OnScreenLog.Add("GameManager.Players = " + gameManager.Players);
            menuManager.ChangeMenu(menuBehaviour._lastMenu, true);
        }
    }
}
