// Stand-in for the engine's immediate-mode GUI: nothing is drawn; the text that OnGUI labels, boxes
// and windows show in the last frame is kept in GUI.Lines for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { Repaint }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public static Event current { get; } = new Event();
	}

	public class GUIStyle
	{
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
	}

	public class GUISkin : ScriptableObject { }

	public class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		/// <summary>The text shown by OnGUI in the last frame.</summary>
		public static readonly List<string> Lines = new List<string>();
		public static GUISkin skin;

		internal static void Begin() { Lines.Clear(); }

		public static void Label(Rect position, string text, GUIStyle style = null) { if (!string.IsNullOrEmpty(text)) Lines.Add(text); }
		public static void DrawTexture(Rect position, Texture image) { }
		public static Rect Window(int id, Rect position, WindowFunction func, string title, GUIStyle style = null)
		{
			if (!string.IsNullOrEmpty(title)) Lines.Add(title);
			func(id);
			return position;
		}
	}

	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
		public static void BeginArea(Rect area) { }
		public static void EndArea() { }
		public static void Box(string text, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }
		public static Vector2 BeginScrollView(Vector2 position, params GUILayoutOption[] options) { return position; }
		public static void EndScrollView() { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
	}
}
