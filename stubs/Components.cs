// Stand-in for the Unity 4 engine (not the engine): the built-in components, assets and sound that the
// game's scripts call. What a player would see or hear is written to the screen as a line of text.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		/// <summary>
		/// Unity's TextAsset.text is read-only. Here it is a plain field set from a string, so a
		/// test can supply its own word list.
		/// </summary>
		public string text;

		public TextAsset(string name, string text) { this.name = name; this.text = text; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		internal GameObject owner;

		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; }

		public void SetTexture(string propertyName, Texture texture)
		{
			Engine.Show(owner, "texture " + owner.name + " " + propertyName + " = " + (texture ? texture.name : "none"));
		}
	}

	public class Renderer : Component
	{
		Material shared = new Material();

		/// <summary>The renderer's own material.</summary>
		public Material material
		{
			get { shared.owner = gameObject; return shared; }
			set { shared = value; }
		}
	}

	public class TextMesh : Component
	{
		string shown = "";

		public string text
		{
			get { return shown; }
			set { Engine.ShowText(gameObject, ref shown, value); }
		}
	}

	public class GUIText : Behaviour
	{
		string shown = "";

		public string text
		{
			get { return shown; }
			set { Engine.ShowText(gameObject, ref shown, value); }
		}
	}

	public class Light : Behaviour
	{
		float level = 1;

		/// <summary>Held between 0 and 8, as the engine holds it.</summary>
		public float intensity { get { return level; } set { level = Math.Clamp(value, 0, 8); } }
	}

	/// <summary>An axis-aligned box around its object's position.</summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal Vector3 Min { get { return transform.position + center - size / 2; } }
		internal Vector3 Max { get { return transform.position + center + size / 2; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool useGravity = true;

		/// <summary>A force for one physics step away from the point (lowered by upwardsModifier), fading to nothing at radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			var away = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
			float distance = (transform.position - explosionPosition).magnitude;
			if (explosionRadius > 0 && distance > explosionRadius)
				return;
			float falloff = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
			velocity += away.normalized * (explosionForce * falloff / mass * Engine.step);
		}
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Engine.Live<Collider>().FindAll(c =>
			{
				Vector3 min = c.Min, max = c.Max;
				float dx = Math.Max(Math.Max(min.x - position.x, 0), position.x - max.x);
				float dy = Math.Max(Math.Max(min.y - position.y, 0), position.y - max.y);
				float dz = Math.Max(Math.Max(min.z - position.z, 0), position.z - max.z);
				return dx * dx + dy * dy + dz * dz <= radius * radius;
			}).ToArray();
		}
	}

	/// <summary>A named clip of a length that moves its object's local position along a path of evenly spaced points.</summary>
	public class AnimationClip : Object
	{
		public float length;
		public bool loop;
		public Vector3[] path;

		public AnimationClip(string name, float length, bool loop, params Vector3[] path)
		{
			this.name = name;
			this.length = length;
			this.loop = loop;
			this.path = path;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, length;
		public bool enabled;
		internal AnimationClip clip;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip[] clips = new AnimationClip[0];
		public bool playAutomatically = true;
		[NonSerialized] List<AnimationState> states;

		List<AnimationState> States
		{
			get
			{
				if (states == null)
				{
					states = new List<AnimationState>();
					foreach (var c in clips)
						states.Add(new AnimationState { name = c.name, length = c.length, clip = c });
				}
				return states;
			}
		}

		public void AddClip(AnimationClip clip)
		{
			Array.Resize(ref clips, clips.Length + 1);
			clips[clips.Length - 1] = clip;
			states = null;
		}

		void Start()
		{
			if (playAutomatically)
				Play();
		}

		public IEnumerator GetEnumerator() { return States.GetEnumerator(); }

		public bool isPlaying { get { return States.Exists(s => s.enabled); } }

		/// <summary>Plays the first clip.</summary>
		public bool Play() { return clips.Length > 0 && Play(clips[0].name); }

		public bool Play(string name)
		{
			var state = States.Find(s => s.name == name);
			if (state == null)
				return false;
			Stop();
			state.enabled = true;
			state.time = 0;
			return true;
		}

		public void Stop() { States.ForEach(s => s.enabled = false); }

		internal void Step(float deltaTime)
		{
			foreach (var s in States)
			{
				if (!s.enabled)
					continue;
				s.time += deltaTime * s.speed;
				if (s.time >= s.length)
				{
					if (s.clip.loop)
						s.time %= s.length > 0 ? s.length : 1;
					else
					{
						s.time = s.length;
						s.enabled = false;
					}
				}
				var path = s.clip.path;
				if (path.Length == 0)
					continue;
				float k = (s.length > 0 ? s.time / s.length : 1) * (path.Length - 1);
				int i = Math.Min((int)k, path.Length - 2);
				transform.localPosition = path.Length == 1 ? path[0] : Vector3.Lerp(path[i], path[i + 1], k - i);
			}
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public static class AudioListener
	{
		static bool paused;

		/// <summary>Pauses every sound; none is heard while paused.</summary>
		public static bool pause
		{
			get { return paused; }
			set { if (paused != value) { paused = value; Engine.Show(null, value ? "sound paused" : "sound on"); } }
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Pitch and volume are ignored in this stub, while Unity applies both to what is heard.
		/// </summary>
		public float pitch = 1, volume = 1;

		public void Play() { PlayOneShot(clip); }

		public void PlayOneShot(AudioClip clip)
		{
			if (!AudioListener.pause && clip)
				Engine.Show(gameObject, "sound " + clip.name);
		}
	}
}
