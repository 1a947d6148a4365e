using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>A race scene: each cup track scene and "Track_Training".</summary>
		static void Race(string scene)
		{
			Label(Obj("UI Root"), "Track", scene);
		}
	}
}
