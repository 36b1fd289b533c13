using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from a fresh engine, fresh saved progress and the game's statics as at start.
public abstract class GameTest
{
	static Dictionary<FieldInfo, object> _statics;

	protected GameTest ()
	{
		Host.Reset ();
		PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".json");
		GameWebServer.Start ();
		if (_statics == null) {
			_statics = new Dictionary<FieldInfo, object> ();
			foreach (Type t in typeof(GameController).Assembly.GetTypes ().Where (t => !t.ContainsGenericParameters && t.Namespace != "UnityEngine")) {
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (t.TypeHandle);
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) _statics [f] = f.GetValue (null);
			}
		}
		foreach (var s in _statics) s.Key.SetValue (null, s.Value is Array ? ((Array)s.Value).Clone () : s.Value is ICollection ? Activator.CreateInstance (s.Value.GetType (), s.Value) : s.Value);
	}

	// A scene as the game's scene files hold it: GameController, and the camera (Camera2D with its
	// parent and the container whose collider bounds the view), then the level's own objects.
	protected static void Scene (int level, Action objects = null)
	{
		Host.scenes [level] = () => {
			new GameObject ("GameController").AddComponent<GameController> ();
			GameObject container = new GameObject ("LevelObjects");
			BoxCollider box = container.AddComponent<BoxCollider> ();
			box.center = new Vector3 (1024, 768, 0);
			box.size = new Vector3 (2048, 1536, 10);
			Transform parent = new GameObject ("CameraParent").transform;
			parent.position = new Vector3 (1024, 768, 0);
			GameObject cam = new GameObject ("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.parent = parent;
			cam.transform.localPosition = new Vector3 (0, 0, -100);
			cam.AddComponent<Camera> ();
			Camera2D c2d = cam.AddComponent<Camera2D> ();
			c2d.cameraParent = parent;
			c2d._levelObjectsContainer = container;
			if (objects != null) objects ();
		};
	}

	// A level with the mouse (its normal, happy and animated children), the cheese to take to it
	// and the in-game buttons, then the level's own objects.
	protected static void CheeseLevel (int level, Action objects = null)
	{
		Scene (level, () => {
			GameObject mouse = new GameObject ("Mouse");
			mouse.tag = "container";
			mouse.transform.position = new Vector3 (1500, 500, 0);
			Sprite (mouse, 200, 200);
			MouseScript m = mouse.AddComponent<MouseScript> ();
			m.normal = Part (mouse, "normal");
			m.happy = Part (mouse, "happy");
			m.animated = Part (mouse, "animated");
			GameObject cheese = new GameObject ("cheese");
			cheese.transform.position = new Vector3 (500, 500, 0);
			Sprite (cheese, 100, 100);
			cheese.AddComponent<Predmet> ();
			new GameObject ("Buttons").AddComponent<InGameButtonsController> ();
			if (objects != null) objects ();
		});
	}

	protected static GameObject Part (GameObject parent, string name)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		return go;
	}

	// A sprite of the given size on a new object, as the art would give it.
	protected static tk2dSprite Sprite (GameObject go, float width, float height, params string[] names)
	{
		tk2dSprite s = go.AddComponent<tk2dSprite> ();
		s.Collection = new tk2dSpriteCollectionData ((names.Length == 0 ? new[] { go.name } : names).Select (n => new tk2dSpriteDefinition (n, width, height)).ToArray ());
		return s;
	}

	// Presses and releases the mouse at a world point.
	protected static void Click (Vector3 world)
	{
		Host.MouseAt (world);
		Host.SetMouseButton (0, true);
		Host.Run (2);
		Host.SetMouseButton (0, false);
		Host.Run (2);
	}

	// Drags with the mouse from one world point to another and lets go there.
	protected static void Drag (Vector3 from, Vector3 to, int steps = 10)
	{
		Host.MouseAt (from);
		Host.SetMouseButton (0, true);
		Host.Run (2);
		for (int i = 1; i <= steps; i++) {
			Host.MouseAt (Vector3.Lerp (from, to, i / (float)steps));
			Host.Run (1);
		}
		Host.Run (2);
		Host.SetMouseButton (0, false);
		Host.Run (2);
	}
}
