// Stand-in for Unity's cameras, renderers, materials, meshes, text, animation, particles and
// sound. Nothing is drawn: a renderer only knows whether a camera sees its bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;
		public float fieldOfView = 60;

		public static Camera main
		{
			get
			{
				// This stub takes the first active object tagged MainCamera and its Camera, even
				// when that camera is disabled or absent, unlike Unity, which gives the first
				// enabled camera with that tag.
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		// A screen point (pixels, bottom left) at the given depth in front of the camera.
		Vector3 Local(Vector3 p)
		{
			float h = HalfHeight(p.z), w = h * Screen.width / Screen.height;
			return new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * Local(position); }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 forward = transform.rotation * Vector3.forward;
			if (orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), forward);
			return new Ray(transform.position, transform.rotation * Local(new Vector3(position.x, position.y, 1)));
		}

		// Whether any part of the box lies in the camera's view.
		internal bool Sees(Vector3 min, Vector3 max)
		{
			float x0 = float.MaxValue, x1 = float.MinValue, y0 = float.MaxValue, y1 = float.MinValue;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
				Vector3 p = transform.InverseTransformPoint(corner);
				// 0.3 and 1000 are Unity's default near and far clip planes, fixed in this stub
				// rather than set per camera.
				if (p.z < 0.3f || p.z > 1000)
					continue;
				float h = HalfHeight(p.z), w = h * Screen.width / Screen.height;
				x0 = Math.Min(x0, p.x / w);
				x1 = Math.Max(x1, p.x / w);
				y0 = Math.Min(y0, p.y / h);
				y1 = Math.Max(y1, p.y / h);
			}
			return x0 <= 1 && x1 >= -1 && y0 <= 1 && y1 >= -1;
		}

		internal static void Visibility()
		{
			List<Camera> cameras = Engine.Components<Camera>().Where(c => c.enabled).ToList();
			foreach (GameObject go in Engine.objects.ToList())
				foreach (Renderer r in go.components.OfType<Renderer>().ToList())
				{
					Vector3 min, max;
					Collider.Bound(r.transform, r.center, r.size, out min, out max);
					bool seen = go.live && r.enabled && cameras.Any(c => c.Sees(min, max));
					if (seen == r.isVisible)
						continue;
					r.isVisible = seen;
					if (go.live)
						go.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible");
				}
		}
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;

		public Material(string name) { this.name = name; }

		/// <summary>
		/// The property name is ignored and the main texture's offset is always set in this stub,
		/// unlike Unity, which sets the named property.
		/// </summary>
		public void SetTextureOffset(string property, Vector2 offset) { mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool isVisible;
		public Material sharedMaterial = new Material("Default");
		// The renderer's bounds: their size, and their center from its object's position.
		public Vector3 size = Vector3.one;
		public Vector3 center;
		Material own;

		public Material material
		{
			get
			{
				if (own == null)
					own = sharedMaterial = new Material(sharedMaterial.name + " (Instance)") { mainTexture = sharedMaterial.mainTexture, mainTextureOffset = sharedMaterial.mainTextureOffset };
				return own;
			}
		}

		internal override void Cloned() { own = null; }
	}

	public class MeshRenderer : Renderer { }

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		/// <summary>
		/// This stub does nothing here, unlike Unity, which recomputes the mesh's bounds from its
		/// vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();

		internal override void Cloned() { mesh = new Mesh { vertices = mesh.vertices }; }
	}

	public class TextMesh : Component
	{
		string shown;

		public string text
		{
			get { return shown; }
			set
			{
				if (value != shown && go.live)
					Engine.Print(name + ": " + value);
				shown = value;
			}
		}
	}

	public enum QueueMode { CompleteOthers, PlayNow }

	public class AnimationState
	{
		public string name;
		public float length;
		public bool loop;
		public bool enabled;
		public float time;
	}

	public class Animation : Behaviour
	{
		public List<AnimationState> clips = new List<AnimationState>();
		List<AnimationState> queue = new List<AnimationState>();

		// For the host: a clip of the given length in seconds, looping or not.
		public void AddClip(string name, float length, bool loop)
		{
			clips.Add(new AnimationState { name = name, length = length, loop = loop });
		}

		public AnimationState this[string name] { get { return clips.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return clips.Any(s => s.enabled); } }
		public bool IsPlaying(string name) { return this[name] != null && this[name].enabled; }

		/// <summary>
		/// With no name this stub plays the first clip, unlike Unity, which plays the default clip.
		/// </summary>
		public bool Play() { return clips.Count > 0 && Play(clips[0].name); }

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null)
				return false;
			foreach (AnimationState s in clips)
				s.enabled = false;
			queue.Clear();
			state.enabled = true;
			state.time = 0;
			return true;
		}

		public AnimationState PlayQueued(string name, QueueMode mode)
		{
			if (mode == QueueMode.PlayNow || !isPlaying)
				Play(name);
			else if (this[name] != null)
				queue.Add(this[name]);
			return this[name];
		}

		internal void Advance(float deltaTime)
		{
			foreach (AnimationState s in clips.Where(s => s.enabled))
			{
				s.time += deltaTime;
				if (!s.loop && s.time >= s.length)
					s.enabled = false;
			}
			if (!isPlaying && queue.Count > 0)
			{
				AnimationState next = queue[0];
				queue.RemoveAt(0);
				next.enabled = true;
				next.time = 0;
			}
		}

		internal override void Cloned()
		{
			clips = clips.Select(s => new AnimationState { name = s.name, length = s.length, loop = s.loop }).ToList();
			queue = new List<AnimationState>();
		}
	}

	public class ParticleSystem : Component
	{
		public int emitted;
		public bool isPlaying;

		public void Emit(int count) { emitted += count; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Component
	{
		float until = -1;
		public AudioClip lastPlayed;

		public bool isPlaying { get { return Time.time < until; } }

		public void PlayOneShot(AudioClip clip)
		{
			lastPlayed = clip;
			until = Math.Max(until, Time.time + clip.length);
		}
	}

	// Gizmos draw only in the editor's scene view, which this stand-in has not.
	public static class Gizmos
	{
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
