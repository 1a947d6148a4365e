// Stand-in for the NGUI kit's helpers (NGUITools.PlaySound and soundVolume, NGUIText.ParseSymbol,
// RealTime): sounds go to an AudioSource on one "NGUITools Sound" object; nothing is heard.
using System;
using System.Linq;
using UnityEngine;

public static class NGUITools
{
	public static float soundVolume = 1;

	/// <summary>Plays a clip at volume × soundVolume; a looping clip gets its own AudioSource.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume = 1, float pitch = 1, bool loop = false)
	{
		volume *= soundVolume;
		if (clip == null || volume <= 0.01f) return null;
		GameObject go = GameObject.Find("NGUITools Sound") ?? new GameObject("NGUITools Sound");
		AudioSource source = null;
		if (!loop) foreach (AudioSource s in go.GetComponents<AudioSource>()) if (!s.loop) source = s;
		if (source == null) source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.loop = loop;
		source.Play();
		return source;
	}
}

public static class NGUIText
{
	/// <summary>When a colour ([rrggbb], [rrggbbaa]), [-] or a style tag ([b], [/b]...) starts at
	/// index, moves index to its closing bracket and returns true.</summary>
	public static bool ParseSymbol(string text, ref int index)
	{
		if (index >= text.Length || text[index] != '[') return false;
		int end = text.IndexOf(']', index);
		if (end < 0) return false;
		string symbol = text.Substring(index + 1, end - index - 1).TrimStart('/');
		bool hex = (symbol.Length == 6 || symbol.Length == 8) && symbol.All(Uri.IsHexDigit);
		if (!hex && symbol != "-" && symbol != "b" && symbol != "i" && symbol != "u" && symbol != "s" && symbol != "sub" && symbol != "sup") return false;
		index = end;
		return true;
	}
}

public static class RealTime
{
	/// <summary>Seconds since the start, not scaled by Time.timeScale.</summary>
	public static float time { get { return Time.realtimeSinceStartup; } }
}
