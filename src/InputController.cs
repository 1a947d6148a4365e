/// <summary>
/// The controller a PlayerInput reads. Undefined, the default, polls every device.
/// </summary>
public enum InputController { Undefined, WiiUGamePad, WiiRemote, WiiUProController, WiiClassicController }
