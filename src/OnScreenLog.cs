using UnityEngine;

/// <summary>
/// The on-screen debug log. Each line goes to the engine's log.
/// </summary>
public static class OnScreenLog
{
	public static void Add(string text)
	{
		Debug.Log(text);
	}
}
