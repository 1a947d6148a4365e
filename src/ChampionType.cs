global using CupType = ChampionType;

/// <summary>
/// How a championship orders its grid, as GameManager.cType holds it (GameMaster's nested
/// ChampionType names the same modes; LastRaceI is its LastRaceInverted). Cup is the cup mode that
/// ChampionshipLeaderBoard compares with.
/// </summary>
public enum ChampionType { Traditional, LastRace, LastRaceI, AlwaysLast, Cup }
