/*
 * Maps one player's game actions (menu moves, confirm and cancel, throttle, gear shifts, nitrous,
 * respawn, rumble) onto the Wii U GamePad and the controllers reached through the Remote API: Wii
 * Remote, Pro Controller and Classic Controller. Each public action method runs in one of two
 * modes chosen by inputType. When a controller type is assigned, the method refreshes it with
 * CheckController and reads only that device: player 1 is the GamePad and player N uses remote
 * channel N - 2. When inputType is Undefined, it polls the GamePad and then all four remote
 * channels per controller family, stopping at the first hit. Per-device helpers record which
 * device answered in lastUsed and lastUsedChanel, and Rumble uses that record in Undefined mode to
 * pick what to vibrate.
 */
using UnityEngine;
using UnityEngine.WiiU;

/// <summary>
/// Does not derive from any Unity component, so nothing here runs by itself; results are read from
/// the controller state at the moment each action method is called.
/// </summary>
public class PlayerInput
{
	#region VARIABLES

	/// <summary>
	/// Controller family this player is bound to, or Undefined for an instance that accepts any
	/// device. Every action method branches on it, and the assigned-mode paths re-derive it through
	/// CheckController on each call.
	/// </summary>
	InputController inputType;
	/// <summary>
	/// Family of the device that most recently satisfied a query. Every GamePad helper sets it, as
	/// do the Undefined-mode scans of the remote helpers and the multi-button Pro and Classic
	/// helpers in both modes. It is read only by Rumble when inputType is Undefined.
	/// </summary>
	InputController lastUsed;
	/// <summary>
	/// Remote channel, 0 to 3, of the last remote-side device found during an Undefined-mode scan.
	/// WiiRemoteRumble and WiiUProRumble use it instead of playerNumber - 2 in that mode.
	/// </summary>
	int lastUsedChanel;
	/// <summary>
	/// 1 means the GamePad; 2 to 5 address remote channels 0 to 3 through playerNumber - 2, so
	/// player 3 reads Remote.Access(1).
	/// </summary>
	public int playerNumber;
	int joystickNumber;

	GameManager gameManager;
	GameMaster gameMaster;
	static int globalPlayers = 4;

	bool hecho;
	bool available;
	bool allPlayers;

	/// <summary>
	/// Threshold for treating a stick as a direction: an axis must pass ±0.5 to count. For example,
	/// x = -0.6 reads as Left while x = -0.4 does not, unless the D-pad is also held.
	/// </summary>
	float axisSensivity = 0.5f;

	#endregion

	/// <summary>
	/// Binds this instance to one player. It resolves the device type right away, and since
	/// CheckController always picks a concrete family, inputType is never Undefined afterwards.
	/// </summary>
	public PlayerInput(int player)
	{
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;

		playerNumber = player;

		CheckController();

		// Player 1 is the GamePad and has no remote channel, so DisableDPD runs only for players 2
		// and up (player 2 uses channel 0).
		if (playerNumber > 1)
			Remote.Access (playerNumber - 2).DisableDPD ();

		Debug.Log ("Player " + playerNumber + " using " + inputType.ToString() + " channel " + (playerNumber - 2));
	}

	/// <summary>
	/// Only caches the singletons. playerNumber stays 0 and inputType keeps the enum's default
	/// value, and no device detection or DisableDPD happens.
	/// </summary>
	public PlayerInput()
	{
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;
	}

	/// <summary>
	/// Builds the any-device instance. inputType is forced to Undefined, so every action polls all
	/// devices and CheckController is never run; DisableDPD is still applied to channel player - 2.
	/// </summary>
	public PlayerInput(bool singlePlayer, int player)
	{
		gameManager = GameManager.Instance;
		gameMaster = GameMaster.Instance;

		playerNumber = player;
		inputType = InputController.Undefined;

		Remote.Access (playerNumber - 2).DisableDPD ();
	}

	public bool AllPlayers
	{
		get { return allPlayers; }
	}

	public bool DetectControllerType()
	{
		return false;
	}

	/// <summary>
	/// Derives inputType from the hardware. Player 1 is always the GamePad; other players read the
	/// attached device class on channel playerNumber - 2. A remote error such as an empty channel
	/// falls back to WiiRemote, and so does any device class other than Classic or Pro, so the
	/// result is never Undefined. Because every assigned-mode action calls this first, plugging a
	/// different controller into the same channel changes the button mapping on the next query.
	/// </summary>
	void CheckController()
	{
		if (playerNumber == 1)
		{
			inputType = InputController.WiiUGamePad;
		}
		else
		{
			Remote remote = Remote.Access (playerNumber - 2);
			RemoteState remoteState = remote.state;
			RemoteError rStatus = remoteState.err;

			if (rStatus == RemoteError.kRemoteErrorNone)
			{
				if (remoteState.devType == RemoteDevType.kRemoteDevClassic)
				{
					inputType = InputController.WiiClassicController;
				}
				else if (remoteState.devType == RemoteDevType.kRemoteDevProController)
				{
					inputType = InputController.WiiUProController;
				}
				else
				{
					inputType = InputController.WiiRemote;
				}
			}
			else
			{
				inputType = InputController.WiiRemote;
			}
		}
	}

	/// <summary>
	/// In assigned mode it refreshes the type and then asks only that family. In Undefined mode it
	/// tries GamePad, Wii Remote, Pro and Classic in that order and stops at the first true, so
	/// when two devices press at once the earlier family wins and is the one recorded in lastUsed.
	/// Confirm is a new press of A on GamePad, Pro and Classic, and of button 2 on the Wii Remote.
	/// </summary>
	public bool Confirm()
	{
		bool confirm = false;

		if (inputType != InputController.Undefined)
		{
			CheckController();

			// There is no default case, so an enum value outside these four leaves the result
			// false.
			switch (inputType)
			{
			case InputController.WiiUGamePad:
				confirm = WiiUGamePadConfirm();
				break;
				
			case InputController.WiiRemote:
				confirm = WiiRemoteConfirm();
				break;
				
			case InputController.WiiUProController:
				confirm = WiiUProConfirm();
				break;
				
			case InputController.WiiClassicController:
				confirm = WiiClassicConfirm();
				break;
			}
		}
		else
		{
			confirm = WiiUGamePadConfirm();
			if (!confirm)
			{
				confirm = WiiRemoteConfirm();
				if (!confirm)
				{
					confirm = WiiUProConfirm();
					if (!confirm)
					{
						confirm = WiiClassicConfirm();
					}
				}
			}
		}
		
		return confirm;
	}
	
