// Stand-in for the console's engine API (UnityEngine.WiiU): the GamePad and the remotes (Pro and
// Classic controllers) with states the host feeds each frame, console storage, the error viewer
// (it prints its text), GamePad audio output and the account.
using System;
using System.Collections.Generic;

namespace UnityEngine.WiiU
{
	public static class Core
	{
		public static string accountName = Environment.GetEnvironmentVariable("WIIU_ACCOUNT_NAME") ?? "Player";
		public static bool homeMenuEnabled = true;
	}

	public enum AudioOutput { GamePad, DRCAll = GamePad }

	public static class AudioSourceOutput
	{
		public static void Assign(AudioSource source, AudioOutput output) { }
		public static void Unassign(AudioSource source, AudioOutput output) { }
	}

	public class SaveCommand
	{
		/// <summary>
		/// Free space is a fixed 64 MiB and the result is 0 for any account here, not a reading of
		/// the console's storage.
		/// </summary>
		public int GetFreeSpaceSize(ref long freeSpace) { freeSpace = 64L * 1024 * 1024; return 0; }
		public int FlushQuota() { return 0; }
	}

	public static class Save
	{
		public static int accountNo = 1;
		public static SaveCommand SaveCommand(int account) { return new SaveCommand(); }
	}

	public class ErrorViewerArg
	{
		public enum ScreenType { MII }
		public enum ErrorType { TYPE_A, TYPE_C }
		public ScreenType screenType;
		public ErrorType errorType;
		public int errorCode;
		public string mainText;
	}

	public static class ErrorViewer
	{
		public enum InvokeResult { NONE, Button, LeftButton, RightButton }
		/// <summary>
		/// Returns Button at once in this stub, as if the player had closed the dialog, while the
		/// console shows its error viewer and waits for the player.
		/// </summary>
		public static InvokeResult Invoke(ErrorViewerArg arg)
		{
			string text = arg.errorType == ErrorViewerArg.ErrorType.TYPE_A ? "Error Code: " + arg.errorCode : arg.mainText;
			Console.WriteLine("[ErrorViewer] " + text);
			return InvokeResult.Button;
		}
	}

	public enum GamePadButton
	{
		GAMEPAD_BUTTON_A, GAMEPAD_BUTTON_B, GAMEPAD_BUTTON_X, GAMEPAD_BUTTON_Y, GAMEPAD_BUTTON_L, GAMEPAD_BUTTON_R,
		GAMEPAD_BUTTON_ZL, GAMEPAD_BUTTON_ZR, GAMEPAD_BUTTON_PLUS, GAMEPAD_BUTTON_MINUS, GAMEPAD_BUTTON_UP,
		GAMEPAD_BUTTON_DOWN, GAMEPAD_BUTTON_LEFT, GAMEPAD_BUTTON_RIGHT, GAMEPAD_BUTTON_STICK_R
	}
	public enum GamePadError { GAMEPAD_ERR_NONE }

	public enum ProControllerButton
	{
		kProControllerButtonA, kProControllerButtonB, kProControllerButtonX, kProControllerButtonY, kProControllerButtonL,
		kProControllerButtonR, kProControllerButtonZL, kProControllerButtonZR, kProControllerButtonPlus, kProControllerButtonMinus,
		kProControllerButtonUp, kProControllerButtonDown, kProControllerButtonLeft, kProControllerButtonRight, kProControllerButtonStickR
	}
	public enum ClassicButton
	{
		kClassicButtonA, kClassicButtonB, kClassicButtonX, kClassicButtonY, kClassicButtonL, kClassicButtonR, kClassicButtonZL,
		kClassicButtonZR, kClassicButtonPlus, kClassicButtonMinus, kClassicButtonUp, kClassicButtonDown, kClassicButtonLeft, kClassicButtonRight
	}
	public enum RemoteButton
	{
		kRemoteButtonUp, kRemoteButtonDown, kRemoteButtonLeft, kRemoteButtonRight, kRemoteButtonA, kRemoteButtonB,
		kRemoteButtonOne, kRemoteButtonTwo, kRemoteButtonPlus, kRemoteButtonMinus
	}
	public enum RemoteError { kRemoteErrorNone, kRemoteErrorNoController }
	public enum RemoteDevType { kRemoteDevUnknown, kRemoteDevClassic, kRemoteDevProController }

