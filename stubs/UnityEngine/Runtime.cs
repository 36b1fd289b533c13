// Stand-in for the Unity engine's runtime services (UnityEngine): Time, Input, Screen, Application,
// Debug, PlayerPrefs (saved to a file and read back at the next start), Resources (from
// src/Resources), SystemInfo and WWW (real HTTP GETs through HttpClient, which honours http_proxy).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, unscaledDeltaTime, fixedTime, timeScale = 1;
		static float _fixedDeltaTime = 0.02f;
		internal static float accumulated;
		public static float fixedDeltaTime { get { return _fixedDeltaTime; } set { _fixedDeltaTime = value; } }

		internal static void Reset ()
		{
			time = deltaTime = fixedTime = accumulated = 0;
			timeScale = 1;
		}
	}

	public enum KeyCode { None, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
		public int fingerId;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool[] next = new bool[3], now = new bool[3], before = new bool[3];
		internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode> (), keys = new HashSet<KeyCode> (), keysBefore = new HashSet<KeyCode> ();
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static List<Touch> touchList = new List<Touch> ();

		internal static void NextFrame ()
		{
			before = now;
			now = (bool[])next.Clone ();
			keysBefore = keys;
			keys = new HashSet<KeyCode> (nextKeys);
		}

		internal static void Reset ()
		{
			next = new bool[3];
			now = new bool[3];
			before = new bool[3];
			nextKeys.Clear ();
			keys.Clear ();
			keysBefore.Clear ();
			axes.Clear ();
			touchList.Clear ();
			mousePosition = Vector3.zero;
		}

		public static bool GetMouseButton (int button) { return now [button]; }
		public static bool GetMouseButtonDown (int button) { return now [button] && !before [button]; }
		public static bool GetKey (KeyCode key) { return keys.Contains (key); }
		/// <summary>
		/// Only "up", "down", "left" and "right" map to a key in this stub, and any other name
		/// checks KeyCode.None, unlike Unity, which accepts the other key names and throws for an
		/// unknown one.
		/// </summary>
		public static bool GetKey (string name) { return keys.Contains (name == "up" ? KeyCode.UpArrow : name == "down" ? KeyCode.DownArrow : name == "left" ? KeyCode.LeftArrow : name == "right" ? KeyCode.RightArrow : KeyCode.None); }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key) && !keysBefore.Contains (key); }
		/// <summary>
		/// An axis the host never set reads as 0 in this stub, unlike Unity, which throws for an
		/// axis that is not set up in the Input Manager.
		/// </summary>
		public static float GetAxis (string name) { float v; return axes.TryGetValue (name, out v) ? v : 0; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch (int index) { return touchList [index]; }
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 in this stub, unlike Unity, which reports the real screen size.
		/// </summary>
		public static int width = 1024, height = 768;
		public static float dpi = 132;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum SystemLanguage { Czech, English, French, German, Italian, Polish, Russian, Slovak, Spanish, Unknown }

	public static class Application
	{
		public static int loadedLevel;
		internal static int pendingLevel = -1;
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		// The scene is changed at the end of the frame, as the engine does.
		public static void LoadLevel (int index) { pendingLevel = index; }
		public static bool CanStreamedLevelBeLoaded (int index) { return Host.scenes.ContainsKey (index); }

		public static void OpenURL (string url)
		{
			Console.WriteLine ("[open url] " + url);
			Host.openedUrls.Add (url);
		}

		public static void Quit ()
		{
			foreach (MonoBehaviour b in Engine.Behaviours ()) Engine.Call (b, "OnApplicationQuit", null);
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
	}

	public static class PlayerPrefs
	{
		// The file the prefs are saved to; the host may point it elsewhere before the first use.
		public static string path = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.json");
		static Dictionary<string, string> _prefs;

		static Dictionary<string, string> Prefs {
			get {
				if (_prefs == null) _prefs = File.Exists (path) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (path)) : new Dictionary<string, string> ();
				return _prefs;
			}
		}

		internal static void Reset () { _prefs = null; }
		public static bool HasKey (string key) { return Prefs.ContainsKey (key); }
		public static string GetString (string key) { string v; return Prefs.TryGetValue (key, out v) ? v : ""; }
		public static void SetString (string key, string value) { Prefs [key] = value; }
		public static void Save () { File.WriteAllText (path, JsonSerializer.Serialize (Prefs)); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static string folder = Path.Combine (AppContext.BaseDirectory, "Resources");
		static Dictionary<string, Object> _loaded = new Dictionary<string, Object> ();

		public static Object Load (string path)
		{
			Object o;
			if (_loaded.TryGetValue (path, out o)) return o;
			string dir = Path.Combine (folder, Path.GetDirectoryName (path));
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault () : null;
			if (file == null) return null;
			switch (Path.GetExtension (file)) {
			case ".prefab":
				o = LoadPrefab (file);
				break;
			case ".wav":
				byte[] wav = File.ReadAllBytes (file);
				o = new AudioClip (Path.GetFileName (path), (wav.Length - 44) / (float)BitConverter.ToInt32 (wav, 28));
				break;
			default:
				o = new TextAsset { text = File.ReadAllText (file) };
				break;
			}
			o.name = Path.GetFileName (path);
			return _loaded [path] = o;
		}

		// A prefab file: a component type name a line, each followed by indented "field = value" lines.
		static GameObject LoadPrefab (string file)
		{
			Engine.templates++;
			GameObject go = new GameObject (Path.GetFileNameWithoutExtension (file));
			Engine.templates--;
			Component c = null;
			foreach (string line in File.ReadAllLines (file)) {
				if (line.Trim () == "" || line.TrimStart ().StartsWith ("#")) continue;
				if (!char.IsWhiteSpace (line [0])) {
					Type type = typeof(Resources).Assembly.GetType (line.Trim ());
					c = go.GetComponent (type) ?? go.AddComponent (type);
					continue;
				}
				string[] kv = line.Split (new[] { '=' }, 2);
				FieldInfo f = c.GetType ().GetField (kv [0].Trim (), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				f.SetValue (c, Convert.ChangeType (kv [1].Trim (), f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
			}
			return go;
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed identifier in this stub, unlike Unity, which reports one per device.
		/// </summary>
		public static string deviceUniqueIdentifier = "host-device-0001";
		public static string deviceModel = "Host";
		public static string operatingSystem = Environment.OSVersion.ToString ();
	}

	public sealed class WWW : YieldInstruction
	{
		static HttpClient _client = new HttpClient ();
		public string url, text, error;
		public volatile bool isDone;

		public WWW (string url)
		{
			this.url = url;
			Get ();
		}

		async void Get ()
		{
			try {
				HttpResponseMessage r = await _client.GetAsync (url);
				text = await r.Content.ReadAsStringAsync ();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
			isDone = true;
		}

		public static string EscapeURL (string s) { return Uri.EscapeDataString (s); }
	}
}