	/// <summary>
	/// Same two-mode dispatch as Confirm. Cancel is a new press of B on GamePad, Pro and Classic,
	/// and of button 1 on the Wii Remote.
	/// </summary>
	public bool Cancel()
	{
		bool cancel = false;

		if (inputType != InputController.Undefined)
		{
			CheckController();

			switch (inputType)
			{
			case InputController.WiiUGamePad:
				cancel = WiiUGamePadCancel();
				break;
				
			case InputController.WiiRemote:
				cancel = WiiRemoteCancel();
				break;
				
			case InputController.WiiUProController:
				cancel = WiiUProCancel();
				break;
				
			case InputController.WiiClassicController:
				cancel = WiiClassicCancel();
				break;
			}
		}
		else
		{
			cancel = WiiUGamePadCancel();
			if (!cancel)
			{
				cancel = WiiRemoteCancel();
				if (!cancel)
				{
					cancel = WiiUProCancel();
					if (!cancel)
					{
						cancel = WiiClassicCancel();
					}
				}
			}
		}
		
		return cancel;
	}

	/// <summary>
	/// Held-state query that stays true on every frame the direction is held: left stick x below
	/// -0.5 or D-pad left. The Wii Remote instead reads its Up button; see WiiRemoteLeft.
	/// </summary>
	public bool Left()
	{
		bool left = false;

		if (inputType != InputController.Undefined)
		{
			CheckController();

			switch (inputType)
			{
			case InputController.WiiUGamePad:
				left = WiiUGamePadLeft();
				break;
				
			case InputController.WiiRemote:
				left = WiiRemoteLeft();
				break;
				
			case InputController.WiiUProController:
				left = WiiUProLeft();
				break;
				
			case InputController.WiiClassicController:
				left = WiiClassicLeft();
				break;
			}
		}
		else
		{
			left = WiiUGamePadLeft();
			if (!left)
			{
				left = WiiRemoteLeft();
				if (!left)
				{
					left = WiiUProLeft();
					if (!left)
					{
						left = WiiClassicLeft();
					}
				}
			}
		}
		
		return left;
	}
	
	/// <summary>
	/// Held query: stick x above 0.5 or D-pad right, and the Down button on the Wii Remote.
	/// </summary>
	public bool Right()
	{
		bool right = false;

		if (inputType != InputController.Undefined)
		{
			CheckController();

			switch (inputType)
			{
			case InputController.WiiUGamePad:
				right = WiiUGamePadRight();
				break;
				
			case InputController.WiiRemote:
				right = WiiRemoteRight();
				break;
				
			case InputController.WiiUProController:
				right = WiiUProRight();
				break;
				
			case InputController.WiiClassicController:
				right = WiiClassicRight();
				break;
			}
		}
		else
		{
			right = WiiUGamePadRight();
			if (!right)
			{
				right = WiiRemoteRight();
				if (!right)
				{
					right = WiiUProRight();
					if (!right)
					{
						right = WiiClassicRight();
					}
				}
			}
		}
		
		return right;
	}
	
	/// <summary>
	/// Held query: stick y above 0.5 or D-pad up, and the Right button on the Wii Remote.
	/// </summary>
	public bool Up()
	{
		bool up = false;
		
		if (inputType != InputController.Undefined)
		{
			CheckController();
			
			switch (inputType)
			{
			case InputController.WiiUGamePad:
				up = WiiUGamePadUp();
				break;
				
			case InputController.WiiRemote:
				up = WiiRemoteUp();
				break;
				
			case InputController.WiiUProController:
				up = WiiUProUp();
				break;
				
			case InputController.WiiClassicController:
				up = WiiClassicUp();
				break;
			}
		}
		else
		{
			up = WiiUGamePadUp();
			if (!up)
			{
				up = WiiRemoteUp();
				if (!up)
				{
					up = WiiUProUp();
					if (!up)
					{
						up = WiiClassicUp();
					}
				}
			}
		}
		
		return up;
	}

	/// <summary>
	/// Held query: stick y below -0.5 or D-pad down, and the Left button on the Wii Remote.
	/// </summary>
	public bool Down()
	{
		bool down = false;

		if (inputType != InputController.Undefined)
		{
			CheckController();

			switch (inputType)
			{
			case InputController.WiiUGamePad:
				down = WiiUGamePadDown();
				break;
				
			case InputController.WiiRemote:
				down = WiiRemoteDown();
				break;
				
			case InputController.WiiUProController:
				down = WiiUProDown();
				break;
				
			case InputController.WiiClassicController:
				down = WiiClassicDown();
				break;
			}
		}
		else
		{
			down = WiiUGamePadDown();
			if (!down)
			{
				down = WiiRemoteDown();
				if (!down)
				{
					down = WiiUProDown();
					if (!down)
					{
						down = WiiClassicDown();
					}
				}
			}
		}
		
		return down;
	}
	
	/// <summary>
	/// Held query for accelerating: ZR on GamePad, Pro and Classic, and button 2 on the Wii Remote.
	/// On a Wii Remote that same button also drives Confirm as a new press.
	/// </summary>
	public bool ThrottleFordward()
	{
		bool fordward = false;

		if (inputType != InputController.Undefined)
		{
			CheckController();

			switch (inputType)
			{
			case InputController.WiiUGamePad:
				fordward = WiiUGamePadFordward();
				break;
				
			case InputController.WiiRemote:
				fordward = WiiRemoteFordward();
				break;
				
			case InputController.WiiUProController:
				fordward = WiiUProFordward();
				break;
				
			case InputController.WiiClassicController:
				fordward = WiiClassicFordward();
				break;
			}
		}
		else
		{
			fordward = WiiUGamePadFordward();
			if (!fordward)
			{
				fordward = WiiRemoteFordward();
				if (!fordward)
				{
					fordward = WiiUProFordward();
					if (!fordward)
					{
						fordward = WiiClassicFordward();
					}
				}
			}
		}
		
		return fordward;
	}
	
	/// <summary>
	/// Held query: ZL on GamePad, Pro and Classic, and button 1 on the Wii Remote, which Cancel
	/// also reads as a new press.
	/// </summary>
	public bool ThrottleBackward()
	{
		bool backward = false;
		
		if (inputType != InputController.Undefined)
		{
			CheckController();
			
			switch (inputType)
			{
			case InputController.WiiUGamePad:
				backward = WiiUGamePadBackward();
				break;
				
			case InputController.WiiRemote:
				backward = WiiRemoteBackward();
				break;
				
			case InputController.WiiUProController:
				backward = WiiUProBackward();
				break;
				
			case InputController.WiiClassicController:
				backward = WiiClassicBackward();
				break;
			}
		}
		else
		{
			backward = WiiUGamePadBackward();
			if (!backward)
			{
				backward = WiiRemoteBackward();
				if (!backward)
				{
					backward = WiiUProBackward();
					if (!backward)
					{
						backward = WiiClassicBackward();
					}
				}
			}
		}
		
		return backward;
	}

