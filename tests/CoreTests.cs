/*
 * Drives the game's scripts frame by frame through the host engine: each test registers scenes,
 * starts a level, feeds clicks, drags, keys, touches or messages, runs frames with Host.Run, then
 * checks LevelHandler data, saved prefs, tracker uploads, audio, fade alpha and camera positions.
 * Helpers wrap common steps, such as starting a level or sending a message followed by 30 frames.
 * Restart rebuilds engine state between two launches while the prefs file carries progress across
 * them. Most tests end by asserting that Host.exceptions is empty, so an exception the host
 * records in any frame fails them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreTests : GameTest
{
	/// <summary>
	/// Exists only so Restart can run the GameTest constructor again from inside a test.
	/// </summary>
	class Fresh : GameTest { }

	// The next start of the game: engine and statics fresh, the saved prefs file kept.
	static void Restart ()
	{
		// The path is read before new Fresh () and written back after it, so whatever the
		// constructor does to PlayerPrefs.path, the restarted game reads the same file this launch
		// saved.
		string path = PlayerPrefs.path;
		new Fresh ();
		PlayerPrefs.path = path;
	}

	// The map with the Z room (free), the K room (paid) and level buttons.
	static void Map (params int[] levels)
	{
		Scene (0, () => {
			new GameObject ("RoomZ").AddComponent<RoomSelectObject> ().roomId = 3;
			new GameObject ("RoomK").AddComponent<RoomSelectObject> ().roomId = 1;
			foreach (int l in levels) new GameObject ("Level" + l).AddComponent<LevelMap> ().levelId = l;
		});
	}

	static void Start (int level)
	{
		Host.LoadLevel (level);
		Host.Run (30);
	}

	static void Send (string name, string message)
	{
		GameObject.Find (name).SendMessage (message);
		Host.Run (30);
	}

	static void Key (KeyCode key, int frames = 1)
	{
		// The key is held for the given frames, then released with one more frame run, so a
		// following Key call starts from a released key and reads as a new press.
		Host.SetKey (key, true);
		Host.Run (frames);
		Host.SetKey (key, false);
		Host.Run (1);
	}

	static void TakeCheese ()
	{
		// The tests count this drag as one click, as C3 and C6 show.
		Drag (GameObject.Find ("cheese").transform.position, GameObject.Find ("Mouse").transform.position);
		Host.Run (10);
	}

	static int Data (int level, string name)
	{
		return LevelHandler.getHandler ().getLevelData (level, name);
	}

	// Sends the tracker's queue to the stats server stand-in and returns what it received.
	static string Upload ()
	{
		// n is the count before sending, so index n is the first entry that arrived after this
		// send even when earlier calls left entries behind; the assert fails the test if RunUntil
		// returns false.
		int n = GameWebServer.Start ().ReceivedData.Count;
		Tracker.GetInstance ().SendData ();
		Assert.True (Host.RunUntil (() => GameWebServer.Start ().ReceivedData.Count > n));
		return GameWebServer.Start ().ReceivedData [n];
	}

	static float Alpha { get { return CameraUtils.FadeLayer.GetLastestInstance ().CurrentAlpha; } }

	[Fact]
	public void C1_SceneStartAndLoop ()
	{
		Scene (13, () => {
			// Only Bin carries the container tag, so containers must hold exactly Bin and leave
			// the untagged Decor out.
			new GameObject ("Bin").tag = "container";
			new GameObject ("Decor");
		});
		Start (13);
		Assert.Equal (13, LevelHandler.getHandler ().currentLevel);
		Assert.Equal (new[] { GameObject.Find ("Bin") }, GameController.containers);
		// FindObjectOfType only looks at active objects, so each listed manager must be live once
		// level 13 runs.
		foreach (System.Type t in new[] { typeof(InterfaceHandler), typeof(SceneController), typeof(NetworkConfig), typeof(AudioHandler), typeof(AskForReviewController), typeof(Tracker), typeof(AdMob.AdController), typeof(CheeseGoogleAnalytics) })
			Assert.NotNull (Object.FindObjectOfType (t));
		Click (new Vector3 (1000, 700, 0));
		Click (new Vector3 (1200, 700, 0));
		Assert.Equal (2, CustomMouseManager.clickAmount);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void C2_LevelState ()
	{
		Scene (1);
		Start (1);
		LevelHandler h = LevelHandler.getHandler ();
		// Level 1 is current, so the name-only overload writes cupState for it; appendData (1, 1,
		// 3) writes field index 1 of level 1, which the test reads back as doorState.
		h.appendData ("cupState", 2);
		h.appendData (1, 1, 3);
		h.appendData ("levelCompletetion", 9);
		h.appendData (1, "levelRestarts", 4);
		Assert.Equal (2, h.getLevelData ("cupState"));
		Assert.Equal (3, Data (1, "doorState"));
		// resetLevelData clears cupState and doorState but keeps the completion value 9, and with
		// it level 1 stays unlocked.
		h.resetLevelData (1);
		Assert.Equal (0, Data (1, "cupState") + Data (1, "doorState"));
		Assert.Equal (9, Data (1, "levelCompletetion"));
		Assert.True (h.isLevelUnlocked (1));
		// fullResetLevelData sets completion to -1 and locks level 1 yet keeps levelRestarts at 4;
		// level 2 still reads as unlocked and level 0 as locked.
		h.fullResetLevelData (1);
		Assert.Equal (-1, Data (1, "levelCompletetion"));
		Assert.Equal (4, Data (1, "levelRestarts"));
		Assert.False (h.isLevelUnlocked (1));
		Assert.True (h.isLevelUnlocked (2));
		Assert.False (h.isLevelUnlocked (0));
		// -2 is the expected answer both for a field name that does not exist and for level 37,
		// which neither chain in C5 reaches.
		Assert.Equal (-2, Data (1, "nothing"));
		Assert.Equal (-2, Data (37, "levelCompletetion"));
	}

	[Fact]
	public void C3_SaveAndLoadProgress ()
	{
		Map ();
		CheeseLevel (13);
		Start (13);
		TakeCheese ();
		AudioHandler.GetInstance ().SoundOn = false;
		Send ("Buttons", "BackToMap");
		// Escape on the map is expected to quit; Application.Quit sends OnApplicationQuit to the
		// behaviours Engine.Behaviours gives before setting Host.quit.
		Key (KeyCode.Escape);
		Assert.True (Host.quit);
		string save = PlayerPrefs.GetString ("DATA");

		Restart ();
		Map ();
		Start (0);
		// After the restart the saved progress is back: level 13 at 1, level 12 readable at 0
		// rather than -1, one total click, sound still off and APPLICATION_EXECUTIONS at 1.
		Assert.Equal (1, Data (13, "levelCompletetion"));
		Assert.Equal (0, Data (12, "levelCompletetion"));
		Assert.Equal (1, CustomMouseManager.TotalClickAmount);
		Assert.False (AudioHandler.GetInstance ().SoundOn);
		Assert.Equal (1, APP_VARIABLES.APPLICATION_EXECUTIONS);

		// Writing REVISION 19 over 20 in the saved JSON makes the next launch read data of an
		// older revision; the expected values then show progress reset, with level 13 at 0, level
		// 12 at -1 and no clicks.
		PlayerPrefs.SetString ("DATA", save.Replace ("\"REVISION\":20", "\"REVISION\":19"));
		PlayerPrefs.Save ();
		Restart ();
		Map ();
		Start (0);
		Assert.Equal (0, Data (13, "levelCompletetion"));
		Assert.Equal (-1, Data (12, "levelCompletetion"));
		Assert.Equal (0, CustomMouseManager.TotalClickAmount);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void C4_ChangeLevel ()
	{
		Map (12, 13);
		CheeseLevel (13);
		Start (0);
		Send ("RoomZ", "OnClick");
		Assert.Equal (3, LevelMap.roomPtr);
		Assert.True (RoomSelectObject.zoomedIn);
		Send ("Level12", "OnClick");
		// Clicking Level12 must leave the map loaded, while Level13 below loads scene 13 and zooms
		// back out.
		Assert.Equal (0, Application.loadedLevel);
		Send ("Level13", "OnClick");
		Assert.Equal (13, Application.loadedLevel);
		Assert.False (RoomSelectObject.zoomedIn);

		LevelHandler.getHandler ().appendData ("bagState", 1);
		Click (new Vector3 (1000, 700, 0));
		Host.Run (50);
		Send ("Buttons", "Restart");
		Assert.Equal (13, Application.loadedLevel);
		Assert.Equal (0, Data (13, "bagState"));
		// After Restart the level fields and clickAmount start again at 0 while levelRestarts
		// counts 1 and the time before the restart is kept; the upload still reports the 1 click
		// made before it.
		Assert.Equal (0, CustomMouseManager.clickAmount);
		Assert.Equal (1, Data (13, "levelRestarts"));
		Assert.InRange (Data (13, "levelTimeSpent"), 1000, 1600);
		Assert.Contains ("{\"levelID\":13,\"clicks\":1,\"levelRestarts\":1", Upload ());

		Send ("Buttons", "BackToMap");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (-1, LevelMap.roomPtr);
		Send ("RoomZ", "OnClick");
		// A frame of two physics steps handles the press once.
		Host.frameTime = 0.04f;
		// frameTime is put back in finally so a failure inside Key does not leave 0.04-second
		// frames for later steps.
		try {
			Key (KeyCode.Escape);
		} finally {
			Host.frameTime = 0.02f;
		}
		Assert.Equal (-1, LevelMap.roomPtr);
		// One Escape in the zoomed-in room only zooms out: no level list stays open and the game
		// does not quit.
		Assert.False (RoomSelectObject.zoomedIn || LevelMap.opened || Host.quit);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void C5_LevelNamesAndOrder ()
	{
		var seen = new HashSet<int> ();
		string name = "Z3";
		Assert.Equal ("", LevelHandler.GetBeforeLevel (LevelHandler.GetLevelId (name)));
		while (name != "End") {
			int id = LevelHandler.GetLevelId (name);
			Assert.True (seen.Add (id));
			string next = LevelHandler.GetNextLevel (id);
			// Each step checks that GetBeforeLevel undoes GetNextLevel, and seen.Add fails on a
			// repeated id, which also catches a loop.
			if (next != "End") Assert.Equal (name, LevelHandler.GetBeforeLevel (LevelHandler.GetLevelId (next)));
			name = next;
		}
		// 35 distinct ids with minimum 1 and maximum 35 means the chain visits each of 1 to 35
		// exactly once.
		Assert.Equal (35, seen.Count);
		Assert.Equal (1, seen.Min ());
		Assert.Equal (35, seen.Max ());
		Assert.Equal (36, LevelHandler.GetLevelId ("End"));
		Assert.Equal (0, LevelHandler.GetLevelId ("Menu"));
		Assert.Equal ("", LevelHandler.GetBeforeLevel (38));
		// Levels 38 to 42 form a second chain: each leads to id + 1, and 42 leads to a name whose
		// id is 0, the id of Menu.
		for (int id = 38; id <= 42; id++) {
			string next = LevelHandler.GetNextLevel (id);
			Assert.Equal (id == 42 ? 0 : id + 1, LevelHandler.GetLevelId (next));
			if (id < 42) Assert.Equal (id, LevelHandler.GetLevelId (LevelHandler.GetBeforeLevel (id + 1)));
		}
	}

	[Fact]
	public void C6_CompleteLevel ()
	{
		CheeseLevel (13);
		CheeseLevel (12);
		Start (13);
		Click (new Vector3 (1000, 1000, 0));
		Click (new Vector3 (1000, 1000, 0));
		// NextLevel sent before the cheese is taken must not leave level 13.
		Send ("Buttons", "NextLevel");
		Assert.Equal (13, Application.loadedLevel);
		TakeCheese ();
		// The two clicks plus the drag make 3, which the test expects as both levelCompletetion
		// and TotalClickAmount; level 12 moves from -1 to 0.
		Assert.Equal (3, Data (13, "levelCompletetion"));
		Assert.Equal (3, CustomMouseManager.TotalClickAmount);
		Assert.Equal (0, Data (12, "levelCompletetion"));
		Assert.True (GameObject.Find ("happy").activeSelf);
		Assert.Equal (1, AskForReviewController.GetInstance ().finishedLevels);
		Assert.Contains ("\"LEVEL 13\":{\"levelCompletetion\":3", PlayerPrefs.GetString ("DATA"));
		Assert.Contains ("\"levelID\":13,\"clicks\":3,\"levelRestarts\":0,\"levelTimeSpent\":0,\"levelCompleted\":1", Upload ());
		Send ("Buttons", "NextLevel");
		Assert.Equal (12, Application.loadedLevel);
		Assert.Equal (1, AskForReviewController.GetInstance ().finishedLevels);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void C6_BestKeptAndVChapter ()
	{
		CheeseLevel (38);
		CheeseLevel (39);
		Start (38);
		TakeCheese ();
		Send ("Buttons", "Restart");
		Click (new Vector3 (1000, 1000, 0));
		// The first run takes the cheese in 1 click and the second, after Restart, in 2, yet
		// levelCompletetion stays 1, so the lower count is kept while finishedLevels counts both
		// completions.
		TakeCheese ();
		Assert.Equal (1, Data (38, "levelCompletetion"));
		Assert.Equal (2, AskForReviewController.GetInstance ().finishedLevels);
		Send ("Buttons", "NextLevel");
		Assert.Equal (39, Application.loadedLevel);
		Assert.Equal (39, LevelHandler.getHandler ().currentLevel);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void C7_ClickCountAndGate ()
	{
		CheeseLevel (13);
		Start (13);
		Click (new Vector3 (1000, 1000, 0));
		Host.SetMouseButton (0, true);
		Host.Run (5);
		// While the button is still held the count stays at 1 and reaches 2 only after the
		// release, so the click is counted on release.
		Assert.Equal (1, CustomMouseManager.clickAmount);
		Host.SetMouseButton (0, false);
		Host.Run (1);
		Assert.Equal (2, CustomMouseManager.clickAmount);
		Assert.True (CustomMouseManager.CanClickOnObject ());

		Vector3 home = GameObject.Find ("cheese").transform.position;
		NumericalKeyboard.opened = true;
		// With NumericalKeyboard.opened set, the drag must leave the cheese at home.
		Drag (home, new Vector3 (1000, 1000, 0));
		Assert.Equal (home, GameObject.Find ("cheese").transform.position);
		NumericalKeyboard.opened = false;
		Host.MouseAt (home);
		Host.SetMouseButton (0, true);
		Host.Run (3);
		// Pressing on the cheese and holding blocks CanClickOnObject while the button is down.
		Assert.False (CustomMouseManager.CanClickOnObject ());
		Host.SetMouseButton (0, false);
		Host.Run (3);

		LevelHandler.getHandler ().appendData (5, "levelCompletetion", 4);
		LevelHandler.getHandler ().appendData (13, "levelCompletetion", 3);
		LevelHandler.getHandler ().appendData (38, "levelCompletetion", 8);
		Host.Run (501);
		Assert.Equal (7, CustomMouseManager.TotalClickAmount);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void C8_InGameMenu ()
	{
		CheeseLevel (13);
		Start (13);
		// ShowControlls pauses the game: timeScale drops to 0 and clicks on objects are blocked,
		// so the drag below must neither move the cheese nor count a click.
		Send ("InterfaceHandler", "ShowControlls");
		Assert.Equal (0, Time.timeScale);
		Assert.False (CustomMouseManager.CanClickOnObject ());
		Vector3 home = GameObject.Find ("cheese").transform.position;
		TakeCheese ();
		Host.Run (100);
		Assert.Equal (home, GameObject.Find ("cheese").transform.position);
		Assert.Equal (0, CustomMouseManager.clickAmount);
		Send ("InterfaceHandler", "HideControlls");
		Assert.Equal (1, Time.timeScale);
		Send ("Buttons", "Restart");
		Assert.InRange (Data (13, "levelTimeSpent"), 1100, 1300);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void C9_SoundAndMusic ()
	{
		Scene (0, () => {
			GameObject loop = new GameObject ("Loop");
			loop.AddComponent<AudioSource> ().loop = true;
			loop.AddComponent<PassiveSound> ();
			GameObject once = new GameObject ("Once");
			once.AddComponent<AudioSource> ().clip = new AudioClip ("pop", 100);
			once.AddComponent<PassiveSound> ();
			new GameObject ("Active").AddComponent<ActiveSound> ().gameObject.AddComponent<AudioSource> ();
			new GameObject ("Hint").AddComponent<DestroyWhenSoundOn> ();
		});
		CheeseLevel (13);
		// Sound is off before the map starts, so the passive sources must stay silent from their
		// first frame while music still plays at 0.5.
		AudioHandler.GetInstance ().SoundOn = false;
		Start (0);
		AudioSource music = AudioHandler.GetInstance ().audio;
		AudioSource loopSound = GameObject.Find ("Loop").audio, onceSound = GameObject.Find ("Once").audio;
		Assert.True (music.isPlaying);
		Assert.Equal (0.5f, music.volume);
		Assert.False (AudioListener.pause || loopSound.isPlaying || onceSound.isPlaying);
		Assert.Equal (50000, GameObject.Find ("Active").audio.minDistance);
		AudioHandler.GetInstance ().MusicOn = false;
		Host.Run (2);
		Assert.False (music.isPlaying);
		// With both sound and music off, music stops and the whole AudioListener is paused.
		Assert.True (AudioListener.pause);

		// AppendClick on the hint is expected to turn sound back on and destroy the hint, so the
		// listener is unpaused and both passive sources play.
		Send ("Hint", "AppendClick");
		Assert.Null (GameObject.Find ("Hint"));
		Assert.False (AudioListener.pause);
		Assert.True (loopSound.isPlaying && onceSound.isPlaying);
		AudioHandler.GetInstance ().SoundOn = false;
		Host.Run (2);
		Assert.False (loopSound.isPlaying || onceSound.isPlaying);
		AudioHandler.GetInstance ().SoundOn = true;
		Host.Run (2);
		// After sound goes off and on again only the looping source restarts; the one-shot pop
		// stays stopped.
		Assert.True (loopSound.isPlaying);
		Assert.False (onceSound.isPlaying);

		AudioHandler.GetInstance ().MusicOn = true;
		LevelHandler.getHandler ().loadLevel (13, 0);
		Host.Run (30);
		Assert.Equal (0.8f, music.volume);
		Assert.True (music.isPlaying);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void C10_Fade ()
	{
		Map ();
		CheeseLevel (13);
		Start (0);
		Assert.Same (Camera.main.transform, CameraUtils.FadeLayer.GetLastestInstance ().transform.parent);
		Assert.True (Alpha < 0.02f);
		LevelHandler.getHandler ().loadLevel (13, 0);
		float last = 0;
		// last keeps the alpha of the final frame run while the map was still loaded, which must
		// be above 0.95 just before the switch.
		while (Application.loadedLevel == 0) {
			last = Alpha;
			Host.Run (1);
		}
		Assert.True (last > 0.95f);
		Assert.Equal (1f, Alpha);
		Host.Run (1);
		// One frame after the switch the alpha has dropped from 1 to 0.8 (to three decimals), and
		// 30 more frames bring it under 0.02.
		Assert.Equal (0.8f, Alpha, 3);
		Host.Run (30);
		Assert.True (Alpha < 0.02f);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void C11_FullVersion ()
	{
		Map (13, 16);
		CheeseLevel (13);
		Start (0);
		LevelHandler.getHandler ().appendData (16, "levelCompletetion", 0);
		// Clicking the paid room does not zoom in, shows the purchase failure alert and leaves the
		// alpha low.
		Send ("RoomK", "OnClick");
		Assert.Equal (-1, LevelMap.roomPtr);
		Assert.StartsWith ("Purchase Failed", NativeAlert.GetInstance ().lastShown);
		Assert.True (Alpha < 0.1f);
		// SendMessage is called directly, without the 30 frames of Send, so the alpha can be read
		// after exactly one frame: it rises, then falls again within 30 frames without level 16
		// loading.
		GameObject.Find ("Level16").SendMessage ("OnClick");
		Assert.True (InAppPurchaseManager.GetInstance ().purchaseStarted);
		Host.Run (1);
		Assert.True (Alpha > 0.1f);
		Host.Run (30);
		Assert.True (Alpha < 0.1f);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (0, Data (16, "levelRestarts"));

		PurchaseHandler.GetInstance ().ForceToBuyTheApp ();
		Host.Run (1);
		float dim = Alpha;
		PurchaseHandler.GetInstance ().InApp.OnPurchaseSuccessfull ("buy");
		Assert.StartsWith ("Purchase successfull", NativeAlert.GetInstance ().lastShown);
		Host.Run (1);
		// One frame after a successful purchase the alpha is below dim by at least 0.01 but still
		// above 0.01.
		Assert.InRange (Alpha, 0.01f, dim - 0.01f);
		Host.Run (30);
		PurchaseHandler.GetInstance ().InApp.OnPurchaseRestored ("buy");
		Assert.StartsWith ("Restore successfull", NativeAlert.GetInstance ().lastShown);
		// Cleared so the next check sees an alert shown by RestorePurchase itself, not the restore
		// alert left from just before.
		NativeAlert.GetInstance ().lastShown = null;
		PurchaseHandler.GetInstance ().RestorePurchase ();
		Host.Run (5);
		Assert.StartsWith ("Purchase Failed", NativeAlert.GetInstance ().lastShown);

		Send ("RoomZ", "OnClick");
		Assert.Equal (3, LevelMap.roomPtr);
		Send ("Level13", "OnClick");
		Assert.Equal (13, Application.loadedLevel);
		Assert.Empty (Host.exceptions);
	}

	static void Pinch (float step, int frames)
	{
		for (int i = 0; i < frames; i++) {
			// Two touches on y = 400 move by step each per frame: at frame i they sit at 100 -
			// step x i and 900 + step x i, 800 + 2 x step x i apart (step 10, i = 3: 70 and 930,
			// 860 apart); a negative step brings them together.
			Host.SetTouches (new Touch { position = new Vector2 (100 - step * i, 400), deltaPosition = new Vector2 (-step, 0) },
				new Touch { position = new Vector2 (900 + step * i, 400), deltaPosition = new Vector2 (step, 0) });
			Host.Run (1);
		}
		Host.SetTouches ();
	}

	[Fact]
	public void C12_Cameras ()
	{
		Scene (0, () => {
			GameObject cam = Camera.main.gameObject;
			cam.GetComponent<Camera2D> ().scrollbar = new GameObject ("Scroll").AddComponent<tk2dUIScrollbar> ();
			Part (cam, "Upper Right");
			new GameObject ("Panel").AddComponent<SubCamera> ().upperRight = true;
			new GameObject ("Badge").AddComponent<CameraIndependent> ();
			GameObject pin = Part (cam, "Pin");
			pin.transform.position = new Vector3 (100, 100, 0);
			pin.AddComponent<CameraCollider> ();
			new GameObject ("RoomZ").AddComponent<RoomSelectObject> ().roomId = 3;
		});
		Start (0);
		Camera2D c = Camera2D.lastCamera;
		Transform parent = c.cameraParent;
		tk2dUIScrollbar bar = c.scrollbar;
		// Spreading the touches for 104 frames should bring zoom from 1536 to 500, and pinching
		// them together for 14 frames back up to 668, with orthographicSize following zoom.
		Assert.Equal (1536, Camera.main.orthographicSize);
		Pinch (10, 104);
		Assert.Equal (500, c.zoom);
		Pinch (-12, 14);
		Assert.Equal (668, c.zoom, 2);
		Assert.Equal (668, Camera.main.orthographicSize, 2);
		// Badge's scale follows the zoom relative to 768: 668 / 768 is about 0.870.
		Assert.Equal (668 / 768f, GameObject.Find ("Badge").transform.localScale.x, 3);
		Host.Run (60);
		Assert.Equal (868, parent.position.y, 1);

		Drag (new Vector3 (1500, 800, 0), new Vector3 (500, 800, 0));
		// 668 x 4/3, about 890.7, is the half-width of the view at orthographic size 668 on the
		// 1024 by 768 screen; the drags should stop the camera parent that far in from x = 2048
		// (about 1157.3) and from x = 0.
		Assert.Equal (2048 - 668 * 4 / 3f, parent.position.x, 1);
		Drag (new Vector3 (500, 800, 0), new Vector3 (1500, 800, 0));
		Assert.Equal (668 * 4 / 3f, parent.position.x, 1);
		// Pin, which carries a CameraCollider, must keep its world position (100, 100) while the
		// camera moves.
		Assert.True (Vector3.Distance (new Vector3 (100, 100, 0), GameObject.Find ("Pin").transform.position) < 0.01f);

		Key (KeyCode.UpArrow, 5);
		Host.Run (60);
		float y = parent.position.y;
		// Holding Up for 5 frames lowers the parent's y from 868 into 669 to 860 and moves the
		// scrollbar off 0; Down then raises y again, but not back to 868.
		Assert.InRange (y, 669, 860);
		Assert.InRange (bar.Value, 0.1f, 0.99f);
		Key (KeyCode.DownArrow, 2);
		Host.Run (60);
		Assert.InRange (parent.position.y, y + 1, 867);
		Host.SetAxis ("Mouse ScrollWheel", -1);
		Host.Run (1);
		Host.SetAxis ("Mouse ScrollWheel", 0);
		Host.Run (60);
		// One wheel step down brings y to 668 with the scrollbar at 1, and setting the scrollbar
		// to 0 brings y back to 868, so bar values 1 and 0 match y 668 and 868.
		Assert.Equal (668, parent.position.y, 1);
		Assert.Equal (1, bar.Value, 3);
		bar.Value = 0;
		Host.Run (60);
		Assert.Equal (868, parent.position.y, 0);

		Transform panel = GameObject.Find ("Panel").transform;
		// The Panel starts at local x -275, slides out to 3100 to 3200 once the room is zoomed in,
		// and Escape brings it back within 10 units of -275.
		Assert.Equal (-275, panel.localPosition.x, 1);
		Send ("RoomZ", "OnClick");
		Host.Run (30);
		Assert.InRange (panel.localPosition.x, 3100, 3200);
		Key (KeyCode.Escape);
		Host.Run (60);
		Assert.InRange (panel.localPosition.x, -275, -265);
		Assert.Empty (Host.exceptions);
	}
}
