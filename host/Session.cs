using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.WiiU;

namespace Host
{
	/// <summary>One run of the game: the scenes, the frames and the typed commands.</summary>
	public class Session
	{
		public class Options
		{
			public string Data = "data";
			public TextWriter Log = TextWriter.Null;
		}

		/// <summary>How long the game runs on after a button press, in seconds.</summary>
		public const float Moment = 0.5f;

		static readonly Dictionary<string, GamePadButton> pad = Enum.GetValues(typeof(GamePadButton)).Cast<GamePadButton>()
			.ToDictionary(b => b.ToString().Substring("GAMEPAD_BUTTON_".Length), b => b);
		static readonly Dictionary<string, ProControllerButton> pro = Enum.GetValues(typeof(ProControllerButton)).Cast<ProControllerButton>()
			.ToDictionary(b => b.ToString().Substring("kProControllerButton".Length).ToUpperInvariant(), b => b);

		public Session(Options options)
		{
			Engine.Reset();
			Directory.CreateDirectory(options.Data);
			Application.persistentDataPath = Path.GetFullPath(options.Data);
			Debug.Out = options.Log;
			Engine.SceneBuilder = Scenes.Build;
		}

		/// <summary>Opens the menu scene on its title screen.</summary>
		public string Start()
		{
			Engine.Load("F1MainScene");
			Engine.Step();
			return Show();
		}

		/// <summary>Runs one typed command and returns what it prints.</summary>
		public string Command(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return "";
			string word = words[0].ToUpperInvariant();
			switch (word)
			{
				case "SHOW": return Show();
				case "WAIT": Engine.Run(Seconds(words, 1, 1)); return "";
				case "HOLD":
					if (words.Length < 2) return "hold BUTTON... SECONDS";
					// Every word but a last number is a button, held together (several players at once).
					int count = Seconds(words, words.Length - 1, -1) < 0 ? words.Length - 1 : words.Length - 2;
					return Press(words.Skip(1).Take(count).Select(w => w.ToUpperInvariant()).ToArray(), Seconds(words, count + 1, 1)) ? "" : "unknown command: " + line.Trim();
				default:
					return Press(new[] { word }, 0) ? "" : "unknown command: " + line.Trim();
			}
		}

		static float Seconds(string[] words, int i, float otherwise)
		{
			return words.Length > i && float.TryParse(words[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float s) ? s : otherwise;
		}

		/// <summary>Holds buttons together ("A", or "2:A" for player 2's Pro Controller on remote channel 0)
		/// for the given seconds, or for one frame when 0, then runs the game on a moment.</summary>
		bool Press(string[] names, float seconds)
		{
			var holds = new List<Action<bool>>();
			foreach (string button in names)
			{
				string name = button;
				int player = 1;
				if (name.Length > 2 && name[1] == ':' && char.IsDigit(name[0]))
				{
					player = name[0] - '0';
					name = name.Substring(2);
				}
				if (player == 1 && pad.TryGetValue(name, out GamePadButton b)) holds.Add(on => GamePad.Hold(b, on));
				else if (player >= 2 && player <= 4 && pro.TryGetValue(name, out ProControllerButton p)) holds.Add(on => Remote.Hold(player - 2, p, on));
				else return false;
			}
			foreach (Action<bool> hold in holds) hold(true);
			if (seconds > 0) Engine.Run(seconds); else Engine.Step();
			foreach (Action<bool> hold in holds) hold(false);
			Engine.Run(Moment);
			return true;
		}

		/// <summary>The scene, the open screens and what they show: every visible label's text, the sprites
		/// that carry meaning, the hovered button, and the text of the OnGUI displays.</summary>
		public string Show()
		{
			var text = new StringBuilder("scene " + Application.loadedLevelName + "\n");
			foreach (GameObject root in Engine.Objects.Where(o => o.transform.parent == null && o.activeInHierarchy).ToList())
				Describe(root.transform, 0, text);
			foreach (string line in GUI.Lines) text.Append("  gui: ").Append(line).Append('\n');
			// Rows of the same sprite (a garage's level slots) print as one line with their count.
			var lines = new List<string>();
			foreach (string line in text.ToString().TrimEnd().Split('\n'))
			{
				if (lines.Count > 0 && (lines[lines.Count - 1] == line || lines[lines.Count - 1].StartsWith(line + " x")) && line.Contains("(sprite "))
				{
					string last = lines[lines.Count - 1];
					int n = last == line ? 1 : int.Parse(last.Substring(line.Length + 2));
					lines[lines.Count - 1] = line + " x" + (n + 1);
				}
				else lines.Add(line);
			}
			return string.Join("\n", lines);
		}

		static void Describe(Transform t, int depth, StringBuilder text)
		{
			if (!t.gameObject.activeInHierarchy || (t.GetComponent<UIPanel>() is UIPanel panel && panel.alpha <= 0)) return;
			string indent = new string(' ', depth * 2);
			// A table's row of labels prints on one line.
			var cells = t.Cast<Transform>().Where(c => c.gameObject.activeInHierarchy).ToList();
			if (t.name.StartsWith("Row") && t.GetComponents<Component>().Length == 1 && cells.Count > 1 && cells.All(c => c.childCount == 0 && c.GetComponent<UILabel>() != null))
			{
				text.Append(indent).Append(t.name).Append(": ").Append(string.Join("  ", cells.Select(c => c.GetComponent<UILabel>().text))).Append('\n');
				return;
			}
			if (t.GetComponent<MenuBehaviour>() != null) text.Append(indent).Append("[").Append(t.name).Append("]\n");
			var label = t.GetComponent<UILabel>();
			var caption = t.name == "Label" && t.parent != null ? t.parent.GetComponent<UIButton>() : null;
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				text.Append(indent).Append(caption == null ? t.name + ": " : caption.state == UIButtonColor.State.Hover ? "> " : "  ").Append(label.text.Replace('\n', ' ')).Append('\n');
			var sprite = t.GetComponent<UISprite>();
			if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName)) text.Append(indent).Append(t.name).Append(" (sprite ").Append(sprite.spriteName).Append(")\n");
			var bar = t.GetComponent<UIProgressBar>();
			if (bar != null) text.Append(indent).Append(t.parent.name).Append(" slider: ").Append(bar.value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)).Append('\n');
			var button = t.GetComponent<UIButton>();
			if (button != null && button.state == UIButtonColor.State.Hover && t.Find("Label") == null) text.Append(indent).Append("> ").Append(t.name).Append('\n');
			foreach (Transform child in t) Describe(child, depth + (t.GetComponent<MenuBehaviour>() != null ? 1 : 0), text);
		}
	}
}
