/*
 * Runs one player's car tuning screen. On enable it loads six stats from GameMaster, taking them
 * from the per-player arrays or from a championship save slot. Five of the stats are rated and the
 * slot methods keep them between 1 and 10; traction is a 0/1 toggle. It then works out the tokens
 * the player can spend and draws the stat bars. Each frame Update reads the player's PlayerInput:
 * Up and Down move a cursor over six rows, and Left and Right lower or raise the selected stat.
 * Every change is written straight back to GameMaster. The selected row's sprite grows and fades
 * in while the others shrink and fade out.
 */
using UnityEngine;

public class GarageManager : MonoBehaviour 
{
    /// <summary>
    /// Championship save slot used in PROGRESSIVE mode. Only 0, 1 and 2 have fields, so any other
    /// value makes the championship load and save do nothing.
    /// </summary>
    public int playerData;
    /// <summary>
    /// Picks where the stats come from and which token counter limits raises and is shown.
    /// PROGRESSIVE uses carPoints from the championship save; STATIC uses staticCanUse, which is
    /// derived from the stats.
    /// </summary>
    public GarageType garageType;
    public enum GarageType
    {
        PROGRESSIVE = 0,
        STATIC = 1,
    }

	/// <summary>
	/// Index into GameMaster's per-player arrays in STATIC mode. It also gives the 1-based
	/// controller number and the "Player N" label.
	/// </summary>
	public int playerId;

    public bool showName;

    /// <summary>
    /// The number of bar slots each stat lights up; UpdateGarage shows one slot per point.
    /// </summary>
    int maxSpeed;
    int acceleration;
    int brake;
    int kers;
    int drag;
    int traction;
    /// <summary>
    /// Tokens left in PROGRESSIVE mode. They are loaded and saved with the championship slot, so
    /// they carry over between visits.
    /// </summary>
    int carPoints;

    /// <summary>
    /// Tokens left in STATIC mode. It is never stored: OnEnable rebuilds it from the five rated
    /// stats, which implies a budget of 25 points spread across them.
    /// </summary>
    int staticCanUse;

    /// <summary>
    /// Moved vertically so that it sits on row currentSelected.
    /// </summary>
    public Transform cursor;
    public float cursorOffset;
    Vector3 auxCursor;

    /// <summary>
    /// Makes input act once per press. Any accepted action clears it, and Update sets it again only
    /// once no direction is held.
    /// </summary>
    bool canMove;

    public UILabel carPointsLabel;

    public GameObject[] maxSpeedSlots;
    public GameObject[] accelerationSlots;
    public GameObject[] brakeSlots;
    public GameObject[] kersSlots;
    public GameObject[] dragSlots;
    public GameObject[] tractionSlots;

    /// <summary>
    /// Highlight sprites, one per row. currentSelected indexes both this array and the row switch
    /// in the slot methods: 0 max speed, 1 acceleration, 2 brake, 3 kers, 4 drag, 5 traction.
    /// </summary>
    public UISprite[] sprites;
    public int currentSelected;
    /// <summary>
    /// The selected sprite grows at overSpeed units per second until its width reaches overScale
    /// times the default. Unselected sprites fade down to minAlpha.
    /// </summary>
    public float overScale;
    public float overSpeed;
    public float minAlpha;
    Vector3 defaultScale;
    Vector3 auxScale;
    Color auxColor;

    private MenuManager menuManager;
    private GameMaster gameMaster;
    private GameManager gameManager;
    /// <summary>
    /// When true this garage reads its own controller. When false it shares the MenuManager's
    /// input.
    /// </summary>
    public bool multiplayer = true;
    private PlayerInput input;
    private float axisSensivity = 0.5f;

