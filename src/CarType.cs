/// <summary>
/// The car a player drives; the number indexes the time-trial preview's car list.
/// </summary>
public enum CarType { Buggy, Jeep, MonsterTruck, Land, Speedy, F1 }
