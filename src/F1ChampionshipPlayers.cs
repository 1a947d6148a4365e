/*
 * Handles the player-count menu for the championship. On Confirm it checks which of the first two
 * buttons is hovered, records one or two players in GameManager and GameMaster, assigns
 * controllers and moves to the matching next menu. Cancel sets Players back to 0 and returns to
 * the previous menu.
 */
using UnityEngine;

public class F1ChampionshipPlayers : MonoBehaviour {
    private MenuManager menuManager;
    private MenuBehaviour menuBehaviour;

    private GameMaster gameMaster;
    private GameManager gameManager;

    void Start()
    {
        gameMaster = GameMaster.Instance;
        gameManager = GameManager.Instance;
        menuBehaviour = GetComponent<MenuBehaviour>();
        menuManager = transform.root.GetComponent<MenuManager>();
    }

    void Update()
    {
        if (menuManager.Confirm())
        {
            // Button 0 hovered means one player and button 1 means two; with neither hovered,
            // Confirm does nothing.
            if (menuBehaviour._buttonMenu[0].state == UIButtonColor.State.Hover)
            {
                SetPlayers(1);
                menuManager.ChangeMenu(menuBehaviour._nextMenu[0], true);
            }
            else if (menuBehaviour._buttonMenu[1].state == UIButtonColor.State.Hover)
            {
                SetPlayers(2);
                menuManager.ChangeMenu(menuBehaviour._nextMenu[1], true);
            }
        }
        else if (menuManager.Cancel())
        {
            gameManager.Players = 0;
            OnScreenLog.Add("Players = " + gameManager.Players);
            menuManager.ChangeMenu(menuBehaviour._lastMenu, true);
        }
    }
    /// <summary>
    /// Any value other than 1 or 2 only sets Players and logs. One player releases controller slot
    /// 2, so only slot 1 stays assigned.
    /// </summary>
    void SetPlayers(int value)
    {
        gameManager.Players = value;
        switch (value)
        {
            case 1:
                gameMaster.TwoPlayers = false;

                gameManager.UnassignController(2);
                gameManager.AssignController(1, new PlayerInput(true, 2));
                gameManager.mpJoy[0] = 1;
                break;
            case 2:
                gameMaster.TwoPlayers = true;
                gameManager.AssignController(1, new PlayerInput(true, 2));
                gameManager.AssignController(2, new PlayerInput(true, 2));
                gameManager.mpJoy[0] = 1;
                gameManager.mpJoy[1] = 2;
                break;
        }
        OnScreenLog.Add("Championship set up for "+value+" players");
    }
}