	// Use this for initialization
	void OnEnable () 
    {
        gameMaster = GameMaster.Instance;
        gameManager = GameManager.Instance;

        // The MenuManager is looked up on the root once and kept across later enables; it supplies
        // sounds and, in single-player, the input.
        if (!menuManager)
            menuManager = transform.root.GetComponent<MenuManager>();

        canMove = true;

        if (multiplayer)
        {
            // Controllers are numbered from 1, so player 0 reads controller 1.
            input = new PlayerInput(playerId + 1);
        }
        else
        {
            input = menuManager.pInput;
        }


        // Stats must be loaded before the token count below, because that count is derived from
        // them.
        switch (garageType)
        {
            case GarageType.STATIC:
                LoadGarage(playerId);
                break;
            case GarageType.PROGRESSIVE:
                LoadChampionshipGarage(playerData);
                break;
        }
        bool changePerformance = false;

        // Traction is left out of this check and of the sum below because it never costs a token.
        if (maxSpeed != 5 || acceleration != 5 || brake != 5 || kers != 5 || drag != 5)
        {
            changePerformance = true;
            Debug.Log("HasToChange");
        }

        staticCanUse = 0;

        if (changePerformance)
        {
            // Each stat adds how far it sits below 5. Example: stats 3, 5, 6, 5, 5 give 2, 0, -1,
            // 0, 0, so staticCanUse is 1. When all five are 5 the branch is skipped and the count
            // stays 0, which is the same result.
            int auxMaxSpeed = 5 - maxSpeed;
            int auxAcceleration = 5 - acceleration;
            int auxBrake = 5 - brake;
            int auxKers = 5 - kers;
            int auxDrag = 5 - drag;

            Debug.Log(auxMaxSpeed + ", " + auxAcceleration + ", " + auxBrake + ", " + auxKers + ", " + auxDrag);

            staticCanUse += auxMaxSpeed;
            staticCanUse += auxAcceleration;
            staticCanUse += auxBrake;
            staticCanUse += auxKers;
            staticCanUse += auxDrag;
        }

        // Draws the bars and label from the freshly loaded values. The label shows carPoints or
        // staticCanUse depending on the mode.
        UpdateGarage();
        switch (garageType)
        {
            case GarageType.PROGRESSIVE:
                if (showName)
                    carPointsLabel.text = gameManager.playerName + " (Tokens: " + carPoints + ")";
                else
                    carPointsLabel.text = "Player " + (playerId + 1) + " (Tokens: " + carPoints + ")";
                break;

            case GarageType.STATIC:
                if (showName)
                    carPointsLabel.text = gameManager.playerName + " (Tokens: " + staticCanUse+ ")";
                else
                    carPointsLabel.text = "Player " + (playerId + 1) + " (Tokens: " + staticCanUse + ")";
                break;
        }

        // Every highlight sprite is reset to the same scale, so defaultScale read from sprites[1]
        // equals that reset scale. The array therefore needs at least two entries.
        for (int i = 0; i < sprites.Length; i++)
        {
            sprites[i].transform.localScale = new Vector3(0.6f, 0.5f, 1f);
        }

        defaultScale = sprites[1].transform.localScale;

        // Player tinting happens only when an object named "Multiplayer Local CarSelect" exists in
        // the scene. Ids outside 0 to 3 keep the dark grey.
        if (GameObject.Find("Multiplayer Local CarSelect"))
        {
            Color32 colorPlayer = new Color32(50, 50, 50, 255);

            switch (playerId)
            {
                case 0:
                    colorPlayer = new Color32(50, 50, 50, 255);
                    break;
                case 1:
                    colorPlayer = Color.blue;
                    break;
                case 2:
                    colorPlayer = Color.red;
                    break;
                case 3:
                    colorPlayer = Color.green;
                    break;
            }

            // This overload of GetComponentsInChildren skips inactive children. Only sprites whose
            // objects carry one of the six row names are tinted.
            UISprite[] spriteGarageImages = gameObject.GetComponentsInChildren<UISprite>();

            foreach(UISprite spriteGarage in spriteGarageImages)
            {
                if(spriteGarage.gameObject.name == "Acceleration" ||
                    spriteGarage.gameObject.name == "Brake" ||
                    spriteGarage.gameObject.name == "Drag" ||
                    spriteGarage.gameObject.name == "Kers" ||
                    spriteGarage.gameObject.name == "Traction" ||
                    spriteGarage.gameObject.name == "MaxSpeed")
                    spriteGarage.color = colorPlayer;

                
            }
            
        }



	}