	/// <summary>Buttons held now and in the frame before: a press is triggered when it is held now and
	/// was not before, the same however often it is read in a frame.</summary>
	public class Buttons<T>
	{
		internal readonly HashSet<T> held = new HashSet<T>(), now = new HashSet<T>(), before = new HashSet<T>();
		internal void NextFrame() { before.Clear(); before.UnionWith(now); now.Clear(); now.UnionWith(held); }
		public bool IsPressed(T b) { return now.Contains(b); }
		public bool IsTriggered(T b) { return now.Contains(b) && !before.Contains(b); }
	}

	public class GamePadState
	{
		internal readonly Buttons<GamePadButton> buttons = new Buttons<GamePadButton>();
		public GamePadError gamePadErr;
		public Vector2 lStick;
		public bool IsPressed(GamePadButton b) { return buttons.IsPressed(b); }
		public bool IsTriggered(GamePadButton b) { return buttons.IsTriggered(b); }
	}

	public class ProControllerState
	{
		internal readonly Buttons<ProControllerButton> buttons = new Buttons<ProControllerButton>();
		public Vector2 leftStick, rightStick;
		public bool IsPressed(ProControllerButton b) { return buttons.IsPressed(b); }
		public bool IsTriggered(ProControllerButton b) { return buttons.IsTriggered(b); }
	}

	public class ClassicState
	{
		internal readonly Buttons<ClassicButton> buttons = new Buttons<ClassicButton>();
		public Vector2 leftStick, rightStick;
		public bool IsPressed(ClassicButton b) { return buttons.IsPressed(b); }
		public bool IsTriggered(ClassicButton b) { return buttons.IsTriggered(b); }
	}

	public class RemoteState
	{
		internal readonly Buttons<RemoteButton> buttons = new Buttons<RemoteButton>();
		public RemoteError err = RemoteError.kRemoteErrorNoController;
		public RemoteDevType devType;
		public ProControllerState pro = new ProControllerState();
		public ClassicState classic = new ClassicState();
		public bool IsPressed(RemoteButton b) { return buttons.IsPressed(b); }
		public bool IsTriggered(RemoteButton b) { return buttons.IsTriggered(b); }
	}

	public class GamePad
	{
		public static GamePad access { get; } = new GamePad();
		public GamePadState state { get; } = new GamePadState();
		/// <summary>
		/// Does nothing in this stub, and neither do the remotes' DisableDPD and PlayRumblePattern
		/// or the AudioSourceOutput calls, so no rumble or GamePad audio routing happens.
		/// </summary>
		public void ControlMotor(byte[] pattern, int length) { }

		/// <summary>Holds or releases a GamePad button from the next frame on (the host's input).</summary>
		public static void Hold(GamePadButton b, bool on) { if (on) access.state.buttons.held.Add(b); else access.state.buttons.held.Remove(b); }

		internal static void NextFrame()
		{
			access.state.buttons.NextFrame();
			foreach (Remote r in Remote.channels) r.state.pro.buttons.NextFrame();
		}

		internal static void Release()
		{
			access.state.buttons.held.Clear();
			foreach (Remote r in Remote.channels) { r.state.pro.buttons.held.Clear(); r.state.err = RemoteError.kRemoteErrorNoController; r.state.devType = RemoteDevType.kRemoteDevUnknown; }
		}
	}

	public class Remote
	{
		internal static readonly Remote[] channels = { new Remote(), new Remote(), new Remote(), new Remote() };
		public static Remote Access(int channel) { return channels[channel]; }
		public RemoteState state { get; } = new RemoteState();
		public void DisableDPD() { }
		public void PlayRumblePattern(byte[] pattern, int length) { }

		/// <summary>Holds or releases a button of a Pro Controller on a channel (the host's input); the
		/// channel then holds a connected Pro Controller.</summary>
		public static void Hold(int channel, ProControllerButton b, bool on)
		{
			RemoteState s = channels[channel].state;
			s.err = RemoteError.kRemoteErrorNone;
			s.devType = RemoteDevType.kRemoteDevProController;
			if (on) s.pro.buttons.held.Add(b); else s.pro.buttons.held.Remove(b);
		}
	}
}
