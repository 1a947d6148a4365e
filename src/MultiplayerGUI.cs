/*
 * Runs a four-controller lobby. Each player moves forward through JOIN, INIT and READY with
 * Confirm and steps back with Cancel, and every change is mirrored on screen by the matching
 * MultiplayerReferences. Reaching READY assigns that controller in GameManager. A READY player who
 * confirms again moves everyone to the next menu, but only once nobody is still in INIT and at
 * least one player is READY. Cancel while in JOIN returns to the previous menu.
 */
using UnityEngine;

public class MultiplayerGUI : MonoBehaviour 
{
    public enum PlayerState
    {
        WAITING = 0,
        JOIN = 1,
        INIT = 2,
        READY = 3,
    }
    /// <summary>
    /// One state per controller, rebuilt as four JOIN entries on every enable. references therefore
    /// needs at least four entries.
    /// </summary>
    public PlayerState[] playerState;
    bool oneReady;
    bool noneInit;
    public MultiplayerReferences[] references;
    public MeshRenderer[] renderers;
    public Texture2D[] textures;
    Material[] materials;
    private MenuManager menuManager;
    PlayerInput[] inputs;

	// Use this for initialization
	void OnEnable () 
    {
        if (menuManager == null)
        {
            menuManager = transform.root.GetComponent<MenuManager>();
        }

        playerState = new PlayerState[4];
        inputs = new PlayerInput[4];
        for (int i = 0; i < playerState.Length; i++)
        {
            playerState[i] = PlayerState.JOIN;
            references[i].SetJoin();
            inputs[i] = new PlayerInput(i+1);

            // Clears any controller assignment left from a previous visit. Only reaching READY
            // assigns a controller again.
            GameManager.Instance.UnassignController(i + 1);
        }

        // Each renderer's own material instance and its first child's material get the texture
        // with the same index. textures therefore needs one entry per renderer.
        materials = new Material[renderers.Length];
        for(int i = 0;i < materials.Length;i ++)
        {
            materials[i] = renderers[i].material;
            materials[i].SetTexture("_MainTex",textures[i]);

            renderers[i].transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", textures[i]);
        }
	}

    void Update()
    {
        int playersReady = 0;
        for (int i = 0; i < playerState.Length; i++)
        {
            if (playerState[i] == PlayerState.READY)
                playersReady++;
        }

        // Both flags are computed from states before this frame's input is handled. A player who
        // becomes READY this frame only counts from the next frame.
        oneReady = false;
        for (int i = 0; i < playerState.Length; i++)
        {
            if (playerState[i] == PlayerState.READY)
            {
                oneReady = true;
                break;
            }
        }

        // noneInit is true only when no player is still in INIT, that is nobody is mid-tuning.
        noneInit = true;
        for (int i = 0; i < playerState.Length; i++)
        {
            if (playerState[i] == PlayerState.INIT)
            {
                noneInit = false;
                break;
            }
        }


        for (int i = 0; i < playerState.Length; i++)
        {
            // Confirm takes precedence over Cancel when both fire in the same frame.
            if (Confirm(i))
            {
                switch (playerState[i])
                {
                    case PlayerState.JOIN:
                        NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * 0.33f);
                        playerState[i] = PlayerState.INIT;
                        references[i].SetInit();
                        break;
                    case PlayerState.INIT:
                        playerState[i] = PlayerState.READY;
                        references[i].SetReady();
                        NGUITools.PlaySound(menuManager.readySound[Random.Range(0, menuManager.readySound.Length)], NGUITools.soundVolume * 0.33f);

                        GameManager.Instance.AssignController(i + 1, new PlayerInput(i + 1));
                        break;
                    case PlayerState.READY:
                        // Example: states READY, JOIN, INIT, JOIN block the advance until the INIT
                        // player confirms or cancels.
                        if (noneInit && oneReady)
                            NextMenu();
                        break;
                }
            }
            else if (Cancel(i))
            {
                switch (playerState[i])
                {
                    case PlayerState.READY:
                        NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * 0.33f);
                        playerState[i] = PlayerState.INIT;
                        references[i].SetInit();
                        break;
                    case PlayerState.INIT:
                        NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * 0.33f);
                        playerState[i] = PlayerState.JOIN;
                        references[i].SetJoin();
                        break;
                    case PlayerState.JOIN:
                        BackMenu();
                        break;
                }
            }
        }

    }

    void NextMenu()
    {
        int players = 0;
        // Only READY players are counted, so players left in JOIN are not part of the game's
        // player count.
        for (int i = 0; i < references.Length; i++)
        {
            if (playerState[i] == PlayerState.READY)
            {
                players += 1;
            }
        }

        GameManager.Instance.Players = players;

        NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * 0.33f);
        menuManager.ChangeMenu(GetComponent<MenuBehaviour>()._nextMenu[0], true);
    }

    void BackMenu()
    {
        // Resets the player count to 0 before returning to the previous menu.
        GameManager.Instance.Players = 0;

        NGUITools.PlaySound(transform.root.GetComponent<MenuManager>().cursorSound, NGUITools.soundVolume * 0.33f);
        menuManager.ChangeMenu(GetComponent<MenuBehaviour>()._lastMenu, true);
    }

    /// <summary>
    /// Debug overlay listing every player's state near the bottom right. The text is built on every
    /// call but drawn only when GameMaster's debug flag is on.
    /// </summary>
    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();
        Rect rect = new Rect(w * 0.8f, h * 0.9f, w, h);
        string text = string.Empty;
        for (int i = 0; i < playerState.Length; i++)
        {
            text += "PlayerState[" + i + "]: " + playerState[i] + "\n";
        }

        if (GameMaster.Instance.debug)
            GUI.Label(rect, text, style);
    }

    /// <summary>
    /// joystickId is the 0-based player index; inputs maps it to controller id + 1.
    /// </summary>
    bool Confirm(int joystickId)
    {
        return inputs[joystickId].Confirm();
    }

    bool Cancel(int joystickId)
    {
        return inputs[joystickId].Cancel();
    }
}