    /// <summary>
    /// Input is handled before the highlight loop, so a cursor move made this frame is already
    /// animated in the same frame.
    /// </summary>
    void Update()
    {
        if (canMove)
        {
            // The sound plays and canMove clears even on the last row, where the index stays put.
            if (Down())
            {

                NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * 0.33f);

                canMove = false;
                if (currentSelected < sprites.Length - 1)
                {
                    currentSelected += 1;
                    // Cursor y is -cursorOffset times the row. For example, an offset of 40 on row
                    // 2 gives -80.
                    cursor.localPosition = new Vector3(cursor.localPosition.x, -cursorOffset * currentSelected, cursor.localPosition.z);
                }
            }
            if (Up())
            {
                NGUITools.PlaySound(menuManager.cursorSound, NGUITools.soundVolume * 0.33f);
                canMove = false;
                if (currentSelected > 0)
                {
                    currentSelected -= 1;
                    cursor.localPosition = new Vector3(cursor.localPosition.x, -cursorOffset * currentSelected, cursor.localPosition.z);
                }
            }

            // The save runs even when the stat was already at its floor and nothing changed.
            if (Left())
            {
                canMove = false;
                MoveSlotLeft(currentSelected);

                if (garageType == GarageType.PROGRESSIVE)
                    SaveChampionshipGarage(playerData);
                else
                    SaveGarage(playerId);
            }
            if (Right())
            {
                // Raising a rated stat (rows 0 to 4) needs at least one token in the current
                // mode's counter. Row 5, traction, is free. When no token is left the press is
                // ignored and canMove stays true, so holding Right does nothing further until
                // tokens return.
                switch (garageType)
                {
                    case GarageType.PROGRESSIVE:
                        if (currentSelected < 5)
                        {
                            if (carPoints > 0)
                            {
                                canMove = false;
                                MoveSlotRight(currentSelected);

                                if (garageType == GarageType.PROGRESSIVE)
                                    SaveChampionshipGarage(playerData);
                                else
                                    SaveGarage(playerId);
                            }
                        }
                        else
                        {
                            canMove = false;
                            MoveSlotRight(currentSelected);

                            if (garageType == GarageType.PROGRESSIVE)
                                SaveChampionshipGarage(playerData);
                            else
                                SaveGarage(playerId);
                        }
                        break;

                    case GarageType.STATIC:
                        if (currentSelected < 5)
                        {
                            if (staticCanUse > 0)
                            {
                                canMove = false;
                                MoveSlotRight(currentSelected);

                                if (garageType == GarageType.PROGRESSIVE)
                                    SaveChampionshipGarage(playerData);
                                else
                                    SaveGarage(playerId);
                            }
                        }
                        else
                        {
                            canMove = false;
                            MoveSlotRight(currentSelected);

                            if (garageType == GarageType.PROGRESSIVE)
                                SaveChampionshipGarage(playerData);
                            else
                                SaveGarage(playerId);
                        }
                        break;
                }
            }

    
        }
        //Si el Input deja de estar pulsado el Player puede volver a pulsar el axis
        else
        {
            // Re-arms input only when no direction is held, which gives one action per press.
            if(!Down() && !Up() && !Left() && !Right() && !Share())
            {
                canMove = true;
            }   
        }
        
        
        // Each selected sprite's scale grows by overSpeed per second and its alpha by 1 per second
        // up to 1. Unselected sprites shrink back to defaultScale and fade to minAlpha. A growth
        // or shrink step can overshoot its target by one frame's amount.
        for (int i = 0; i < sprites.Length; i++)
        {
            if (i == currentSelected)
            {
                if (sprites[i].transform.localScale.x < defaultScale.x * overScale)
                {
                    auxScale = sprites[i].transform.localScale;
                    auxScale += Vector3.one * Time.deltaTime * overSpeed;
                    sprites[i].transform.localScale = auxScale;
                }

                if (sprites[i].color.a < 1)
                {
                    auxColor = sprites[i].color;
                    auxColor.a += Time.deltaTime;
                    sprites[i].color = auxColor;
                }
                else
                {
                    auxColor = sprites[i].color;
                    auxColor.a = 1;
                    sprites[i].color = auxColor;
                }
            }
            else
            {
                if (sprites[i].transform.localScale.x > defaultScale.x)
                {
                    auxScale = sprites[i].transform.localScale;
                    auxScale -= Vector3.one * Time.deltaTime * overSpeed;
                    sprites[i].transform.localScale = auxScale;
                }

                if (sprites[i].color.a > minAlpha)
                {
                    auxColor = sprites[i].color;
                    auxColor.a -= Time.deltaTime;
                    sprites[i].color = auxColor;
                }
                else
                {
                    // Pins alpha at minAlpha so the fade settles there instead of drifting lower.
                    auxColor = sprites[i].color;
                    auxColor.a = minAlpha;
                    sprites[i].color = auxColor;
                }
            }
        }
    }

    /// <summary>
    /// Writes all six stats into GameMaster's per-player arrays at index id. The token count is not
    /// stored because OnEnable rebuilds it from the stats.
    /// </summary>
    void SaveGarage(int id)
    {
        gameMaster.carMaxSpeed[id] = maxSpeed;
        gameMaster.carAcceleration[id] = acceleration;
        gameMaster.carBrake[id] = brake;
        gameMaster.carKers[id] = kers;
        gameMaster.carDrag[id] = drag;
        gameMaster.carTraction[id] = traction;
    }

    /// <summary>
    /// Reverse of SaveGarage. id must be a valid index into every stat array.
    /// </summary>
    void LoadGarage(int id)
    {
        maxSpeed = gameMaster.carMaxSpeed[id];
        acceleration = gameMaster.carAcceleration[id];
        brake = gameMaster.carBrake[id];
        kers = gameMaster.carKers[id];
        drag = gameMaster.carDrag[id];
        traction = gameMaster.carTraction[id];
    }

    /// <summary>
    /// Each of slots 0, 1 and 2 has its own set of GameMaster fields, including the token count.
    /// Any other slot writes nothing.
    /// </summary>
    void SaveChampionshipGarage(int player)
    {
        switch (player)
        {
            case 0:
                gameMaster.saveCarPoints = carPoints;
                gameMaster.saveCarMaxSpeed = maxSpeed;
                gameMaster.saveCarAcceleration = acceleration;
                gameMaster.saveCarBrake = brake;
                gameMaster.saveCarKers = kers;
                gameMaster.saveCarDrag = drag;
                gameMaster.saveCarTraction = traction;
                break;

            case 1:
                gameMaster.saveCarPoints1 = carPoints;
                gameMaster.saveCarMaxSpeed1 = maxSpeed;
                gameMaster.saveCarAcceleration1 = acceleration;
                gameMaster.saveCarBrake1 = brake;
                gameMaster.saveCarKers1 = kers;
                gameMaster.saveCarDrag1 = drag;
                gameMaster.saveCarTraction1 = traction;
                break;

            case 2:
                gameMaster.saveCarPoints2 = carPoints;
                gameMaster.saveCarMaxSpeed2 = maxSpeed;
                gameMaster.saveCarAcceleration2 = acceleration;
                gameMaster.saveCarBrake2 = brake;
                gameMaster.saveCarKers2 = kers;
                gameMaster.saveCarDrag2 = drag;
                gameMaster.saveCarTraction2 = traction;
                break;
        }
    }

    /// <summary>
    /// For a slot outside 0 to 2 nothing is loaded, and the fields keep whatever they held before.
    /// </summary>
    void LoadChampionshipGarage(int player)
    {
        switch (player)
        {
            case 0:
                carPoints = gameMaster.saveCarPoints;
                maxSpeed = gameMaster.saveCarMaxSpeed;
                acceleration = gameMaster.saveCarAcceleration;
                brake = gameMaster.saveCarBrake;
                kers = gameMaster.saveCarKers;
                drag = gameMaster.saveCarDrag;
                traction = gameMaster.saveCarTraction;
                break;
            case 1:
                carPoints = gameMaster.saveCarPoints1;
                maxSpeed = gameMaster.saveCarMaxSpeed1;
                acceleration = gameMaster.saveCarAcceleration1;
                brake = gameMaster.saveCarBrake1;
                kers = gameMaster.saveCarKers1;
                drag = gameMaster.saveCarDrag1;
                traction = gameMaster.saveCarTraction1;
                break;
            case 2:
                carPoints = gameMaster.saveCarPoints2;
                maxSpeed = gameMaster.saveCarMaxSpeed2;
                acceleration = gameMaster.saveCarAcceleration2;
                brake = gameMaster.saveCarBrake2;
                kers = gameMaster.saveCarKers2;
                drag = gameMaster.saveCarDrag2;
                traction = gameMaster.saveCarTraction2;
                break;

        }
    }

    /// <summary>
    /// Lowers the given row's stat by one and refunds a token to both counters. Rated stats stop at
    /// 1; traction stops at 0 and gives no refund. Afterwards the label is rewritten with the
    /// counter for the current mode and the bars are redrawn.
    /// </summary>
    void MoveSlotLeft(int slot)
    {
        switch (slot)
        {
            case 0:
                if (maxSpeed > 1)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints += 1;
                    staticCanUse += 1;
                    maxSpeed -= 1;
                }
                break;

            case 1:
                if (acceleration > 1)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints += 1;
                    staticCanUse += 1;
                    acceleration -= 1;
                }
                break;

            case 2:
                if (brake > 1)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints += 1;
                    staticCanUse += 1;
                    brake -= 1;
                }
                break;

            case 3:
                if (kers > 1)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints += 1;
                    staticCanUse += 1;
                    kers -= 1;
                }
                break;

            case 4:
                if (drag > 1)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints += 1;
                    staticCanUse += 1;
                    drag -= 1;
                }
                break;

            case 5:
                // Traction only toggles between 0 and 1 and carries no token.
                if (traction > 0)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    traction -= 1;
                }
                break;
        }

        switch (garageType)
        {
            case GarageType.PROGRESSIVE:
                if (showName)
                    carPointsLabel.text = gameManager.playerName + " (Tokens: " + carPoints + ")";
                else
                    carPointsLabel.text = "Player " + (playerId + 1) + " (Tokens: " + carPoints + ")";
                break;

            case GarageType.STATIC:
                if (showName)
                    carPointsLabel.text = gameManager.playerName + " (Tokens: " + staticCanUse + ")";
                else
                    carPointsLabel.text = "Player " + (playerId + 1) + " (Tokens: " + staticCanUse + ")";
                break;
        }
        UpdateGarage();
    }

    /// <summary>
    /// Raises the given row's stat by one, up to 10, and takes a token from both counters. It does
    /// not check tokens itself; Update does that before calling for rows 0 to 4. Traction only goes
    /// up to 1, costs nothing, and plays its sound even when it is already 1.
    /// </summary>
    void MoveSlotRight(int slot)
    {
        switch (slot)
        {
            case 0:
                if (maxSpeed < 10)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints -= 1;
                    maxSpeed += 1;
                    staticCanUse -= 1;
                }
                break;

            case 1:
                if (acceleration < 10)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints -= 1;
                    acceleration += 1;
                    staticCanUse -= 1;
                }
                break;

            case 2:
                if (brake < 10)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints -= 1;
                    brake += 1;
                    staticCanUse -= 1;
                }
                break;

            case 3:
                if (kers < 10)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints -= 1;
                    kers += 1;
                    staticCanUse -= 1;
                }
                break;

            case 4:
                if (drag < 10)
                {
                    NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                    carPoints -= 1;
                    drag += 1;
                    staticCanUse -= 1;
                }
                break;

            case 5:
                NGUITools.PlaySound(menuManager.confirmSound, NGUITools.soundVolume * 0.33f);
                if (traction < 1)
                    traction += 1;
                break;
        }

        switch (garageType)
        {
            case GarageType.PROGRESSIVE:
                if (showName)
                    carPointsLabel.text = gameManager.playerName + " (Tokens: " + carPoints + ")";
                else
                    carPointsLabel.text = "Player " + (playerId + 1) + " (Tokens: " + carPoints + ")";
                break;

            case GarageType.STATIC:
                if (showName)
                    carPointsLabel.text = gameManager.playerName + " (Tokens: " + staticCanUse + ")";
                else
                    carPointsLabel.text = "Player " + (playerId + 1) + " (Tokens: " + staticCanUse + ")";
                break;
        }
        UpdateGarage();
    }

    /// <summary>
    /// Slot i of each rated bar is shown when i is below the stat. For example, a value of 7 lights
    /// slots 0 to 6 and turns the rest off.
    /// </summary>
    void UpdateGarage()
    {
        for (int i = 0; i < maxSpeedSlots.Length; i++)
        {
            if (i < maxSpeed)
            {
                maxSpeedSlots[i].SetActive(true);
            }
            else
            {
                maxSpeedSlots[i].SetActive(false);
            }
        }

        for (int i = 0; i < accelerationSlots.Length; i++)
        {
            if (i < acceleration)
            {
                accelerationSlots[i].SetActive(true);
            }
            else
            {
                accelerationSlots[i].SetActive(false);
            }
        }

        for (int i = 0; i < brakeSlots.Length; i++)
        {
            if (i < brake)
            {
                brakeSlots[i].SetActive(true);
            }
            else
            {
                brakeSlots[i].SetActive(false);
            }
        }

        for (int i = 0; i < kersSlots.Length; i++)
        {
            if (i < kers)
            {
                kersSlots[i].SetActive(true);
            }
            else
            {
                kersSlots[i].SetActive(false);
            }
        }

        for (int i = 0; i < dragSlots.Length; i++)
        {
            if (i < drag)
            {
                dragSlots[i].SetActive(true);
            }
            else
            {
                dragSlots[i].SetActive(false);
            }
        }

        // Traction uses two objects: index 1 is shown when traction is 1, index 0 otherwise. The
        // array needs at least two entries.
        for (int i = 0; i < tractionSlots.Length; i++)
        {
            if (traction == 1)
            {
                tractionSlots[0].SetActive(false);
                tractionSlots[1].SetActive(true);
            }
            else
            {
                tractionSlots[0].SetActive(true);
                tractionSlots[1].SetActive(false);
            }
        }
    }

    /// <summary>
    /// MultiplayerReferences hides this title when the player becomes ready and shows it again on
    /// init.
    /// </summary>
    public void DisableTitle()
    {
        transform.FindChild("TitleInfo").gameObject.SetActive(false);
    }

    public void EnableTitle()
    {
        transform.FindChild("TitleInfo").gameObject.SetActive(true);
    }

    bool Share()
    {
        return input.Up();
    }

    bool Up()
    {
        return input.Up();
    }

    bool Down()
    {
        return input.Down();
    }

    bool Right()
    {
        return input.Right();
    }

    bool Left()
    {
        return input.Left();
    }
}
