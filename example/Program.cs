// The start: does the engine's part for the map (scene 0), level 13 (Z3) and level 12 (Z2). It
// builds their objects in code as the scene files would hold them, loads scene 0 and plays the
// input commands of the file named as its argument (standard input without one), one a line:
//   move X Y | down | up | frames N | send OBJECT MESSAGE [ARGUMENT] | quit
// Each command but `frames` and `quit` is followed by one frame. The game's log and each level
// loaded go to the console; changes of the level 13 and 12 progress and of the cheese are printed
// as they happen, and the saved progress at the end.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Program
{
	static string[] _watched;

	static void Main (string[] args)
	{
		Host.scenes [0] = () => {
			Scene ();
			// The rooms in chapter order K, G, Z, B, D, P, O, V, each with its level buttons.
			int[] first = { 1, 6, 11, 16, 21, 26, 31, 38 };
			for (int room = 1; room <= 8; room++) {
				GameObject r = Sprite ("Room" + room, 400, 300, 256 + (room - 1) % 4 * 512, 1152 - (room - 1) / 4 * 768);
				r.AddComponent<RoomSelectObject> ().roomId = room;
				for (int i = 0; i < 5; i++) {
					GameObject b = Sprite ("Level" + (first [room - 1] + i), 64, 64, r.transform.position.x - 160 + i * 80, r.transform.position.y);
					b.transform.parent = r.transform;
					b.AddComponent<LevelMap> ().levelId = first [room - 1] + i;
				}
			}
		};
		Host.scenes [13] = () => {
			Scene ();
			GameObject mouse = Sprite ("Mouse", 300, 300, 1700, 500);
			mouse.tag = "container";
			MouseScript ms = mouse.AddComponent<MouseScript> ();
			ms.normal = Sprite ("normal", 300, 300, 1700, 500);
			ms.animated = Sprite ("animated", 300, 300, 1700, 500);
			ms.happy = Sprite ("happy", 300, 300, 1700, 500);
			foreach (GameObject child in new[] { ms.normal, ms.animated, ms.happy }) child.transform.parent = mouse.transform;
			ms.happySource = mouse.AddComponent<AudioSource> ();
			ms.happySource.clip = (AudioClip)Resources.Load ("audio/cheesehudba");
			// The cheese stays put and hidden until the seed is sown (seed0 = 1).
			GameObject cheese = Sprite ("cheese", 120, 90, 1100, 1000);
			Predmet p = cheese.AddComponent<Predmet> ();
			p.ActiveOnlyWhen0 = true;
			p.reqName0 = "seed0";
			p.reqValue0 = 1;
			cheese.AddComponent<CheeseScript> ();
			GameObject art = Sprite ("cheeseArt", 120, 90, 1100, 1000);
			art.transform.parent = cheese.transform;
			art.renderer.enabled = false;
			// The seed bag, a tool that hands out its seed where it is used, and the seed behind it.
			GameObject bag = Sprite ("seedbag", 160, 200, 300, 400);
			bag.AddComponent<Nastroj> ();
			SeedbagScript sb = bag.AddComponent<SeedbagScript> ();
			GameObject seed = Sprite ("seed0", 40, 40, 300, 400, 10);
			seed.AddComponent<Nastroj> ();
			((List<GameObject>)typeof(SeedbagScript).GetField ("_seeds", BindingFlags.Instance | BindingFlags.NonPublic).GetValue (sb)).Add (seed);
			// The seed spot: takes the bag while seed0 is 0 and places the seed, writing seed0 = 1.
			GameObject spot = Sprite ("seedposition0", 150, 100, 800, 300);
			spot.tag = "container";
			SeedpositionScript sp = spot.AddComponent<SeedpositionScript> ();
			sp.acceptableObject = bag;
			sp.reqName = "seed0";
			PositionForObject pf = spot.AddComponent<PositionForObject> ();
			pf.acceptableObject = seed;
			pf.reqName = pf.modName = "seed0";
			pf.modValue = 1;
			new GameObject ("NextLevelButton").AddComponent<InGameButtonsController> ();
		};
		Host.scenes [12] = () => Scene ();

		GameWebServer.Start ();
		Host.LoadLevel (0);
		_watched = Watched ();
		TextReader input = args.Length > 0 ? new StreamReader (args [0]) : Console.In;
		string line;
		while (!Host.quit && (line = input.ReadLine ()) != null) {
			string[] w = line.Split (new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w [0].StartsWith ("#")) continue;
			switch (w [0]) {
			case "move":
				Host.mousePosition = new Vector3 (float.Parse (w [1]), float.Parse (w [2]), 0);
				break;
			case "down":
			case "up":
				Host.SetMouseButton (0, w [0] == "down");
				break;
			case "frames":
				Run (int.Parse (w [1]));
				continue;
			case "send":
				GameObject go = GameObject.Find (w [1]);
				if (go == null) Console.WriteLine ("[no object " + w [1] + "]");
				else if (w.Length > 3) go.SendMessage (w [2], int.TryParse (w [3], out int n) ? (object)n : w [3]);
				else go.SendMessage (w [2]);
				break;
			case "quit":
				Application.Quit ();
				continue;
			default:
				Console.WriteLine ("[unknown command: " + line + "]");
				continue;
			}
			Run (1);
		}
		Console.WriteLine ("[saved progress] " + PlayerPrefs.GetString ("DATA"));
	}

	// Runs frames, printing what changed of the watched progress after each.
	static void Run (int frames)
	{
		for (int i = 0; i < frames && !Host.quit; i++) {
			Host.Frame ();
			string[] now = Watched ();
			for (int k = 0; k < now.Length; k++)
				if (now [k] != _watched [k] && now [k] != null) Console.WriteLine ("[" + now [k] + "]");
			_watched = now;
		}
	}

	static string[] Watched ()
	{
		GameObject cheese = GameObject.Find ("cheese");
		bool shown = cheese != null && cheese.transform.GetChild (0).renderer.enabled;
		return new[] { "level 13: seed0 = " + LevelHandler.getHandler ().getLevelData (13, "seed0"), shown ? "the cheese is shown" : null, Progress (13), Progress (12) };
	}

	static string Progress (int level)
	{
		int clicks = LevelHandler.getHandler ().getLevelData (level, "levelCompletetion");
		return "level " + level + (clicks < 0 ? " locked" : clicks == 0 ? " unlocked" : " completed in " + clicks + " clicks");
	}

	// GameController and the camera (Camera2D with its parent and the container whose collider
	// bounds the view), as every scene holds them.
	static void Scene ()
	{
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
		// The scene's camera holds 768, the size at which the zoomed-out view is the whole level.
		cam.AddComponent<Camera> ().orthographicSize = 768;
		Camera2D c2d = cam.AddComponent<Camera2D> ();
		c2d.cameraParent = parent;
		c2d._levelObjectsContainer = container;
	}

	// An object with a placeholder sprite of the given size, as the art would give it.
	static GameObject Sprite (string name, float width, float height, float x, float y, float z = 0)
	{
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, z);
		go.AddComponent<tk2dSprite> ().Collection = new tk2dSpriteCollectionData (new tk2dSpriteDefinition (name, width, height));
		return go;
	}
}
