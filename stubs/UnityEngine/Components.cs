// Stand-in for the Unity engine's built-in components (UnityEngine): camera (orthographic
// mapping), renderers and colliders (bounds from the sprite or the collider's size), physics
// queries against those bounds, animations and sounds that play for their clip's length, and the
// plain value holders (Mesh, Material, Rigidbody, ParticleSystem). No rendering, no simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Unity's cameras start at size 5; this stub starts at 384.
		/// </summary>
		public float orthographicSize = 384;
		public float aspect { get { return Screen.width / (float)Screen.height; } }

		/// <summary>
		/// With no enabled MainCamera-tagged camera this falls back to the first enabled camera,
		/// where Unity gives null.
		/// </summary>
		public static Camera main {
			get {
				Camera first = null;
				foreach (GameObject go in Engine.objects)
					foreach (Camera c in go.GetComponents<Camera> ())
						if (c.enabled && go.activeInHierarchy) {
							if (go.tag == "MainCamera") return c;
							if (first == null) first = c;
						}
				return first;
			}
		}

		float Scale { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>
		/// Ignores the camera's rotation and viewport rect, unlike Unity; for an unrotated camera
		/// the mapping matches.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - Screen.width / 2f) * Scale, c.y + (p.y - Screen.height / 2f) * Scale, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) / Scale + Screen.width / 2f, (p.y - c.y) / Scale + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint (Vector3 v) { return ScreenToWorldPoint (new Vector3 (v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Ray ScreenPointToRay (Vector3 p) { return new Ray (ScreenToWorldPoint (new Vector3 (p.x, p.y, 0)), Vector3.forward); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material ();
		/// <summary>
		/// Unity returns every material of the renderer; this stub has only one, and setting keeps
		/// just the first entry.
		/// </summary>
		public Material[] materials { get { return new[] { material }; } set { material = value [0]; } }

		// The drawn size: the sprite's (tk2d), scaled and centred on the object.
		public Bounds bounds {
			get {
				tk2dSprite s = GetComponent<tk2dSprite> ();
				Vector3 size = s == null ? Vector3.zero : Vector3.Scale (s.GetUntrimmedBounds ().size, transform.lossyScale);
				return new Bounds (transform.position, new Vector3 (Mathf.Abs (size.x), Mathf.Abs (size.y), Mathf.Abs (size.z)));
			}
		}

		internal override void Cloned () { material = new Material { values = new Dictionary<string, object> (material.values) }; }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		/// <summary>
		/// A plain field: Unity's mesh getter gives the filter its own copy of a shared mesh.
		/// </summary>
		public Mesh mesh;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public int[] triangles;
		public Vector2[] uv, uv1;
	}

	// Keeps the shader values set on it.
	public class Material : Object
	{
		internal Dictionary<string, object> values = new Dictionary<string, object> { { "_Color", Color.white } };
		public Color color { get { return (Color)values ["_Color"]; } set { values ["_Color"] = value; } }
		public void SetColor (string name, Color value) { values [name] = value; }
		public void SetFloat (string name, float value) { values [name] = value; }
		public void SetTextureOffset (string name, Vector2 value) { values [name + "_Offset"] = value; }
		public void SetTextureScale (string name, Vector2 value) { values [name + "_Scale"] = value; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size;

		// The collider's box, scaled and moved with its object (rotation left aside).
		public Bounds bounds {
			get {
				Vector3 s = Vector3.Scale (size, transform.lossyScale);
				return new Bounds (transform.TransformPoint (center), new Vector3 (Mathf.Abs (s.x), Mathf.Abs (s.y), Mathf.Abs (s.z)));
			}
		}
	}

	public class BoxCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public class Collider2D : Behaviour
	{
		public Vector2 center;
		public Vector2 size;

		public bool OverlapPoint (Vector2 point)
		{
			Vector3 s = Vector3.Scale (size, transform.lossyScale);
			Vector3 c = transform.TransformPoint (center);
			return Mathf.Abs (point.x - c.x) <= Mathf.Abs (s.x) / 2 && Mathf.Abs (point.y - c.y) <= Mathf.Abs (s.y) / 2;
		}
	}

	public class BoxCollider2D : Collider2D { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public Collider collider { get { return gameObject.collider; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		// The ray runs along z: it hits the colliders whose bounds hold its x and y, the nearest first.
		public static bool Raycast (Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity)
		{
			hit = new RaycastHit ();
			// Direction and distance are ignored and colliders behind the origin are hit too,
			// where Unity only hits along the ray within distance.
			var hits = Engine.objects.Where (go => go.activeInHierarchy).SelectMany (go => go.GetComponents<Collider> ())
				.Where (c => c.enabled && c.bounds.min.x <= ray.origin.x && ray.origin.x <= c.bounds.max.x && c.bounds.min.y <= ray.origin.y && ray.origin.y <= c.bounds.max.y)
				.OrderBy (c => c.bounds.min.z).ToList ();
			if (hits.Count == 0) return false;
			hit.collider = hits [0];
			hit.point = new Vector3 (ray.origin.x, ray.origin.y, hits [0].bounds.min.z);
			return true;
		}
	}

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public List<AnimationEvent> events = new List<AnimationEvent> ();
		public AnimationClip (string name, float length) { this.name = name; this.length = length; }
	}

	public enum WrapMode { Default, Once, Loop }

	public class AnimationState
	{
		public AnimationClip clip;
		public float time, speed = 1;
		public bool enabled;
		public WrapMode wrapMode;
		public string name { get { return clip.name; } }
		public float length { get { return clip.length; } }
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	// Clips are given by the host (AddClip), as the scene's animation would hold them; a played clip
	// runs for its length at its speed and calls its events' methods on the object as it passes them.
	public class Animation : Behaviour, IAdvance
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		Dictionary<string, AnimationState> _states = new Dictionary<string, AnimationState> ();

		public void AddClip (AnimationClip c, string name)
		{
			_states [name] = new AnimationState { clip = c };
			if (clip == null) clip = c;
		}

		public AnimationState this [string name] { get { AnimationState s; return _states.TryGetValue (name, out s) ? s : null; } }
		public bool isPlaying { get { return _states.Values.Any (s => s.enabled); } }
		public bool IsPlaying (string name) { return this [name] != null && this [name].enabled; }

		public bool Play () { return clip != null && Play (clip.name); }
		public bool Play (string name)
		{
			AnimationState s = this [name];
			if (s == null) return false;
			// A clip that is already playing goes on without rewinding.
			foreach (AnimationState o in _states.Values) if (o != s) o.enabled = false;
			if (!s.enabled) s.time = s.speed < 0 ? s.length : 0;
			s.enabled = true;
			return true;
		}
		/// <summary>
		/// Switches at once; Unity fades over time.
		/// </summary>
		public void CrossFade (string name) { Play (name); }
		public void Stop ()
		{
			foreach (AnimationState s in _states.Values) {
				s.enabled = false;
				s.time = 0;
			}
		}

		void IAdvance.Advance ()
		{
			if (!enabled) return;
			foreach (AnimationState s in _states.Values.Where (s => s.enabled).ToArray ()) {
				float from = s.time;
				s.time += Time.deltaTime * s.speed;
				foreach (AnimationEvent e in s.clip.events)
					if (Math.Min (from, s.time) < e.time && e.time <= Math.Max (from, s.time)) SendMessage (e.functionName);
				if ((s.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop) && s.time >= s.length) s.time -= s.length;
				else if (s.time >= s.length || s.time < 0) {
					s.enabled = false;
					s.time = 0;
				}
			}
		}

		internal override void Cloned ()
		{
			var states = _states;
			_states = new Dictionary<string, AnimationState> ();
			foreach (var pair in states) _states [pair.Key] = new AnimationState { clip = pair.Value.clip, speed = pair.Value.speed, wrapMode = pair.Value.wrapMode };
		}
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	// Plays for its clip's length (forever while looping); nothing is heard.
	public class AudioSource : Behaviour, IAdvance
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true;
		public float volume = 1, minDistance = 1, maxDistance = 500;
		float _played = -1;

		public bool isPlaying { get { return _played >= 0; } }
		/// <summary>
		/// Starts even without a clip, which Unity does not; such a source stops at its next
		/// advance unless looping.
		/// </summary>
		public void Play () { _played = 0; }
		public void Stop () { _played = -1; }

		void IAdvance.Advance ()
		{
			if (_played < 0) return;
			_played += Time.unscaledDeltaTime;
			if (!loop && (clip == null || _played >= clip.length)) _played = -1;
		}
	}

	public class AudioListener : Behaviour
	{
		/// <summary>
		/// Setting it pauses nothing here, as AudioSource keeps counting; Unity pauses every
		/// source.
		/// </summary>
		public static bool pause;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void Clear () { }
	}
}
