/*
 * Displays one of the three leaderboards that RankingManager fills, chosen by which of its buttons
 * is hovered. OnEnable hides all rows and shows the current cup's name. Update switches lists when
 * the hover changes and returns to the previous menu on either Confirm or Cancel.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingMenu : MonoBehaviour 
{
    public GameObject[] lists;
    public UIButton[] buttons;
    public UILabel cupTitle;
    
    private int activeList = -1;

    private int cursor;
    
    public List<RankingItem> globalRanking;
    public List<RankingItem> friendsRanking;
    public List<RankingItem> yourPosition;

    private bool dataDone;
    
    private MenuManager menuManager;
	private MenuBehaviour menuBehaviour;
    private GameManager gameManager;
    
    private RankingManager rankingManager;

    private void OnEnable()
    {
        // References are looked up only on the first enable. gameManager being null marks that
        // first time.
        if(gameManager == null)
        {
            gameManager = GameManager.Instance;
            menuManager = FindObjectOfType<MenuManager>();
            menuBehaviour = GetComponent<MenuBehaviour>();
            rankingManager = menuManager.Ranking;
        }

        for (int i = 0; i < globalRanking.Count; i++)
        {
            globalRanking[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < friendsRanking.Count; i++)
        {
            friendsRanking[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < yourPosition.Count; i++)
        {
            yourPosition[i].gameObject.SetActive(false);
        }

        cupTitle.text = gameManager.Cup.cupName;
        // Starting at -1 means the first hover, even over button 0, counts as a change and shows a
        // list.
        cursor = -1;
    }

    void Update()
    {
        bool changedCursor = false;

        for (int i = 0; i < buttons.Length; i++)
        {
            // If several buttons report Hover in one frame, the one with the highest index wins.
            if (buttons[i].state == UIButtonColor.State.Hover && cursor != i)
            {
                changedCursor = true;
                cursor = i;
            }
        }

        if (changedCursor)
        {
            ShowRanking();
        }

        if (menuManager.Confirm())
        {
            menuManager.ChangeMenu(menuBehaviour._lastMenu, true);
        }

        if (menuManager.Cancel())
        {
            menuManager.ChangeMenu(menuBehaviour._lastMenu, true);
        }
    }

    /// <summary>
    /// Cursor 0 shows global rows, 1 shows friends rows and 2 shows your-position rows. Any other
    /// value changes nothing. The chosen list only has rows turned on, for names that are not empty
    /// and not the W string, and the other two lists are hidden.
    /// </summary>
    public void ShowRanking()
    {
        switch(cursor)
        {
            case 0:
                for (int i = 0; i < globalRanking.Count; i++)
                {
                    if (globalRanking[i].nnid.text != "WWWWWWWWWWWWWWWW" && globalRanking[i].nnid.text != string.Empty)
                        globalRanking[i].gameObject.SetActive(true);
                }
                
                for (int i = 0; i < friendsRanking.Count; i++)
                {
                    friendsRanking[i].gameObject.SetActive(false);
                }
                
                for (int i = 0; i < yourPosition.Count; i++)
                {
                    yourPosition[i].gameObject.SetActive(false);
                }
                
                break;
            case 1:
                for (int i = 0; i < globalRanking.Count; i++)
                {
                    globalRanking[i].gameObject.SetActive(false);
                }
                
                for (int i = 0; i < friendsRanking.Count; i++)
                {
                    if (friendsRanking[i].nnid.text != "WWWWWWWWWWWWWWWW" && friendsRanking[i].nnid.text != string.Empty)
                        friendsRanking[i].gameObject.SetActive(true);
                }
                
                for (int i = 0; i < yourPosition.Count; i++)
                {
                    yourPosition[i].gameObject.SetActive(false);
                }
                
                break;
            case 2:
                for (int i = 0; i < globalRanking.Count; i++)
                {
                    globalRanking[i].gameObject.SetActive(false);
                }
                
                for (int i = 0; i < friendsRanking.Count; i++)
                {
                    friendsRanking[i].gameObject.SetActive(false);
                }
                
                for (int i = 0; i < yourPosition.Count; i++)
                {
                    if (yourPosition[i].nnid.text != "WWWWWWWWWWWWWWWW" && yourPosition[i].nnid.text != string.Empty)
                        yourPosition[i].gameObject.SetActive(true);
                }               
                
                break;
        }
    }
}
