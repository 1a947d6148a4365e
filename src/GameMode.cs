/// <summary>
/// The kind of session being played. None is the default of a new session.
/// </summary>
public enum GameMode { None, Championship, Multiplayer, TimeTrial, Training }
