// Stand-ins for Unity's built-in components and assets that the game uses: renderers, sprites, materials,
// the camera, the animator, particles, audio, 2D colliders and animation curves. No drawing and no sound:
// each keeps the state the game sets, so that the host can print what would be drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		Material instanceMaterial;
		public Material material
		{
			get => instanceMaterial ?? (instanceMaterial = new Material { name = name + " (Instance)" });
			set => instanceMaterial = value;
		}
		public Material[] materials => new[] { material };
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float orthographicSize = 8f;
		public float aspect = 0.5625f;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		// Orthographic: (0,0) is the bottom left of the view, (1,1) the top right.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3((position.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (position.y - c.y) / (2 * orthographicSize) + 0.5f, position.z - c.z);
		}
	}

	/// <summary>What an animation clip does over time, as the scene attaches it to a trigger or a state:
	/// at <c>time</c> seconds it sends <c>method</c> to the animator's object (an animation event),
	/// and/or sets <c>target</c> active or not (a curve on the object's active property).</summary>
	[Serializable]
	public class AnimationKey
	{
		public string on;
		public float time;
		public string method;
		public GameObject target;
		public bool active;
	}

	public sealed class Animator : Behaviour
	{
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public List<AnimationKey> keys = new List<AnimationKey>();
		readonly HashSet<string> triggers = new HashSet<string>();
		readonly List<(float at, AnimationKey key)> pending = new List<(float, AnimationKey)>();
		string state;

		public void SetTrigger(string name)
		{
			if (!PlayClip(name)) triggers.Add(name);
		}
		public void ResetTrigger(string name) => triggers.Remove(name);
		public void SetBool(string name, bool value) => bools[name] = value;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			PlayClip(stateName);
		}

		// A new clip takes over from the one playing.
		bool PlayClip(string name)
		{
			List<AnimationKey> clip = keys.Where(k => k.on == name).ToList();
			if (clip.Count == 0) return false;
			state = name;
			pending.Clear();
			foreach (AnimationKey k in clip) pending.Add((Time.time + k.time, k));
			return true;
		}

		internal void Stop() => pending.Clear();

		internal void Tick()
		{
			while (pending.Count > 0 && gameObject.activeInHierarchy)
			{
				int next = 0;
				for (int i = 1; i < pending.Count; i++) if (pending[i].at < pending[next].at) next = i;
				if (pending[next].at > Time.time) return;
				AnimationKey key = pending[next].key;
				pending.RemoveAt(next);
				key.target?.SetActive(key.active);
				if (!string.IsNullOrEmpty(key.method)) gameObject.SendMessage(key.method);
			}
		}
	}

	public sealed class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool playOnAwake = true;
		float aliveUntil = -1f;
		public void Play() => aliveUntil = Time.time + duration;
		public bool IsAlive() => Time.time < aliveUntil;
		internal override void OnEngineEnable()
		{
			if (playOnAwake) Play();
		}
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		bool playing;
		public bool isPlaying => playing;
		public void Play() => playing = clip != null;
		public void Stop() => playing = false;
		public void PlayOneShot(AudioClip oneShot) { }
	}

	public abstract class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal Vector2 center => (Vector2)transform.position + offset;
		internal abstract bool Contains(Vector2 point);
		// Half extents of a box; a circle is a box of its radius where boxes meet, and a circle where circles meet.
		internal abstract Vector2 half { get; }

		internal bool Overlaps(Collider2D other)
		{
			Vector2 a = center, b = other.center;
			if (this is CircleCollider2D c1 && other is CircleCollider2D c2)
			{
				float dx = a.x - b.x, dy = a.y - b.y, r = c1.radius + c2.radius;
				return dx * dx + dy * dy < r * r;
			}
			return Math.Abs(a.x - b.x) < half.x + other.half.x && Math.Abs(a.y - b.y) < half.y + other.half.y;
		}
	}

	/// <summary>A moving body: two colliders meet (OnTriggerEnter2D) only where one of them has one, as in Unity.</summary>
	public sealed class Rigidbody2D : Component { }

	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 half => size * 0.5f;
		internal override bool Contains(Vector2 p) => Math.Abs(p.x - center.x) <= half.x && Math.Abs(p.y - center.y) <= half.y;
	}

	public sealed class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 half => new Vector2(radius, radius);
		internal override bool Contains(Vector2 p)
		{
			float dx = p.x - center.x, dy = p.y - center.y;
			return dx * dx + dy * dy <= radius * radius;
		}
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Linear between keys, held flat past the ends.
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}
}
