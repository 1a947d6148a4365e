// Stand-in for the engine's runtime services: Time (a fixed step of 1/30 s), Application, scene
// loading, Debug, Screen, Input, Resources, PlayerPrefs (in memory) and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public const float Step = 1f / 30;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			deltaTime = Step * timeScale;
			time += deltaTime;
			// realtimeSinceStartup grows by the fixed step each frame and ignores timeScale, so it
			// counts frames rather than wall-clock time as it does in Unity.
			realtimeSinceStartup += Step;
			frameCount++;
		}
		internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; realtimeSinceStartup = 0; frameCount = 0; }
	}

	public static class Application
	{
		public static int targetFrameRate = 30;
		public static string persistentDataPath = Path.GetFullPath("data");
		public static string loadedLevelName { get { return Engine.LoadedScene; } }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
	}

	public static class Debug
	{
		/// <summary>Where the engine's log goes; the host may point it at the console.</summary>
		public static TextWriter Out = TextWriter.Null;
		public static void Log(object message) { Out.WriteLine(message); }
		public static void LogWarning(object message) { Out.WriteLine("Warning: " + message); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Input
	{
		/// <summary>
		/// Keys and axes always read as up and 0 in this stub, while Unity reads the keyboard and
		/// the configured axes.
		/// </summary>
		public static bool GetKeyDown(string key) { return false; }
		public static float GetAxis(string axis) { return 0; }
	}

	public static class Resources
	{
		/// <summary>
		/// Does nothing and returns nothing here, while Unity starts an unload and returns an
		/// AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static int GetInt(string key, int otherwise = 0) { return store.TryGetValue(key, out object v) && v is int i ? i : otherwise; }
		public static float GetFloat(string key, float otherwise = 0) { return store.TryGetValue(key, out object v) && v is float f ? f : otherwise; }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void DeleteAll() { store.Clear(); }
		/// <summary>
		/// Save writes nothing in this stub, while Unity writes the preferences to disk.
		/// </summary>
		public static void Save() { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string name) { Engine.LoadScene(name); }
	}
}

namespace UnityEngine.Events
{
	public class UnityEvent { }
}

namespace Extensions
{
	using UnityEngine;

	/// <summary>The whole PlayerPrefs store as bytes, as the console saves it: a length, then each key
	/// with its type and value. Setting it replaces the store; bytes after the stored length are ignored.</summary>
	public static class PlayerPrefsHelper
	{
		public static byte[] rawData
		{
			get
			{
				var body = new MemoryStream();
				var w = new BinaryWriter(body);
				w.Write(PlayerPrefs.store.Count);
				foreach (KeyValuePair<string, object> e in PlayerPrefs.store)
				{
					w.Write(e.Key);
					switch (e.Value)
					{
						case int i: w.Write((byte)0); w.Write(i); break;
						default: w.Write((byte)1); w.Write((float)e.Value); break;
					}
				}
				var all = new MemoryStream();
				new BinaryWriter(all).Write((int)body.Length);
				body.WriteTo(all);
				return all.ToArray();
			}
			set
			{
				var r = new BinaryReader(new MemoryStream(value));
				var body = new BinaryReader(new MemoryStream(r.ReadBytes(r.ReadInt32())));
				PlayerPrefs.store.Clear();
				for (int n = body.ReadInt32(); n > 0; n--)
				{
					string key = body.ReadString();
					switch (body.ReadByte())
					{
						case 0: PlayerPrefs.store[key] = body.ReadInt32(); break;
						default: PlayerPrefs.store[key] = body.ReadSingle(); break;
					}
				}
			}
		}
	}
}
