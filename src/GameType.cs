/// <summary>
/// The game variant: F1 or off-road. GameMaster's constructor fixes it to F1.
/// </summary>
public enum GameType { F1, OR }
