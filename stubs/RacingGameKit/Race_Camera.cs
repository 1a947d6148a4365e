// Stand-in for the RacingGameKit race camera and race audio: the camera follows its target from
// behind and above; the audio keeps the volumes it is given.
using UnityEngine;

namespace RacingGameKit
{
	public class Race_Camera : MonoBehaviour
	{
		public Transform target;
		public float distance = 6, height = 2;

		void LateUpdate()
		{
			if (target == null) return;
			transform.position = target.position - target.forward * distance + Vector3.up * height;
			transform.LookAt(target);
		}
	}

	public class Race_Audio : MonoBehaviour
	{
		public float BackgroundMusicVolume = 1, EffectsSoundVolume = 1;
	}
}