	/// <summary>
	/// Calls exactly the same per-device backward helpers as ThrottleBackward, so the two actions
	/// report identical values on every device.
	/// </summary>
	public bool HandBrake()
	{
		bool backward = false;
		
		if (inputType != InputController.Undefined)
		{
			CheckController();
			
			switch (inputType)
			{
			case InputController.WiiUGamePad:
				backward = WiiUGamePadBackward();
				break;
				
			case InputController.WiiRemote:
				backward = WiiRemoteBackward();
				break;
				
			case InputController.WiiUProController:
				backward = WiiUProBackward();
				break;
				
			case InputController.WiiClassicController:
				backward = WiiClassicBackward();
				break;
			}
		}
		else
		{
			backward = WiiUGamePadBackward();
			if (!backward)
			{
				backward = WiiRemoteBackward();
				if (!backward)
				{
					backward = WiiUProBackward();
					if (!backward)
					{
						backward = WiiClassicBackward();
					}
				}
			}
		}
		
		return backward;
	}
	
	/// <summary>
	/// Held query that accepts either of two buttons: A or Y on GamePad, Pro and Classic, and B on
	/// the Wii Remote. A is also Confirm, so one press of A can satisfy both.
	/// </summary>
	public bool Nitrous()
	{
		bool turbo = false;
		
		if (inputType != InputController.Undefined)
		{
			CheckController();
			
			switch (inputType)
			{
			case InputController.WiiUGamePad:
				turbo = WiiUGamePadTurbo();
				break;
				
			case InputController.WiiRemote:
				turbo = WiiRemoteTurbo();
				break;
				
			case InputController.WiiUProController:
				turbo = WiiUProTurbo();
				break;
				
			case InputController.WiiClassicController:
				turbo = WiiClassicTurbo();
				break;
			}
		}
		else
		{
			turbo = WiiUGamePadTurbo();
			if (!turbo)
			{
				turbo = WiiRemoteTurbo();
				if (!turbo)
				{
					turbo = WiiUProTurbo();
					if (!turbo)
					{
						turbo = WiiClassicTurbo();
					}
				}
			}
		}
		
		return turbo;
	}
	
	/// <summary>
	/// Passes direction 0 to each GearChange helper; every value other than 1 means up. This is a
	/// new-press query: X or L on GamePad, Pro and Classic, and Right on the Wii Remote, the same
	/// button WiiRemoteUp reads as held.
	/// </summary>
	public bool GearUp()
	{
		bool ok = false;
		
		if (inputType != InputController.Undefined)
		{
			CheckController();
			
			switch (inputType)
			{
			case InputController.WiiUGamePad:
				ok = WiiUGamePadGearChange(0);
				break;
				
			case InputController.WiiRemote:
				ok = WiiRemoteGearChange(0);
				break;
				
			case InputController.WiiUProController:
				ok = WiiUProGearChange(0);
				break;
				
			case InputController.WiiClassicController:
				ok = WiiClassicGearChange(0);
				break;
			}
		}
		else
		{
			ok = WiiUGamePadGearChange(0);
			if (!ok)
			{
				ok = WiiRemoteGearChange(0);
				if (!ok)
				{
					ok = WiiUProGearChange(0);
					if (!ok)
					{
						ok = WiiClassicGearChange(0);
					}
				}
			}
		}
		
		return ok;
	}
	
	/// <summary>
	/// Passes direction 1, which means down: a new press of B or R on GamePad, Pro and Classic, and
	/// Left on the Wii Remote. B is also Cancel, and Left is the button WiiRemoteDown reads as
	/// held.
	/// </summary>
	public bool GearDown()
	{
		bool ok = false;
		
		if (inputType != InputController.Undefined)
		{
			CheckController();
			
			switch (inputType)
			{
			case InputController.WiiUGamePad:
				ok = WiiUGamePadGearChange(1);
				break;
				
			case InputController.WiiRemote:
				ok = WiiRemoteGearChange(1);
				break;
				
			case InputController.WiiUProController:
				ok = WiiUProGearChange(1);
				break;
				
			case InputController.WiiClassicController:
				ok = WiiClassicGearChange(1);
				break;
			}
		}
		else
		{
			ok = WiiUGamePadGearChange(1);
			if (!ok)
			{
				ok = WiiRemoteGearChange(1);
				if (!ok)
				{
					ok = WiiUProGearChange(1);
					if (!ok)
					{
						ok = WiiClassicGearChange(1);
					}
				}
			}
		}
		
		return ok;
	}

	/// <summary>
	/// New press of Plus on every family. The case order differs from the other methods, but the
	/// fallback chain still tries Pro before Classic.
	/// </summary>
	public bool Start()
	{
		bool buttonTriggered = false;

		if (inputType != InputController.Undefined)
		{
			CheckController();

			switch (inputType)
			{
			case InputController.WiiUGamePad:
				buttonTriggered = WiiUGamePadStart();
				break;

			case InputController.WiiRemote:
				buttonTriggered = WiiRemoteStart();
				break;

			case InputController.WiiClassicController:
				buttonTriggered = WiiClassicStart();
				break;

			case InputController.WiiUProController:
				buttonTriggered = WiiUProStart();
				break;
			}
		}
		else
		{
			buttonTriggered = WiiUGamePadStart();
			if(!buttonTriggered)
			{
				buttonTriggered = WiiRemoteStart();
				if(!buttonTriggered)
				{
					buttonTriggered = WiiUProStart();
					if(!buttonTriggered)
					{
						buttonTriggered = WiiClassicStart();
					}
				}
			}
		}

		return buttonTriggered;
	}

	/// <summary>
	/// New press of X on GamePad and Classic, Y on Pro and A on the Wii Remote. On the GamePad, X
	/// is also read by GearUp.
	/// </summary>
	public bool Secondary()
	{
		bool buttonTriggered = false;
		
		if (inputType != InputController.Undefined)
		{
			CheckController();
			
			switch (inputType)
			{
			case InputController.WiiUGamePad:
				buttonTriggered = WiiUGamePadSecondary();
				break;
				
			case InputController.WiiRemote:
				buttonTriggered = WiiRemoteSecondary();
				break;
				
			case InputController.WiiClassicController:
				buttonTriggered = WiiClassicSecondary();
				break;
				
			case InputController.WiiUProController:
				buttonTriggered = WiiUProSecondary();
				break;
			}
		}
		else
		{
			buttonTriggered = WiiUGamePadSecondary();
			if(!buttonTriggered)
			{
				buttonTriggered = WiiRemoteSecondary();
				if(!buttonTriggered)
				{
					buttonTriggered = WiiUProSecondary();
					if(!buttonTriggered)
					{
						buttonTriggered = WiiClassicSecondary();
					}
				}
			}
		}
		
		return buttonTriggered;
	}

