using System.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>Builds in code the objects each scene holds, with the names and fields the scripts look
	/// up. Art is blank: sprites carry names, labels carry text.</summary>
	public static partial class Scenes
	{
		/// <summary>The F1 cup: the GPs, their track scenes and laps, as the menu scene holds them.</summary>
		public static readonly string[] Tracks = { "USA", "Canada", "Italy", "France", "UK", "Germany", "Spain", "Brasil", "China", "Japan" };
		public static string[] TrackScenes { get { return Tracks.Select(t => "F1_" + t).ToArray(); } }
		public const int Laps = 3;

		public static void Build(string scene)
		{
			switch (scene)
			{
				case "F1MainScene": case "MainScene": Menu(); break;
				case "F1LoadingScene": case "LoadingScene": Loading(); break;
				case "F1Credits": case "Credits": CreditsScene(); break;
				default: Race(scene); break;
			}
		}

		// The pieces a scene is made of.

		static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			var o = new GameObject(name);
			if (parent != null) o.transform.SetParent(parent.transform);
			if (!active) o.SetActive(false);
			return o;
		}

		static T Add<T>(GameObject o) where T : Component { return o.AddComponent<T>(); }

		static UILabel Label(GameObject parent, string name, string text = "", bool active = true)
		{
			var label = Add<UILabel>(Obj(name, parent, active));
			label.text = text;
			return label;
		}

		static UISprite Sprite(GameObject parent, string name, string sprite = "")
		{
			var s = Add<UISprite>(Obj(name, parent));
			s.spriteName = sprite;
			return s;
		}

		/// <summary>A button with its collider, key navigation and caption; buttons are laid out down
		/// a column by their index, or across a row.</summary>
		static UIButton Button(GameObject parent, string name, int index, bool across = false)
		{
			GameObject o = Obj(name, parent);
			o.transform.localPosition = across ? new Vector3(index * 200, 0, 0) : new Vector3(0, -index * 100, 0);
			Add<BoxCollider>(o);
			Add<UIKeyNavigation>(o);
			Label(o, "Label", name);
			return Add<UIButton>(o);
		}

		static AudioClip Clip(string name, float length = 1)
		{
			return new AudioClip { name = name, length = length };
		}

		static TweenAlpha Fade(GameObject parent)
		{
			var fade = Add<TweenAlpha>(Obj("Fade", parent, false));
			fade.duration = 0.5f;
			return fade;
		}

		static UILabel[] Labels(GameObject parent, string name, int count)
		{
			return Enumerable.Range(0, count).Select(i => Label(parent, name + i)).ToArray();
		}

		/// <summary>The loading scene: its text types out, then the next scene loads.</summary>
		static void Loading()
		{
			GameObject root = Obj("UI Root", null, false);
			var manager = Add<LoadingSceneManager>(root);
			manager.fade = Fade(root);
			UILabel text = Label(root, "Loading", "Loading...");
			SetField(manager, "script", Add<TypewriterEffectLoading>(text.gameObject));
			root.SetActive(true);
		}

		/// <summary>The credits scene: backgrounds that cycle, A shows skip, A again leaves.</summary>
		static void CreditsScene()
		{
			GameObject root = Obj("Credits", null, false);
			Add<AudioSource>(root);
			var credits = Add<Credits>(root);
			credits.fade = Fade(root);
			credits.skipButton = Add<TweenAlpha>(Label(root, "Skip", "Press A to skip").gameObject);
			credits.backgrounds = Enumerable.Range(0, 3).Select(i =>
			{
				var texture = Add<UITexture>(Obj("Background" + i, root));
				Add<TweenAlpha>(texture.gameObject);
				return texture;
			}).ToArray();
			Label(root, "Title", "Credits");
			root.SetActive(true);
		}
	}
}
