/// <summary>
/// The game variant: F1 or off-road. GameMaster's Awake fixes it to F1.
/// </summary>
public enum GameType { F1, OR }