	/// <summary>
	/// New press of Minus on every family.
	/// </summary>
	public bool Select()
	{
		bool buttonTriggered = false;

		if (inputType != InputController.Undefined)
		{
			CheckController();

			switch (inputType)
			{
			case InputController.WiiUGamePad:
				buttonTriggered = WiiUGamePadSelect();
				break;

			case InputController.WiiRemote:
				buttonTriggered = WiiRemoteSelect();
				break;

			case InputController.WiiUProController:
				buttonTriggered = WiiUProSelect();
				break;

			case InputController.WiiClassicController:
				buttonTriggered = WiiClassicSelect();
				break;
			}
		}
		else
		{
			buttonTriggered = WiiUGamePadSelect();
			if(!buttonTriggered)
			{
				buttonTriggered = WiiRemoteSelect();
				if(!buttonTriggered)
				{
					buttonTriggered = WiiUProSelect();
					if(!buttonTriggered)
					{
						buttonTriggered = WiiClassicSelect();
					}
				}
			}
		}

		return buttonTriggered;
	}

	/// <summary>
	/// The GamePad responds to a new click of the right stick and the Pro Controller to the same
	/// click held. The Wii Remote responds to A held, and the Classic Controller to its right stick
	/// pushed left or down past the threshold.
	/// </summary>
	public bool Respawn()
	{
		bool respawn = false;

		if (inputType != InputController.Undefined)
		{
			CheckController();

			switch (inputType)
			{
			case InputController.WiiUGamePad:
				respawn = WiiUGamePadRespawn();
				break;

			case InputController.WiiRemote:
				respawn = WiiRemoteRespawn();
				break;

			case InputController.WiiUProController:
				respawn = WiiUProRespawn();
				break;

			case InputController.WiiClassicController:
				respawn = WiiClassicRespawn();
				break;
			}
		}
		else
		{
			respawn = WiiUGamePadRespawn();
			if(!respawn)
			{
				respawn = WiiRemoteRespawn();
				if(!respawn)
				{
					respawn = WiiUProRespawn();
					if(!respawn)
					{
						respawn = WiiClassicRespawn();
					}
				}
			}
		}

		return respawn;
	}
	
	/// <summary>
	/// Vibrates the bound device, or in Undefined mode whichever family answered a query last.
	/// There is no Classic Controller case, so a Classic player gets no rumble.
	/// </summary>
	public void Rumble()
	{
		InputController input = (inputType != InputController.Undefined ? inputType : lastUsed);
		
		switch (input)
		{
		case InputController.WiiUGamePad:
			WiiUGamePadRumble();
			break;
			
		case InputController.WiiRemote:
			WiiRemoteRumble();
			break;
			
		case InputController.WiiUProController:
			WiiUProRumble();
			break;
		}
	}

	/// <summary>
	/// Same family choice and same rumble calls as the parameterless overload.
	/// </summary>
	public void Rumble(float intensity)
	{
		InputController input = (inputType != InputController.Undefined ? inputType : lastUsed);
		
		switch (input)
		{
		case InputController.WiiUGamePad:
			WiiUGamePadRumble();
			break;
			
		case InputController.WiiRemote:
			WiiRemoteRumble();
			break;
			
		case InputController.WiiUProController:
			WiiUProRumble();
			break;
		}
	}

	public bool CameraButton()
	{
		return false;
	}
	
	public float GetXboxForwardIntensity()
	{
		return 0;
	}

	public float GetXboxBackwardIntensity()
	{
		return 0;
	}

	#region UNIVERSAL_COMMANDS

