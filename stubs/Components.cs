// Stand-in for Unity's built-in components: Camera, Physics and BoxCollider, Renderer, Material,
// Texture2D, TextMesh, ParticleSystem, AudioSource, AudioClip and Animator. Nothing is drawn or
// heard: each keeps the state the scripts set and read, and sounds and animation states played
// are traced through Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	/// <summary>An orthographic camera looking down +z, orthographicSize half the screen height in world units.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5, depth;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		/// <summary>
		/// The ray always runs along +z from the screen point and ignores the camera's rotation. In
		/// Unity the ray follows the camera's facing.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 o = transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, 0);
			return new Ray(o, Vector3.forward);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			float unit = orthographicSize / (Screen.height / 2f);
			Vector3 d = w - transform.position;
			return new Vector3(d.x / unit + Screen.width / 2f, d.y / unit + Screen.height / 2f, d.z);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Hit(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal override bool Hit(Ray ray, out float distance)
		{
			// The object's rotation is ignored; Unity's box collider turns with its transform.
			Vector3 c = transform.position + Vector3.Scale(transform.lossyScale, center);
			Vector3 s = Vector3.Scale(transform.lossyScale, size);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] half = { Math.Abs(s.x) / 2, Math.Abs(s.y) / 2, Math.Abs(s.z) / 2 };
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i]) > half[i]) return false; continue; }
				float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) return false;
			// A ray that starts inside the box hits it here at distance 0. Unity's Physics.Raycast
			// does not report colliders that contain the ray's origin.
			distance = Math.Max(near, 0);
			return true;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object that the ray crosses within the distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject go in GameObject.s_all.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider c in go.GetComponents<Collider>())
				{
					float d;
					if (c.enabled && c.Hit(ray, out d) && d <= distance && d < best)
					{
						best = d;
						// Only the collider is recorded; Unity's RaycastHit also gives the point,
						// normal and distance.
						hit = new RaycastHit { collider = c };
					}
				}
			}
			return hit.collider != null;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>Reads the picture's size from PNG or JPEG bytes; false for anything else.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data.Length > 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = BigEndian(data, 16, 4);
				height = BigEndian(data, 20, 4);
				return true;
			}
			if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
			{
				for (int i = 2; i + 9 < data.Length;)
				{
					if (data[i] != 0xFF) { i++; continue; }
					int marker = data[i + 1];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
					{
						height = BigEndian(data, i + 5, 2);
						width = BigEndian(data, i + 7, 2);
						return true;
					}
					i += 2 + BigEndian(data, i + 2, 2);
				}
			}
			width = height = 8;
			return false;
		}
		static int BigEndian(byte[] d, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | d[at + i]; return v; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			foreach (KeyValuePair<string, Color> kv in source.m_colors) m_colors[kv.Key] = kv.Value;
		}
		public Material() { }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string propertyName) { Color c; return m_colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color value) { m_colors[propertyName] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>
		/// A new renderer has a material of its own here, unlike Unity, where one added by
		/// AddComponent has no material and sharedMaterial is null.
		/// </summary>
		Material m_shared = new Material(), m_instance;
		public Material sharedMaterial { get { return m_shared; } set { m_shared = value; m_instance = null; } }
		/// <summary>The renderer's own instance, made from the shared material on first use.</summary>
		public Material material
		{
			get { if (m_instance == null) m_instance = new Material(m_shared) { name = m_shared.name + " (Instance)" }; return m_instance; }
		}
		internal override Component CloneComponent()
		{
			Renderer r = (Renderer)base.CloneComponent();
			r.m_instance = m_instance == null ? null : new Material(m_instance);
			return r;
		}
	}
	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position, velocity;
		}
		public bool playOnAwake = true;
		Particle[] m_particles = new Particle[0];
		public int particleCount { get { return m_particles.Length; } }
		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, m_particles.Length);
			Array.Copy(m_particles, particles, n);
			return n;
		}
		public void SetParticles(Particle[] particles, int size)
		{
			m_particles = particles.Take(size).ToArray();
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		float m_endsAt = -1;
		public bool isPlaying { get { return m_endsAt >= 0 && (loop || Time.time < m_endsAt); } }
		public void Play()
		{
			// Pitch is ignored here; in Unity a higher pitch ends the clip sooner.
			m_endsAt = Time.time + (clip == null ? 0 : Math.Max(clip.length, Time.deltaTime + 1e-4f));
			Host.Trace("audio " + name + ": " + (clip == null ? "(no clip)" : clip.name));
		}
	}

	public struct AnimatorStateInfo
	{
		internal string m_name;
		public bool IsName(string name) { return m_name == name; }
	}

	/// <summary>Keeps the state played and the parameters; the clips' events are sent by the host.</summary>
	public class Animator : Behaviour
	{
		string m_state = "";
		readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();
		public string currentState { get { return m_state; } }
		public void Play(string stateName) { Play(stateName, -1); }
		public void Play(string stateName, int layer)
		{
			// The state changes at once and the layer is ignored. In Unity, Play takes effect on
			// the next update, so state info read in the same frame still shows the old state.
			m_state = stateName;
			Host.Trace("anim " + name + ": " + stateName);
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { m_name = m_state }; }
		public void SetInteger(string name, int value) { m_ints[name] = value; }
		public int GetInteger(string name) { int v; return m_ints.TryGetValue(name, out v) ? v : 0; }
	}
}
