// Stand-in for the engine's rendering, audio, animation and physics components. Nothing is drawn,
// played or simulated: each keeps the values the scripts give it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public int targetDisplay;
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		/// <summary>The point in the camera's view: x, y in 0..1 across a 60 degree view, z the depth ahead.</summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float half = Mathf.Max(local.z, 0.001f) * 0.577f;
			return new Vector3(0.5f + local.x / half / 2, 0.5f + local.y / half / 2, local.z);
		}
	}

	/// <summary>The glow of a light; scripts find it by its name.</summary>
	public class Halo : Behaviour { }

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public void SetTexture(string name, Texture t) { }
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}
	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		public int vertexCount;
		Color[] _colors = new Color[0];
		public Color[] colors { get { return (Color[])_colors.Clone(); } set { _colors = (Color[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public List<AnimationState> states = new List<AnimationState>();
		public bool isPlaying { get; private set; }
		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public bool Play() { isPlaying = clip != null || states.Count > 0; return isPlaying; }
		public bool Play(string name) { isPlaying = this[name] != null; return isPlaying; }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public void AddTorque(Vector3 torque) { angularVelocity += torque * Time.deltaTime; }
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>Casts a ray down onto the ground objects (those with a BoxCollider): a hit is the
		/// topmost box whose x-z extent holds the ray's origin and whose top lies below it in range.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask = -1)
		{
			hit = default(RaycastHit);
			if (direction.y >= 0) return false;
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 c = box.transform.position + box.center, half = box.size / 2;
				float top = c.y + half.y, drop = origin.y - top;
				if (drop < 0 || drop > distance || hit.transform != null && drop >= hit.distance) continue;
				if (Mathf.Abs(origin.x - c.x) > half.x || Mathf.Abs(origin.z - c.z) > half.z) continue;
				hit = new RaycastHit { transform = box.transform, distance = drop };
			}
			return hit.transform != null;
		}
	}
}