	/// <summary>
	/// Held check on the GamePad that first requires gamePadErr to be none, so a GamePad reporting
	/// an error reads as nothing pressed. A hit records the GamePad in lastUsed, even in assigned
	/// mode.
	/// </summary>
	bool GamepadGetButton (GamePadButton b)
	{
		GamePadState state = GamePad.access.state;
		if (state.gamePadErr == GamePadError.GAMEPAD_ERR_NONE)
		{
			if (state.IsPressed (b))
			{
				lastUsed = InputController.WiiUGamePad;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same as GamepadGetButton but uses IsTriggered, so it reports the press itself rather than
	/// the held state.
	/// </summary>
	bool GamepadGetButtonDown (GamePadButton b)
	{
		GamePadState state = GamePad.access.state;
		if (state.gamePadErr == GamePadError.GAMEPAD_ERR_NONE)
		{
			if (state.IsTriggered (b))
			{
				lastUsed = InputController.WiiUGamePad;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// True if any listed button is held. It checks in argument order and returns on the first hit;
	/// an empty list yields false.
	/// </summary>
	bool GamepadGetButtons( params GamePadButton[] buttons )
	{
		GamePadState state = GamePad.access.state;

		if (state.gamePadErr == GamePadError.GAMEPAD_ERR_NONE)
		{
			for(int i = 0; i < buttons.Length; i++)
			{
				if (state.IsPressed (buttons[i]))
				{
					lastUsed = InputController.WiiUGamePad;
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Any-of check like GamepadGetButtons, but with IsTriggered on each button.
	/// </summary>
	bool GamepadGetButtonsDown( params GamePadButton[] buttons )
	{
		GamePadState state = GamePad.access.state;
		
		if (state.gamePadErr == GamePadError.GAMEPAD_ERR_NONE)
		{
			for(int i = 0; i < buttons.Length; i++)
			{
				if (state.IsTriggered (buttons[i]))
				{
					lastUsed = InputController.WiiUGamePad;
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Unlike the button helpers, the stick-or-D-pad checks read the GamePad state without testing
	/// gamePadErr first. They do still record the GamePad in lastUsed on a hit.
	/// </summary>
	bool WiiUGamePadLeft()
	{
		GamePadState state = GamePad.access.state;
		if (state.lStick.x < -axisSensivity || state.IsPressed(GamePadButton.GAMEPAD_BUTTON_LEFT))
		{
			lastUsed = InputController.WiiUGamePad;
			return true;
		}
		
		return false;
	}
	
	bool WiiUGamePadRight()
	{
		GamePadState state = GamePad.access.state;
		
		if (state.lStick.x > axisSensivity || state.IsPressed(GamePadButton.GAMEPAD_BUTTON_RIGHT))
		{
			lastUsed = InputController.WiiUGamePad;
			return true;
		}
		
		return false;
	}
	
	bool WiiUGamePadUp()
	{
		GamePadState state = GamePad.access.state;
		
		if (state.lStick.y > axisSensivity || state.IsPressed(GamePadButton.GAMEPAD_BUTTON_UP))
		{
			lastUsed = InputController.WiiUGamePad;
			return true;
		}
		
		return false;
	}
	
	bool WiiUGamePadDown()
	{
		GamePad g = GamePad.access;
		GamePadState state = g.state;
		
		if (state.lStick.y < -axisSensivity || state.IsPressed(GamePadButton.GAMEPAD_BUTTON_DOWN))
		{
			lastUsed = InputController.WiiUGamePad;
			return true;
		}
		
		return false;
	}

	bool WiiUGamePadFordward()
	{
		return GamepadGetButton( GamePadButton.GAMEPAD_BUTTON_ZR );
	}
	
	bool WiiUGamePadBackward()
	{
		return GamepadGetButton( GamePadButton.GAMEPAD_BUTTON_ZL );
	}
	
	bool WiiUGamePadStart()
	{
		return GamepadGetButtonDown( GamePadButton.GAMEPAD_BUTTON_PLUS );
	}

	bool WiiUGamePadSelect()
	{
		return GamepadGetButtonDown( GamePadButton.GAMEPAD_BUTTON_MINUS );
	}

	/// <summary>
	/// Builds a 15-byte pattern with every byte set to 225 and passes it to ControlMotor with
	/// length 15. The remote and Pro rumble helpers build the same pattern.
	/// </summary>
	void WiiUGamePadRumble()
	{
		GamePad g = GamePad.access;
		
		byte[] pattern = new byte[15];
		
		for(int i = 0; i < 15; i++)
		{
			pattern[i] = 225;
		}
		
		g.ControlMotor(pattern, 15);
	}
	
	bool WiiUGamePadConfirm()
	{
		return GamepadGetButtonDown( GamePadButton.GAMEPAD_BUTTON_A );
	}

	bool WiiUGamePadCancel()
	{
		return GamepadGetButtonDown( GamePadButton.GAMEPAD_BUTTON_B );
	}

	/// <summary>
	/// dir 1 means down (B or R); any other value means up (X or L). Both are new presses. B
	/// doubles as Cancel and X as Secondary on this pad, so a screen polling both sees one press
	/// twice.
	/// </summary>
	bool WiiUGamePadGearChange(int dir)
	{
		if (dir == 1) //Baja
		{
			return GamepadGetButtonsDown( GamePadButton.GAMEPAD_BUTTON_B, GamePadButton.GAMEPAD_BUTTON_R );
		}
		else //Sube
		{
			return GamepadGetButtonsDown( GamePadButton.GAMEPAD_BUTTON_X, GamePadButton.GAMEPAD_BUTTON_L );
		}
	}

	bool WiiUGamePadTurbo()
	{
		return GamepadGetButtons( GamePadButton.GAMEPAD_BUTTON_A, GamePadButton.GAMEPAD_BUTTON_Y );
	}

	bool WiiUGamePadRespawn()
	{
		return GamepadGetButtonDown( GamePadButton.GAMEPAD_BUTTON_STICK_R );
	}

	bool WiiUGamePadSecondary()
	{
		return GamepadGetButtonDown( GamePadButton.GAMEPAD_BUTTON_X );
	}

	#endregion

	#region WII_COMMANDS
	
	/// <summary>
	/// Assigned mode reads only channel playerNumber - 2 and does not update lastUsed or
	/// lastUsedChanel. Undefined mode scans channels 0 to 3 in order and records the first channel
	/// that has no error and whose button is held. For example, if channels 1 and 3 both hold the
	/// button, channel 1 is recorded.
	/// </summary>
	bool WiiRemoteGetButton (RemoteButton b)
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState state = Remote.Access(playerNumber - 2).state;
			if (state.err == RemoteError.kRemoteErrorNone &&
			    state.IsPressed (b)) {
				return true;
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				RemoteState state = Remote.Access(c).state;
				
				if (state.err == RemoteError.kRemoteErrorNone &&
				    state.IsPressed (b)) {
					lastUsed = InputController.WiiRemote;
					lastUsedChanel = c;
					return true;
				}
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Same channel logic as WiiRemoteGetButton, using IsTriggered so only a new press counts.
	/// </summary>
	bool WiiRemoteGetButtonDown (RemoteButton b)
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState state = Remote.Access(playerNumber - 2).state;
			
			if (state.err == RemoteError.kRemoteErrorNone &&
			    state.IsTriggered (b)) {
				return true;
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				RemoteState state = Remote.Access(c).state;
				
				if (state.err == RemoteError.kRemoteErrorNone &&
				    state.IsTriggered (b)) {
					lastUsed = InputController.WiiRemote;
					lastUsedChanel = c;
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The Wii Remote's D-pad is read rotated a quarter turn: Left reads Up, Right reads Down, Up
	/// reads Right and Down reads Left. Any change here must stay consistent with
	/// WiiRemoteGearChange, which reuses Right and Left.
	/// </summary>
	bool WiiRemoteLeft()
	{
		return WiiRemoteGetButton( RemoteButton.kRemoteButtonUp );
	}
	
	bool WiiRemoteRight()
	{
		return WiiRemoteGetButton( RemoteButton.kRemoteButtonDown );
	}
	
	bool WiiRemoteUp()
	{
		return WiiRemoteGetButton( RemoteButton.kRemoteButtonRight );
	}
	
	bool WiiRemoteDown()
	{
		return WiiRemoteGetButton( RemoteButton.kRemoteButtonLeft );
	}

	/// <summary>
	/// Button 2 held. Confirm reads the same button as a new press.
	/// </summary>
	bool WiiRemoteFordward()
	{
		return WiiRemoteGetButton( RemoteButton.kRemoteButtonTwo );
	}
	
	bool WiiRemoteBackward()
	{
		return WiiRemoteGetButton( RemoteButton.kRemoteButtonOne );
	}
	
	bool WiiRemoteStart()
	{
		return WiiRemoteGetButtonDown( RemoteButton.kRemoteButtonPlus );
	}

	bool WiiRemoteSelect()
	{
		return WiiRemoteGetButtonDown( RemoteButton.kRemoteButtonMinus );
	}

	/// <summary>
	/// Targets the bound channel, or lastUsedChanel in Undefined mode. Unlike WiiUProRumble, it
	/// plays without checking the device class on that channel.
	/// </summary>
	void WiiRemoteRumble()
	{
		byte[] pattern = new byte[15];
		
		for(int i = 0; i < 15; i++)
		{
			pattern[i] = 225;
		}
		
		int channel = (inputType != InputController.Undefined ? playerNumber - 2 : lastUsedChanel);
		
		Remote.Access(channel).PlayRumblePattern(pattern, 15);
	}
	
	bool WiiRemoteConfirm()
	{
		return WiiRemoteGetButtonDown( RemoteButton.kRemoteButtonTwo );
	}
	
	bool WiiRemoteCancel()
	{
		return WiiRemoteGetButtonDown( RemoteButton.kRemoteButtonOne );
		
	}

	bool WiiRemoteTurbo()
	{
		return WiiRemoteGetButton( RemoteButton.kRemoteButtonB );
	}

	/// <summary>
	/// Respawn reads A as held while Secondary reads A as a new press. So after Secondary fires
	/// once, keeping A down keeps Respawn true every frame.
	/// </summary>
	bool WiiRemoteRespawn()
	{
		return WiiRemoteGetButton( RemoteButton.kRemoteButtonA );
	}

	bool WiiRemoteSecondary()
	{
		return WiiRemoteGetButtonDown( RemoteButton.kRemoteButtonA );
	}

	/// <summary>
	/// dir 1 reads Left, the button WiiRemoteDown polls as held, and any other value reads Right,
	/// the button WiiRemoteUp polls. Both are new presses.
	/// </summary>
	bool WiiRemoteGearChange(int dir)
	{
		if (dir == 1) //Baja
		{
			return WiiRemoteGetButtonDown( RemoteButton.kRemoteButtonLeft );
		}
		else //Sube
		{
			return WiiRemoteGetButtonDown( RemoteButton.kRemoteButtonRight );
		}
	}
	
	#endregion

	#region PRO_CONTROLLER_COMMANDS
	
	/// <summary>
	/// Pro helpers gate on devType being the Pro Controller rather than on err. Assigned mode
	/// returns the held state directly, returns false if the channel holds another device, and
	/// leaves lastUsed alone. Undefined mode scans channels 0 to 3, skips non-Pro devices and
	/// records the first hit.
	/// </summary>
	bool ProControllerGetButton (ProControllerButton b)
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevProController)
			{
				ProControllerState state = Remote.Access(playerNumber - 2).state.pro;
				
				return state.IsPressed (b);
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				RemoteState remoteState = Remote.Access(c).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevProController)
				{
					ProControllerState state = Remote.Access(c).state.pro;
					
					if (state.IsPressed (b))
					{
						lastUsed = InputController.WiiUProController;
						lastUsedChanel = c;
						return true;
					}
				}
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Same gating and scan as ProControllerGetButton, but only a new press counts.
	/// </summary>
	bool ProControllerGetButtonDown (ProControllerButton b)
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevProController)
			{
				ProControllerState state = Remote.Access(playerNumber - 2).state.pro;
				
				return state.IsTriggered (b);
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				RemoteState remoteState = Remote.Access(c).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevProController)
				{
					ProControllerState state = Remote.Access(c).state.pro;
					
					if (state.IsTriggered (b))
					{
						lastUsed = InputController.WiiUProController;
						lastUsedChanel = c;
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Any-of check over the listed buttons. Unlike the single-button helper, a hit sets lastUsed
	/// in assigned mode too, though lastUsedChanel changes only in the Undefined scan.
	/// </summary>
	bool ProControllerGetButtons( params ProControllerButton[] buttons )
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevProController)
			{
				ProControllerState state = Remote.Access(playerNumber - 2).state.pro;

				for (int i = 0; i < buttons.Length; i++)
				{
					if (state.IsPressed (buttons[i]))
					{
						lastUsed = InputController.WiiUProController;
						return true;
					}
				}
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				RemoteState remoteState = Remote.Access(c).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevProController)
				{
					ProControllerState state = Remote.Access(c).state.pro;
					for (int i = 0; i < buttons.Length; i++)
					{
						if (state.IsPressed (buttons[i]))
						{
							lastUsed = InputController.WiiUProController;
							lastUsedChanel = c;
							return true;
						}
					}
				}
				
			}
		}
		return false;
	}
	
	/// <summary>
	/// New-press version of ProControllerGetButtons, with the same lastUsed behaviour in both
	/// modes.
	/// </summary>
	bool ProControllerGetButtonsDown( params ProControllerButton[] buttons )
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevProController)
			{
				ProControllerState state = Remote.Access(playerNumber - 2).state.pro;

				for (int i = 0; i < buttons.Length; i++)
				{
					if (state.IsTriggered (buttons[i]))
					{
						lastUsed = InputController.WiiUProController;
						return true;
					}
				}
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				ProControllerState state = Remote.Access(c).state.pro;
				
				RemoteState remoteState = Remote.Access(c).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevProController)
				{
					for (int i = 0; i < buttons.Length; i++)
					{
						if (state.IsTriggered (buttons[i]))
						{
							lastUsed = InputController.WiiUProController;
							lastUsedChanel = c;
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Left stick x below -0.5 or D-pad left on a Pro Controller. Assigned mode returns false when
	/// the player's channel holds another device and does not update lastUsed. WiiUProRight,
	/// WiiUProUp and WiiUProDown follow the same shape with their own axis and sign.
	/// </summary>
	bool WiiUProLeft()
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevProController)
			{
				ProControllerState state = Remote.Access(playerNumber - 2).state.pro;
				
				if (state.leftStick.x < -axisSensivity || state.IsPressed(ProControllerButton.kProControllerButtonLeft)) {
					return true;
				}
			}
		}
		else
		{
			for(int i = 0; i < 4; i++)
			{
				RemoteState remoteState = Remote.Access(i).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevProController)
				{
					ProControllerState state = Remote.Access(i).state.pro;
					
					if (state.leftStick.x < -axisSensivity || state.IsPressed(ProControllerButton.kProControllerButtonLeft)) {
						lastUsed = InputController.WiiUProController;
						lastUsedChanel = i;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	bool WiiUProRight()
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevProController)
			{
				ProControllerState state = Remote.Access(playerNumber - 2).state.pro;
				
				if (state.leftStick.x > axisSensivity || state.IsPressed(ProControllerButton.kProControllerButtonRight)) {
					return true;
				}
			}
		}
		else
		{
			for(int i = 0; i < 4; i++)
			{
				RemoteState remoteState = Remote.Access(i).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevProController)
				{
					ProControllerState state = Remote.Access(i).state.pro;
					
					if (state.leftStick.x > axisSensivity || state.IsPressed(ProControllerButton.kProControllerButtonRight)) {
						lastUsed = InputController.WiiUProController;
						lastUsedChanel = i;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	bool WiiUProUp()
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevProController)
			{
				ProControllerState state = Remote.Access(playerNumber - 2).state.pro;
				
				if (state.leftStick.y > axisSensivity || state.IsPressed(ProControllerButton.kProControllerButtonUp)) {
					return true;
				}
			}
		}
		else
		{
			for(int i = 0; i < 4; i++)
			{
				RemoteState remoteState = Remote.Access(i).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevProController)
				{
					ProControllerState state = Remote.Access(i).state.pro;
					
					if (state.leftStick.y > axisSensivity || state.IsPressed(ProControllerButton.kProControllerButtonUp)) {
						lastUsed = InputController.WiiUProController;
						lastUsedChanel = i;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	bool WiiUProDown()
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevProController)
			{
				ProControllerState state = Remote.Access(playerNumber - 2).state.pro;
				
				if (state.leftStick.y < -axisSensivity || state.IsPressed(ProControllerButton.kProControllerButtonDown)) {
					return true;
				}
			}
		}
		else
		{
			for(int i = 0; i < 4; i++)
			{
				RemoteState remoteState = Remote.Access(i).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevProController)
				{
					ProControllerState state = Remote.Access(i).state.pro;
					
					if (state.leftStick.y < -axisSensivity || state.IsPressed(ProControllerButton.kProControllerButtonDown)) {
						lastUsed = InputController.WiiUProController;
						lastUsedChanel = i;
						return true;
					}
				}
			}
		}
		
		return false;
	}

	/// <summary>
	/// ZR held. Forward, Backward and Respawn are held checks; the menu actions below are new
	/// presses.
	/// </summary>
	bool WiiUProFordward()
	{
		return ProControllerGetButton( ProControllerButton.kProControllerButtonZR );
	}
	
	bool WiiUProBackward()
	{
		return ProControllerGetButton( ProControllerButton.kProControllerButtonZL );
	}
	
	bool WiiUProStart()
	{
		return ProControllerGetButtonDown( ProControllerButton.kProControllerButtonPlus );
	}
	
	bool WiiUProSelect()
	{
		return ProControllerGetButtonDown( ProControllerButton.kProControllerButtonMinus );
	}

	bool WiiUProConfirm()
	{
		return ProControllerGetButtonDown( ProControllerButton.kProControllerButtonA );
	}
	
	bool WiiUProCancel()
	{
		return ProControllerGetButtonDown( ProControllerButton.kProControllerButtonB );
	}

	bool WiiUProSecondary()
	{
		return ProControllerGetButtonDown( ProControllerButton.kProControllerButtonY );
	}

	/// <summary>
	/// dir 1 is a new press of B or R, and any other value a new press of X or L. B is also Cancel
	/// here.
	/// </summary>
	bool WiiUProGearChange(int dir)
	{
		if (dir == 1) //Baja
		{
			return ProControllerGetButtonsDown( ProControllerButton.kProControllerButtonB, ProControllerButton.kProControllerButtonR );
		}
		else //Sube
		{
			return ProControllerGetButtonsDown( ProControllerButton.kProControllerButtonX, ProControllerButton.kProControllerButtonL );
		}
	}

	/// <summary>
	/// A or Y held. A is also Confirm, so a confirming press starts nitrous too.
	/// </summary>
	bool WiiUProTurbo()
	{
		return ProControllerGetButtons( ProControllerButton.kProControllerButtonA, ProControllerButton.kProControllerButtonY );
	}

	/// <summary>
	/// Held check on the right stick click, while the GamePad counterpart uses a new press. On a
	/// Pro Controller, Respawn stays true as long as the stick is held down.
	/// </summary>
	bool WiiUProRespawn()
	{
		return ProControllerGetButton( ProControllerButton.kProControllerButtonStickR );
	}

	/// <summary>
	/// Plays only when the target channel currently reports a Pro Controller; any other device
	/// class there gets no rumble, and the call returns without signalling anything.
	/// </summary>
	void WiiUProRumble()
	{
		byte[] pattern = new byte[15];
		
		for(int i = 0; i < 15; i++)
		{
			pattern[i] = 225;
		}
		
		int channel = (inputType != InputController.Undefined ? playerNumber - 2 : lastUsedChanel);
		
		Remote remote = Remote.Access(channel);
		if(remote.state.devType == RemoteDevType.kRemoteDevProController)
		{
			remote.PlayRumblePattern(pattern, 15);
		}
	}
	
	#endregion

	#region Classic_COMMANDS
	
	/// <summary>
	/// Mirrors the Pro helpers but gates on the Classic device class and reads state.classic.
	/// Assigned mode returns false for a channel holding anything else.
	/// </summary>
	bool ClassicControllerGetButton (ClassicButton b)
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
			{
				ClassicState state = Remote.Access(playerNumber - 2).state.classic;

				return state.IsPressed (b);
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				RemoteState remoteState = Remote.Access(c).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
				{
					ClassicState state = Remote.Access(c).state.classic;
					
					if (state.IsPressed (b))
					{
						lastUsed = InputController.WiiClassicController;
						lastUsedChanel = c;
						return true;
					}
				}
			}
		}
		return false;
	}
	
	
	bool ClassicControllerGetButtonDown (ClassicButton b)
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
			{
				ClassicState state = Remote.Access(playerNumber - 2).state.classic;
				
				return state.IsTriggered (b);
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				RemoteState remoteState = Remote.Access(c).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
				{
					ClassicState state = Remote.Access(c).state.classic;
					
					if (state.IsTriggered (b))
					{
						lastUsed = InputController.WiiClassicController;
						lastUsedChanel = c;
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Any-of held check; like the Pro version, a hit sets lastUsed in both modes but
	/// lastUsedChanel only in the Undefined scan.
	/// </summary>
	bool ClassicControllerGetButtons( params ClassicButton[] buttons )
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
			{
				ClassicState state = Remote.Access(playerNumber - 2).state.classic;

				for (int i = 0; i < buttons.Length; i++)
				{
					if (state.IsPressed (buttons[i]))
					{
						lastUsed = InputController.WiiClassicController;
						return true;
					}
				}
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				RemoteState remoteState = Remote.Access(c).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
				{
					ClassicState state = Remote.Access(c).state.classic;
					
					for (int i = 0; i < buttons.Length; i++)
					{
						if (state.IsPressed (buttons[i]))
						{
							lastUsed = InputController.WiiClassicController;
							lastUsedChanel = c;
							return true;
						}
					}
				}
				
			}
		}
		return false;
	}
	
	/// <summary>
	/// New-press any-of check with the same lastUsed behaviour as ClassicControllerGetButtons.
	/// </summary>
	bool ClassicControllerGetButtonsDown( params ClassicButton[] buttons )
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
			{
				ClassicState state = Remote.Access(playerNumber - 2).state.classic;

				for (int i = 0; i < buttons.Length; i++)
				{
					if (state.IsTriggered (buttons[i]))
					{
						lastUsed = InputController.WiiClassicController;
						return true;
					}
				}
			}
		}
		else
		{
			for (int c = 0; c < 4; c++)
			{
				RemoteState remoteState = Remote.Access(c).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
				{
					ClassicState state = Remote.Access(c).state.classic;
					
					for (int i = 0; i < buttons.Length; i++)
					{
						if (state.IsTriggered (buttons[i]))
						{
							lastUsed = InputController.WiiClassicController;
							lastUsedChanel = c;
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Left stick x below -0.5 or D-pad left on a Classic Controller. WiiClassicRight, WiiClassicUp
	/// and WiiClassicDown follow the same pattern, and lastUsed changes only in the Undefined scan.
	/// </summary>
	bool WiiClassicLeft()
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
			{
				ClassicState state = Remote.Access(playerNumber - 2).state.classic;
				
				if (state.leftStick.x < -axisSensivity || state.IsPressed(ClassicButton.kClassicButtonLeft)) {
					return true;
				}
			}
		}
		else
		{
			for(int i = 0; i < 4; i++)
			{
				RemoteState remoteState = Remote.Access(i).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
				{
					ClassicState state = Remote.Access(i).state.classic;
					
					if (state.leftStick.x < -axisSensivity || state.IsPressed(ClassicButton.kClassicButtonLeft)) {
						lastUsed = InputController.WiiClassicController;
						lastUsedChanel = i;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	bool WiiClassicRight()
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
			{
				ClassicState state = Remote.Access(playerNumber - 2).state.classic;
				
				if (state.leftStick.x > axisSensivity || state.IsPressed(ClassicButton.kClassicButtonRight)) {
					return true;
				}
			}
		}
		else
		{
			for(int i = 0; i < 4; i++)
			{
				RemoteState remoteState = Remote.Access(i).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
				{
					ClassicState state = Remote.Access(i).state.classic;
					
					if (state.leftStick.x > axisSensivity || state.IsPressed(ClassicButton.kClassicButtonRight)) {
						lastUsed = InputController.WiiClassicController;
						lastUsedChanel = i;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	bool WiiClassicUp()
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
			{
				ClassicState state = Remote.Access(playerNumber - 2).state.classic;
				
				if (state.leftStick.y > axisSensivity || state.IsPressed(ClassicButton.kClassicButtonUp)) {
					return true;
				}
			}
		}
		else
		{
			for(int i = 0; i < 4; i++)
			{
				RemoteState remoteState = Remote.Access(i).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
				{
					ClassicState state = Remote.Access(i).state.classic;
					
					if (state.leftStick.y > axisSensivity || state.IsPressed(ClassicButton.kClassicButtonUp)) {
						lastUsed = InputController.WiiClassicController;
						lastUsedChanel = i;
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	bool WiiClassicDown()
	{
		if (inputType != InputController.Undefined)
		{
			RemoteState remoteState = Remote.Access(playerNumber - 2).state;
			
			if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
			{
				ClassicState state = Remote.Access(playerNumber - 2).state.classic;
				
				if (state.leftStick.y < -axisSensivity || state.IsPressed(ClassicButton.kClassicButtonDown)) {
					return true;
				}
			}
		}
		else
		{
			for(int i = 0; i < 4; i++)
			{
				RemoteState remoteState = Remote.Access(i).state;
				
				if(remoteState.devType == RemoteDevType.kRemoteDevClassic)
				{
					ClassicState state = Remote.Access(i).state.classic;
					
					if (state.leftStick.y < -axisSensivity || state.IsPressed(ClassicButton.kClassicButtonDown)) {
						lastUsed = InputController.WiiClassicController;
						lastUsedChanel = i;
						return true;
					}
				}
			}
		}
		
		return false;
	}

	bool WiiClassicFordward()
	{
		return ClassicControllerGetButton( ClassicButton.kClassicButtonZR );
	}
	
	bool WiiClassicBackward()
	{
		return ClassicControllerGetButton( ClassicButton.kClassicButtonZL );
	}
	
	bool WiiClassicStart()
	{
		return ClassicControllerGetButtonDown( ClassicButton.kClassicButtonPlus );
	}
	
	bool WiiClassicSelect()
	{
		return ClassicControllerGetButtonDown( ClassicButton.kClassicButtonMinus );
	}
	
	bool WiiClassicConfirm()
	{
		return ClassicControllerGetButtonDown( ClassicButton.kClassicButtonA );
	}
	
	bool WiiClassicCancel()
	{
		return ClassicControllerGetButtonDown( ClassicButton.kClassicButtonB );
	}

	bool WiiClassicSecondary()
	{
		return ClassicControllerGetButtonDown( ClassicButton.kClassicButtonX );
	}

	/// <summary>
	/// dir 1 is a new press of B or R, and anything else a new press of X or L. X is also Secondary
	/// on this controller.
	/// </summary>
	bool WiiClassicGearChange(int dir)
	{
		if (dir == 1) //Baja
		{
			return ClassicControllerGetButtonsDown( ClassicButton.kClassicButtonB, ClassicButton.kClassicButtonR );
		}
		else //Sube
		{
			return ClassicControllerGetButtonsDown( ClassicButton.kClassicButtonX, ClassicButton.kClassicButtonL );
		}
	}

	bool WiiClassicTurbo()
	{
		return ClassicControllerGetButtons( ClassicButton.kClassicButtonA, ClassicButton.kClassicButtonY );
	}

	/// <summary>
	/// True while the right stick is past -0.5 on either axis, that is, pushed left or down. For
	/// example, (-0.2, -0.7) counts and (0.9, 0) does not. Unlike the other Classic helpers, it
	/// reads state.classic without checking devType, and it is a held check rather than a new
	/// press.
	/// </summary>
	bool WiiClassicRespawn()
	{
		if (inputType != InputController.Undefined)
		{
			ClassicState state = Remote.Access(playerNumber - 2).state.classic;
			
			if (state.rightStick.x < -axisSensivity || state.rightStick.y < -axisSensivity)
			{
				return true;
			}
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				ClassicState state = Remote.Access(i).state.classic;
				
				if (state.rightStick.x < -axisSensivity || state.rightStick.y < -axisSensivity)
				{
					lastUsed = InputController.WiiClassicController;
					lastUsedChanel = i;
					return true;
				}
			}
		}
		return false;
	}
	
	#endregion

	public int JoyNum
	{
		get { return joystickNumber; }
		set { joystickNumber = value; }
	}
	
	/// <summary>
	/// Exposes the bound family. After the player constructor it never reads Undefined, but it can
	/// change between calls because the actions re-run CheckController.
	/// </summary>
	public InputController InputType
	{
		get { return inputType; }
	}
	
	public int PlayerNumber
	{
		get { return playerNumber; }
	}
}
