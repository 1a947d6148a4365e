/*
 * Prepares and shows the time-trial screen for the chosen cup. On enable it resets the time-trial
 * state, sets the first track as the next scene, and shows the cup's badge, the player's car, name
 * and best time. Update either launches the game or moves to another menu, and it tracks a
 * two-state index that the secondary and cancel buttons switch.
 */
using UnityEngine;

public class TimeTrialPreview : MonoBehaviour 
{
    public GameObject[] cupsList;
    public GameObject[] carsList;
    public UILabel playerName;
    public UILabel playerTime;
    
    private GameManager gameManager;
    private MenuManager menuManager;
    private MenuBehaviour menuBehaviour;
    private GameMaster gameMaster;
    private int index;
    
    void OnEnable()
    {
        index = 0;
        gameManager = GameManager.Instance;
        menuManager = FindObjectOfType<MenuManager>();
        menuBehaviour = GetComponent<MenuBehaviour>();
        gameMaster = GameMaster.Instance;
        // The reset happens on every enable, so returning to this screen always starts the cup
        // from its first track.
        gameManager.ResetTimeTrial();
        gameManager.Cup.ResetCup();

        // Both arrays are cleared in one loop, so carsList must be at least as long as cupsList.
        for (int i = 0; i < cupsList.Length; i++)
        {
            cupsList[i].SetActive(false);
            carsList[i].SetActive(false);
        }
        gameManager.StageName = gameManager.Cup.trackNames[0];
        gameManager.NextScene = gameManager.Cup.trackScenes[0];
        gameManager.Laps = gameManager.Cup.laps[0];

        // The badge is chosen by the cup's difficulty value, and the car by player 1's car value.
        cupsList[(int)gameManager.Cup.difficulty].SetActive(true);
        carsList[(int)gameManager.PlayerCar(1)].SetActive(true);
        playerName.text = gameManager.playerName;
        // Shows the best time saved for this difficulty, the same value RankingManager uploads.
        // Zero means no time has been set yet.
        playerTime.text = gameManager.FormatTime(gameMaster.GetHighScore((int)gameManager.Cup.difficulty), true, 2);
    }

    void Update()
    {
        if (menuManager.Confirm())
        {
            for (int i = 0; i < menuBehaviour._buttonMenu.Length; i++)
            {
                // In the F1 game type, button 0 launches the game directly. Every other button,
                // and all buttons in other game types, open the menu at the same index in
                // _nextMenu.
                if (gameMaster.gameType == GameType.F1)
                {
                    if (i == 0)
                    {
                        if (menuBehaviour._buttonMenu[i].state == UIButtonColor.State.Hover)
                        {
                            menuManager.LaunchGame();
                        }
                    }
                    else
                    {
                        if (menuBehaviour._buttonMenu[i].state == UIButtonColor.State.Hover)
                        {
                            menuManager.ChangeMenu(menuBehaviour._nextMenu[i], true);
                        }
                    }
                }
                else
                {
                    if (menuBehaviour._buttonMenu[i].state == UIButtonColor.State.Hover)
                    {
                        menuManager.ChangeMenu(menuBehaviour._nextMenu[i], true);
                    }
                }
            }
        }

        if (menuManager.SecondaryButton())
        {
            // The secondary button only moves the index from 0 to 1. Cancel moves it back before
            // it can leave the screen.
            if (index == 0)
            {
                index = 1;
                NGUITools.PlaySound(menuManager.confirmSound);
            }
        }

        if (menuManager.Cancel())
        {
            if (index == 1)
            {
                index = 0;
                NGUITools.PlaySound(menuManager.confirmSound);
            }
            else
            {
                menuManager.ChangeMenu(menuBehaviour._lastMenu, true);
            }           
        }
    }
}
