// Stand-in for the Unity engine's player loop (UnityEngine): Engine sends the messages in Unity's
// order and runs coroutines; Host is the host program's side (building scenes in code, running
// frames, input, scene registry, collisions, opened URLs), used by the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	/// <summary>
	/// Drives an imitation of the player loop. Host.Build and Host.Prefab set up scene objects and
	/// prefab templates. Frame adds scaled time and runs FixedUpdate once for each whole fixed step
	/// accumulated, then Update, coroutine steps, Animation and AudioSource advances and
	/// LateUpdate, and last flushes queued destroys and any pending level load. Engine holds the
	/// shared object list, destroy queue and loading depth; while loading is above zero, Awake and
	/// OnEnable wait, and the outermost EndLoading wakes every active component. Messages are found
	/// by reflection up to MonoBehaviour and cached per type, name and argument use. A behaviour
	/// gets Start before its first message, and exceptions thrown inside messages are logged to
	/// Host.exceptions while the frame goes on.
	/// </summary>
	public static class Host
	{
		// Seconds of game time a frame takes at timeScale 1.
		public static float frameTime = 0.02f;
		public static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		public static List<string> openedUrls = new List<string> ();
		// Exceptions thrown by the scripts; like the engine, the frame goes on after logging them.
		public static List<Exception> exceptions = new List<Exception> ();
		public static bool quit;

		// Builds objects as a scene file holds them: fields are set before any Awake runs.
		public static void Build (Action build)
		{
			Engine.loading++;
			try { build (); } finally { Engine.EndLoading (); }
		}

		// Takes a built object out of the scene, as a prefab asset for Instantiate.
		public static GameObject Prefab (GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform> (true)) {
				Engine.objects.Remove (t.gameObject);
				t.gameObject.template = true;
			}
			return go;
		}

		// Loads a registered scene at once, as the player does at start.
		public static void LoadLevel (int index)
		{
			Application.LoadLevel (index);
			Engine.DoLoad ();
		}

		public static void Reset ()
		{
			foreach (GameObject go in Engine.objects.ToArray ()) Engine.Remove (go);
			Engine.objects.Clear ();
			Engine.destroyQueue.Clear ();
			scenes.Clear ();
			openedUrls.Clear ();
			exceptions.Clear ();
			quit = false;
			Application.pendingLevel = -1;
			Application.loadedLevel = 0;
			Time.Reset ();
			Input.Reset ();
			PlayerPrefs.Reset ();
			AudioListener.pause = false;
		}

		public static void Frame ()
		{
			Engine.frame++;
			Input.NextFrame ();
			Time.unscaledDeltaTime = frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.accumulated += Time.deltaTime;
			while (Time.accumulated >= Time.fixedDeltaTime - 1e-6f) {
				Time.accumulated -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Engine.Send ("FixedUpdate");
			}
			Time.time += Time.deltaTime;
			Engine.Send ("Update");
			foreach (MonoBehaviour b in Engine.Behaviours ())
				foreach (Coroutine c in b.coroutines.ToArray ()) Engine.Step (b, c);
			foreach (GameObject go in Engine.objects.ToArray ()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray ()) if (c is Animation || c is AudioSource) ((IAdvance)c).Advance ();
			}
			Engine.Send ("LateUpdate");
			Engine.Flush ();
			if (Application.pendingLevel >= 0) Engine.DoLoad ();
		}

		public static void Run (int frames)
		{
			for (int i = 0; i < frames && !quit; i++) Frame ();
		}

		// Runs frames until the condition holds (for web requests, which finish on their own thread).
		public static bool RunUntil (Func<bool> condition, float seconds = 10)
		{
			DateTime end = DateTime.Now.AddSeconds (seconds);
			while (!condition ()) {
				if (DateTime.Now > end) return false;
				Frame ();
				System.Threading.Thread.Sleep (1);
			}
			return true;
		}

		// Input as the player gives it; edges (GetMouseButtonDown, GetKeyDown) show in the next frame.
		public static Vector3 mousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }
		public static void SetMouseButton (int button, bool down) { Input.next [button] = down; }
		public static void SetKey (KeyCode key, bool down) { if (down) Input.nextKeys.Add (key); else Input.nextKeys.Remove (key); }
		public static void SetAxis (string name, float value) { Input.axes [name] = value; }
		public static void SetTouches (params Touch[] touches) { Input.touchList = touches.ToList (); }

		// Presses or releases the mouse at a world point, seen through Camera.main.
		public static void MouseAt (Vector3 world) { Input.mousePosition = Camera.main.WorldToScreenPoint (world); }

		/// <summary>
		/// Only gameObject is set on the Collision, and only the target gets the message, unlike
		/// Unity, where both objects receive OnCollisionEnter when they collide.
		/// </summary>
		public static void Collide (GameObject target, GameObject other)
		{
			Collision c = new Collision ();
			c.gameObject = other;
			target.SendMessage ("OnCollisionEnter", c);
		}
	}

	internal interface IAdvance { void Advance (); }

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		internal static int templates, loading, frame;
		static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo> ();

		internal static IEnumerable<MonoBehaviour> Behaviours ()
		{
			foreach (GameObject go in objects.ToArray ())
				foreach (Component c in go.components.ToArray ())
					if (c is MonoBehaviour && !c.destroyed && !go.destroyed && ((MonoBehaviour)c).enabled && go.activeInHierarchy && ((MonoBehaviour)c).awoken)
						yield return (MonoBehaviour)c;
		}

		internal static void Send (string message)
		{
			RunStarts ();
			foreach (MonoBehaviour b in Behaviours ()) if (b.started) Call (b, message, null);
		}

		static void RunStarts ()
		{
			foreach (MonoBehaviour b in Behaviours ())
				if (!b.started) {
					b.started = true;
					Call (b, "Start", null);
				}
		}

		static MethodInfo Find (Type type, string name, bool withArg)
		{
			MethodInfo m;
			if (_methods.TryGetValue ((type, name + withArg), out m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
				var all = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where (x => x.Name == name && x.GetParameters ().Length <= 1).ToArray ();
				m = all.FirstOrDefault (x => x.GetParameters ().Length == (withArg ? 1 : 0)) ?? all.FirstOrDefault ();
			}
			return _methods [(type, name + withArg)] = m;
		}

		internal static void Call (MonoBehaviour b, string name, object arg)
		{
			MethodInfo m = Find (b.GetType (), name, arg != null);
			if (m == null) return;
			try {
				object[] args = m.GetParameters ().Length == 0 ? null : new object[] { arg };
				IEnumerator routine = m.Invoke (b, args) as IEnumerator;
				if (routine != null) b.StartCoroutine (routine);
			} catch (TargetInvocationException e) {
				Log (e.InnerException);
			}
		}

		static void Log (Exception e)
		{
			Host.exceptions.Add (e);
			Debug.LogError (e.ToString ());
		}

		internal static void Added (Component c)
		{
			if (loading == 0 && !c.go.template && c.go.activeInHierarchy) Wake (c);
		}

		static void Wake (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.awoken || b.destroyed) return;
			b.awoken = true;
			Call (b, "Awake", null);
			if (b.enabled) Call (b, "OnEnable", null);
		}

		internal static void EndLoading ()
		{
			if (--loading > 0) return;
			foreach (GameObject go in objects.ToArray ())
				if (go.activeInHierarchy) foreach (Component c in go.components.ToArray ()) Wake (c);
		}

		internal static void ActiveChanged (Component c, bool nowActive)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.go.template || loading > 0) return;
			if (nowActive) {
				if (!b.awoken) Wake (b);
				else if (b.enabled) Call (b, "OnEnable", null);
			} else if (b.awoken) {
				if (b.enabled) Call (b, "OnDisable", null);
				b.StopAllCoroutines ();
			}
		}

		internal static void Step (MonoBehaviour b, Coroutine c)
		{
			if (c.steppedFrame == frame || c.done) return;
			c.steppedFrame = frame;
			try {
				while (c.stack.Count > 0) {
					if (c.waiting is WaitForSeconds && Time.time < c.waitUntil) return;
					if (c.waiting is WWW && !((WWW)c.waiting).isDone) return;
					if (c.waiting is Coroutine && !((Coroutine)c.waiting).done) return;
					IEnumerator top = c.stack.Peek ();
					if (!top.MoveNext ()) {
						c.stack.Pop ();
						c.waiting = null;
						continue;
					}
					c.waiting = top.Current;
					if (top.Current is IEnumerator) {
						c.stack.Push ((IEnumerator)top.Current);
						c.waiting = null;
						continue;
					}
					if (top.Current is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)top.Current).seconds;
					return;
				}
			} catch (Exception e) {
				Log (e);
			}
			c.done = true;
			b.coroutines.Remove (c);
		}

		/// <summary>
		/// Destroyed components and objects get OnDisable here but never OnDestroy in this stub,
		/// unlike Unity, which sends OnDestroy to each script on a destroyed object or component.
		/// </summary>
		internal static void Flush ()
		{
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue [0];
				destroyQueue.RemoveAt (0);
				if (o.destroyed) continue;
				if (o is GameObject) Remove ((GameObject)o);
				else if (o is Component) {
					Component c = (Component)o;
					if (c is MonoBehaviour) Disable ((MonoBehaviour)c);
					c.destroyed = true;
					c.go.components.Remove (c);
				} else o.destroyed = true;
			}
		}

		static void Disable (MonoBehaviour b)
		{
			if (b.awoken && b.enabled && b.go.activeInHierarchy) Call (b, "OnDisable", null);
			b.StopAllCoroutines ();
		}

		internal static void Remove (GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform> (true)) {
				foreach (Component c in t.gameObject.components) {
					if (c is MonoBehaviour) Disable ((MonoBehaviour)c);
					c.destroyed = true;
				}
				t.gameObject.destroyed = true;
				objects.Remove (t.gameObject);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
		}

		internal static void DoLoad ()
		{
			int level = Application.pendingLevel;
			Application.pendingLevel = -1;
			Flush ();
			foreach (GameObject go in objects.ToArray ()) if (go.transform.parent == null && !go.persistent) Remove (go);
			Application.loadedLevel = level;
			Console.WriteLine ("[level " + level + " loaded]");
			Host.Build (Host.scenes [level]);
			foreach (MonoBehaviour b in Behaviours ()) Call (b, "OnLevelWasLoaded", level);
		}

		// Instantiate: copies the hierarchy with its components, the serialized fields copied and
		// references to objects inside the original pointed at their copies.
		internal static Object Copy (Object original, Transform parent)
		{
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object> ();
			loading++;
			GameObject root = Clone (src, map);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			foreach (var pair in map.ToArray ())
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields (pair.Key, pair.Value, map);
					((Component)pair.Value).Cloned ();
				}
			EndLoading ();
			return map [original];
		}

		static GameObject Clone (GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject (src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.SetActive (src.activeSelf);
			map [src] = go;
			map [src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components.Skip (1)) {
				Component copy = (Component)Activator.CreateInstance (c.GetType (), true);
				copy.go = go;
				go.components.Add (copy);
				map [c] = copy;
			}
			foreach (Transform child in src.transform.children)
				Clone (child.gameObject, map).transform.SetParentLocal (go.transform);
			return go;
		}

		static void CopyFields (Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType (); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				bool engineType = t.Namespace == "UnityEngine" || t.Name.StartsWith ("tk2d");
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!engineType && (!(f.IsPublic || f.IsDefined (typeof(SerializeField))) || f.IsDefined (typeof(NonSerializedAttribute)) || !Serialized (f.FieldType)))
						continue;
					f.SetValue (to, Remap (f.GetValue (from), map));
				}
			}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		static bool Serialized (Type t)
		{
			if (t.IsArray) return Serialized (t.GetElementType ());
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof(List<>)) return Serialized (t.GetGenericArguments () [0]);
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom (t) || t.IsDefined (typeof(SerializableAttribute), false);
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (o != null) return map.ContainsKey (o) ? map [o] : o;
			if (value is Array && value.GetType ().GetElementType () != null && !value.GetType ().GetElementType ().IsValueType) {
				Array a = (Array)((Array)value).Clone ();
				for (int i = 0; i < a.Length; i++) a.SetValue (Remap (a.GetValue (i), map), i);
				return a;
			}
			if (value is IList && value.GetType ().IsGenericType) {
				IList list = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in (IList)value) list.Add (Remap (item, map));
				return list;
			}
			return value is Array ? ((Array)value).Clone () : value;
		}
	}
}
