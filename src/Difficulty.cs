/// <summary>
/// A cup's difficulty. The names are PlayerPrefs keys and the numbers index the best-time arrays, so
/// the order stays as it is.
/// </summary>
public enum Difficulty { Easy, Normal, Hard, VeryHard, Speedy, Random, None, Other1, Other2, Other3 }
