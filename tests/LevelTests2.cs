/*
 * Integration tests for a series of levels. Each test builds a level's objects in code inside the
 * builder passed to Play, which also loads the level number and runs a few steps. The test then
 * drives input through taps, drags, clicks, SendMessage calls and direct field writes, and checks
 * the resulting objects, the values LevelHandler stores for the level, and that Host.exceptions
 * stays empty. Randomised levels set Random.seed before Play so their layouts repeat between runs.
 * Every test calls Play before it looks objects up or sends input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class LevelTests2 : GameTest
{
	/// <summary>
	/// Parents the object before assigning localPosition, so x, y and z are offsets from the
	/// parent; with no parent they are world coordinates. z comes last so that flat layouts can
	/// leave it out.
	/// </summary>
	static GameObject Go (string name, float x = 0, float y = 0, GameObject parent = null, float z = 0)
	{
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	/// <summary>
	/// Runs the optional setter right after AddComponent and before returning. Because of this,
	/// builders can capture a for-loop variable in the setter and still see that iteration's value.
	/// </summary>
	static T Add<T> (GameObject go, Action<T> set = null) where T : Component
	{
		T c = go.AddComponent<T> ();
		if (set != null) set (c);
		return c;
	}

	/// <summary>
	/// Hands the builder to Scene, then loads the level and runs three steps before the test's own
	/// checks start.
	/// </summary>
	static void Play (int level, Action objects)
	{
		Scene (level, objects);
		Host.LoadLevel (level);
		Host.Run (3);
	}

	/// <summary>
	/// Presses and releases in separate Run(1) steps, so the down state and the up state each last
	/// for a whole step.
	/// </summary>
	static void Tap (Vector3 world)
	{
		Host.MouseAt (world);
		Host.SetMouseButton (0, true);
		Host.Run (1);
		Host.SetMouseButton (0, false);
		Host.Run (1);
	}

	/// <summary>
	/// Checks done before each Host.Frame and stops at the first true result. If done is already
	/// true, no frame runs. Reaching the frame limit does not fail the test, so the asserts that
	/// follow must catch a timeout.
	/// </summary>
	static void Until (Func<bool> done, int frames = 3000)
	{
		for (int i = 0; i < frames && !done (); i++) Host.Frame ();
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so Assert.Null(Find(x)) passes whether x was
	/// destroyed or only deactivated.
	/// </summary>
	static GameObject Find (string name) { return GameObject.Find (name); }

	/// <summary>
	/// Writes a non-public instance field through reflection. GetField returns null for a name it
	/// cannot find, and the SetValue call then throws NullReferenceException.
	/// </summary>
	static void Set (object o, string field, object value)
	{
		o.GetType ().GetField (field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue (o, value);
	}

	[Fact]
	public void L16_CopyPainting ()
	{
		// The picture has two parts 400 apart whose targetColor is 2 + 2 * i, which gives 2 and 4.
		// Each brush sits at x = 200 * c, so brush 2 is at 400 and brush 4 is at 800, both at y
		// 200 and z -5.
		Play (32, () => {
			GameObject pic = Go ("pic"), parts = Go ("Parts", 0, 0, pic);
			parts.AddComponent<PartManager> ();
			for (int i = 0; i < 2; i++) {
				GameObject p = Go ("part" + i, i * 400, 0, parts);
				p.tag = "container";
				Sprite (p, 200, 200);
				p.AddComponent<PaintPart> ().targetColor = 2 + 2 * i;
			}
			Host.Prefab (pic);
			GameObject s1 = Go ("scene1"), s2 = Go ("scene2");
			GameObject paper = Go ("paper");
			// The clip is registered under the name PaperAnimIn so that it can be looked up by
			// that name.
			paper.AddComponent<Animation> ().AddClip (new AnimationClip ("PaperAnimIn", 0.5f), "PaperAnimIn");
			Add<Level32Logic> (Go ("logic"), l => {
				l.pictures = new[] { pic };
				l.imageTV = Go ("tv", 400, 1000, s1);
				l.imagePaint = Go ("paint", 800, 600, s2);
				l.scene1 = s1;
				l.scene2 = s2;
				l.paper = paper;
				l.cheese = Go ("cheese");
				l.cheese.SetActive (false);
				l.warningSound = l.cheese.AddComponent<AudioSource> ();
				l.cheerSound = l.warningSound;
				l.timer = Go ("timer").AddComponent<tk2dTextMesh> ();
			});
			// scene2 is deactivated only after the logic has taken its reference, because the
			// helper Find cannot see inactive objects.
			s2.SetActive (false);
			foreach (int c in new[] { 2, 4 }) {
				Sprite (Go ("brush" + c, 200 * c, 200, null, -5), 60, 200);
				Find ("brush" + c).AddComponent<Nastroj> ();
			}
		});
		// After 300 steps scene1 must be gone and scene2 shown. Every painted part inside paint
		// starts at CurrentColor -1.
		Host.Run (300);
		Assert.True (Find ("scene2").activeSelf);
		Assert.Null (Find ("scene1"));
		PaintPart[] parts = Find ("paint").GetComponentsInChildren<PaintPart> ();
		Assert.All (parts, p => Assert.Equal (-1, p.CurrentColor));
		// Brush 2 is dragged onto both parts, which makes both colours 2. That matches only part
		// 0's target of 2, so the cheese must still be missing.
		Drag (new Vector3 (400, 200), new Vector3 (800, 600));
		Host.Run (120);
		Drag (new Vector3 (400, 200), new Vector3 (1200, 600));
		Host.Run (120);
		Assert.Equal (new[] { 2, 2 }, parts.Select (p => p.CurrentColor));
		Assert.Null (Find ("cheese"));
		// Brush 4 on the second part completes the targets 2 and 4. The cheese then appears and
		// scene2 is removed.
		Drag (new Vector3 (800, 200), new Vector3 (1200, 600));
		Host.Run (120);
		Assert.True (Find ("cheese").activeSelf);
		Assert.Null (Find ("scene2"));
		// The paper clone's x is compared to two decimal places.
		Assert.Equal (417.973f, Find ("paper(Clone)").transform.position.x, 2);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L17_LightPanels ()
	{
		// Switch i sits at x 600 + 400 * i and sets "light" + i to 1 through OnClickAnimation.
		// Panel 0 lists pointer 0 only, and panel 1 lists pointers 0 and 1.
		Play (35, () => {
			ImageScript img = Add<ImageScript> (Go ("image"), m => m.cheese = Go ("cheese"));
			img.cheese.SetActive (false);
			for (int i = 0; i < 2; i++) {
				GameObject sw = Go ("switch" + i, 600 + 400 * i, 400);
				Sprite (sw, 100, 100);
				sw.AddComponent<Animation> ().AddClip (new AnimationClip ("press", 0.1f), "press");
				// The setter runs inside Add during this iteration, so capturing i gives "light0"
				// and then "light1".
				Add<OnClickAnimation> (sw, o => { o.enableReq0 = false; o.repeatable = true; o.modName0 = "light" + i; o.modValue0 = 1; });
				Add<L35Pallete> (Go ("panel" + i), p => { p.imageScript = img; p.pointers = i == 0 ? new[] { 0 } : new[] { 0, 1 }; });
			}
		});
		Func<int, bool> turned = i => Find ("panel" + i).GetComponent<L35Pallete> ().TurnValue;
		// Switch 1 at x 1000 turns panel 1 only. Switch 0 at 600 then swaps both panels, and
		// light0 reads 0 afterwards. A second press of switch 1 shows the cheese and stores cheese
		// = 1.
		Click (new Vector3 (1000, 400));
		Host.Run (20);
		Assert.False (turned (0));
		Assert.True (turned (1));
		Assert.Null (Find ("cheese"));
		Click (new Vector3 (600, 400));
		Host.Run (20);
		Assert.True (turned (0));
		Assert.False (turned (1));
		Assert.Equal (0, LevelHandler.getHandler ().getLevelData (35, "light0"));
		Click (new Vector3 (1000, 400));
		Host.Run (20);
		Assert.True (Find ("cheese").activeSelf);
		Assert.Equal (1, LevelHandler.getHandler ().getLevelData (35, "cheese"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L18_BunnyAndCarrot ()
	{
		// Bunny0 loops. The carrot is a child of the bunny, and its Nastroj starts disabled.
		Play (38, () => {
			GameObject bunny = Go ("bunny", 800, 600);
			Animation a = bunny.AddComponent<Animation> ();
			a.AddClip (new AnimationClip ("Bunny0", 2), "Bunny0");
			a.AddClip (new AnimationClip ("bunnyScared", 1), "bunnyScared");
			a ["Bunny0"].wrapMode = WrapMode.Loop;
			bunny.AddComponent<AudioSource> ();
			GameObject carrot = Go ("carrot", 20, 50, bunny);
			Sprite (carrot, 50, 120);
			carrot.AddComponent<Nastroj> ().enabled = false;
			bunny.AddComponent<BunnyScript> ().carrot = carrot.transform;
		});
		GameObject b = Find ("bunny");
		b.animation.Play ("Bunny0");
		Host.Run (5);
		// A click 5 steps after Bunny0 starts leaves bunnyState at 0. A click 35 steps in sets
		// state 1 and plays bunnyScared with sound. Thirty steps after that, state 2 has detached
		// the carrot and enabled its Nastroj.
		b.SendMessage ("OnBunnyClick");
		Assert.Equal (0, LevelHandler.getHandler ().getLevelData (38, "bunnyState"));
		Host.Run (30);
		b.SendMessage ("OnBunnyClick");
		Assert.Equal (1, LevelHandler.getHandler ().getLevelData (38, "bunnyState"));
		Assert.True (b.animation.IsPlaying ("bunnyScared"));
		Assert.True (b.audio.isPlaying);
		Host.Run (30);
		Assert.Equal (2, LevelHandler.getHandler ().getLevelData (38, "bunnyState"));
		GameObject c = Find ("carrot");
		Assert.Null (c.transform.parent);
		Assert.True (c.GetComponent<Nastroj> ().enabled);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L19_ChristmasGifts ()
	{
		Play (40, () => {
			GameObject overlay = Go ("overlay"), gifts = Go ("gifts");
			overlay.SetActive (false);
			// socks starts as an empty array of four and is filled by the sock loop below.
			GiftManager m = Add<GiftManager> (Go ("manager"), g => g.socks = new XmasSockContainer[4]);
			m.sounds = Enumerable.Range (0, 8).Select (i => Add<AudioSource> (Go ("sound" + i), a => a.clip = new AudioClip ("s", 1))).ToArray ();
			for (int i = 0; i < 8; i++) {
				GameObject g = Go ("Gift", 200 + 200 * i, 300, gifts);
				Sprite (g, 100, 100);
				g.AddComponent<Animation> ().AddClip (new AnimationClip ("open", 1), "open");
				// unactiveWhenActive refers to the overlay object, which starts inactive.
				Add<GiftScript> (g, s => { s.nastroj = g.AddComponent<Nastroj> (); s.unactiveWhenActive = overlay; });
			}
			for (int i = 0; i < 4; i++) {
				GameObject sock = Go ("sock" + i, 400 + 400 * i, 1000);
				sock.tag = "container";
				Sprite (sock, 150, 200);
				// Sock i looks for sounds 2i and 2i + 1, so a gift with soundType s belongs in
				// sock s / 2. For example, sound 5 goes to sock 2.
				m.socks [i] = Add<XmasSockContainer> (sock, x => x.lookingForSounds = new[] { 2 * i, 2 * i + 1 });
			}
		});
		GiftScript[] all = Find ("gifts").GetComponentsInChildren<GiftScript> ();
		// Eight distinct sound types across eight gifts means each gift got a different sound.
		Assert.Equal (8, all.Select (g => g.soundType).Distinct ().Count ());
		GiftManager gm = Find ("manager").GetComponent<GiftManager> ();
		// onUp sent ten steps after onDown leaves neither the animation nor the gift's sound
		// running 30 steps later. An immediate onDown/onUp starts the animation at once and the
		// sound within 30 steps.
		all [0].SendMessage ("onDown");
		Host.Run (10);
		all [0].SendMessage ("onUp");
		Host.Run (30);
		Assert.False (all [0].animation.isPlaying || gm.sounds [all [0].soundType].isPlaying);
		all [0].SendMessage ("onDown");
		all [0].SendMessage ("onUp");
		Assert.True (all [0].animation.isPlaying);
		Host.Run (30);
		Assert.True (gm.sounds [all [0].soundType].isPlaying);
		Vector3 home = all [0].transform.position;
		// Picks the sock after the correct one, wrapping around. For example, s = 7 gives (3 + 1)
		// % 4 = 0.
		int wrong = (all [0].soundType / 2 + 1) % 4;
		Drag (home, new Vector3 (400 + 400 * wrong, 1000));
		Host.Run (150);
		// A gift dropped in the wrong sock is not counted there and is back at its start position
		// after 150 steps.
		Assert.Equal (0, gm.socks [wrong].giftsIn);
		Assert.Equal (home, all [0].transform.position);
		foreach (GiftScript g in all) {
			Drag (g.transform.position, new Vector3 (400 + 400 * (g.soundType / 2), 1000));
			Host.Run (120);
			// g == null uses Unity's equality, which is true for a destroyed object. Each gift
			// dropped in its own sock must be gone.
			Assert.True (g == null);
		}
		Assert.Equal (1, LevelHandler.getHandler ().getLevelData (40, "cheeseGift"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L20_FireworksLetters ()
	{
		Random.seed = 3;
		Play (42, () => {
			Add<XTextManager> (Go ("text"), x => {
				// There are five booms, one per rocket colorId 0 to 4, and each starts inactive
				// with its own AudioSource.
				x.booms = Enumerable.Range (0, 5).Select (i => Go ("boom" + i)).ToArray ();
				x.boomSounds = x.booms.Select (b => b.AddComponent<AudioSource> ()).ToArray ();
				foreach (GameObject b in x.booms) b.SetActive (false);
			});
			GameObject text = Go ("letters");
			for (int i = 0; i < 10; i++) Go ("letter", 100 * i, 1200, text).AddComponent<tk2dTextMesh> ().gameObject.AddComponent<XChar> ();
			for (int i = 0; i < 5; i++) {
				GameObject r = Go ("rocket" + i, 300 * i, 200);
				r.AddComponent<RocketScript> ().colorId = i;
				r.AddComponent<AudioSource> ();
				Go ("emitter", 0, 0, r);
			}
		});
		XChar[] letters = Find ("letters").GetComponentsInChildren<XChar> ();
		// All ten letters start fully transparent.
		Assert.All (letters, l => Assert.Equal (0, l.text.color.a));
		// Rocket 0 starts at y 200. Fifty steps after launch its child emitter (found by path) is
		// active and it has risen above 300.
		Find ("rocket0").SendMessage ("launchRocket");
		Host.Run (50);
		Assert.True (Find ("rocket0/emitter").activeSelf);
		Assert.True (Find ("rocket0").transform.position.y > 300);
		// A hundred steps later the rocket is gone, boom 0 is shown and some letter is visible,
		// but the cheese value is still 0.
		Host.Run (100);
		Assert.Null (Find ("rocket0"));
		Assert.True (Find ("boom0").activeSelf);
		Assert.Contains (letters, l => l.visible);
		Assert.Equal (0, LevelHandler.getHandler ().getLevelData (42, "cheese"));
		Host.Run (150);
		Assert.Null (Find ("boom0"));
		// Once boom 0 is gone, a letter is visible with alpha above 0.9 exactly when its color is
		// green.
		Assert.All (letters, l => Assert.Equal (l.color == Color.green, l.visible && l.text.color.a > 0.9f));
		// Launching the other four rockets makes every letter visible and sets cheese to 1.
		for (int i = 1; i < 5; i++) Find ("rocket" + i).SendMessage ("launchRocket");
		Host.Run (150);
		Assert.All (letters, l => Assert.True (l.visible));
		Assert.Equal (1, LevelHandler.getHandler ().getLevelData (42, "cheese"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L21_KnightChess ()
	{
		Random.seed = 5;
		Play (34, () => {
			GameObject board = Go ("board", 200, 200), field = Go ("field"), pawn = Go ("pawn"), horse = Go ("horse");
			FieldManager fm = board.AddComponent<FieldManager> ();
			Sprite (field, 236, 236);
			field.AddComponent<FieldScript> ().fieldManager = fm;
			pawn.AddComponent<FieldObject> ();
			// Gives the horse object a _type of 1, so that FieldObject.Type is 1 for the knight
			// and 0 for pawns.
			Set (horse.AddComponent<FieldObject> (), "_type", 1);
			foreach (GameObject t in new[] { field, pawn, horse }) t.SetActive (false);
			fm.fieldPrefab = field;
			fm.pawnPrefab = pawn;
			fm.horsePrefab = horse;
			fm.Width = fm.Height = 5;
			fm.arrow = Go ("arrow").AddComponent<ArrowScript> ();
			fm.arrowTransform = Go ("arrowTip").transform;
			fm.victory = Add<AudioSource> (board, a => a.clip = new AudioClip ("v", 1));
		});
		Host.Run (2);
		GameObject b = Find ("board");
		FieldScript[] fields = b.GetComponentsInChildren<FieldScript> ();
		Func<FieldObject[]> units = () => b.GetComponentsInChildren<FieldObject> ();
		Func<FieldObject> knight = () => units ().Single (u => u.Type == 1);
		// Only pawns with X below 5 are counted, so any pawn with X of 5 or more is left out.
		Func<int> pawns = () => units ().Count (u => u.Type == 0 && u.X < 5);
		// blue holds the fields whose sprite colour is blue. A pawn must stand on blue[0], and
		// after 110 steps the arrow tip sits over blue[0] to one decimal place.
		FieldScript[] blue = fields.Where (f => f.GetComponent<tk2dSprite> ().color == Color.blue).ToArray ();
		Assert.Equal (7, pawns ());
		Assert.Contains (units (), u => u.Type == 0 && u.X == blue [0].X && u.Y == blue [0].Y);
		Host.Run (110);
		Assert.Equal (blue [0].transform.position.x, Find ("arrowTip").transform.position.x, 1);
		Assert.Equal (blue [0].transform.position.y, Find ("arrowTip").transform.position.y, 1);
		Vector3 start = knight ().transform.position;
		// Clicking the last blue field leaves the knight in place. Clicking blue[0] removes the
		// arrow and takes one of the seven pawns.
		Click (blue [blue.Length - 1].transform.position);
		Assert.Equal (start, knight ().transform.position);
		Click (blue [0].transform.position);
		Assert.Null (Find ("arrow"));
		Assert.Equal (6, pawns ());
		// These are the eight knight moves as column and row offsets.
		int[] dx = { 1, 2, 2, 1, -1, -2, -2, -1 }, dy = { 2, 1, -1, -2, -2, -1, 1, 2 };
		// The loop allows at most 40 moves. Each click must land the knight on the chosen cell.
		for (int moves = 0; pawns () > 0 && moves < 40; moves++) {
			// A cell is encoded as X * 5 + Y and decoded with / 5 and % 5. For example, (3, 1)
			// becomes 16, and 16 decodes back to 3 and 1.
			int from = knight ().X * 5 + knight ().Y, goal = -1;
			var prev = new Dictionary<int, int> { { from, -1 } };
			var queue = new Queue<int> (prev.Keys);
			// Breadth-first search over knight moves stops at the first pawn cell it dequeues,
			// which is the nearest pawn in moves. prev records each cell's predecessor. If no pawn
			// can be reached, the queue empties and Dequeue throws, which fails the test.
			while (goal < 0) {
				int c = queue.Dequeue ();
				if (c != from && units ().Any (u => u.Type == 0 && u.X * 5 + u.Y == c)) goal = c;
				for (int k = 0; k < 8; k++) {
					int x = c / 5 + dx [k], y = c % 5 + dy [k];
					if (x >= 0 && y >= 0 && x < 5 && y < 5 && !prev.ContainsKey (x * 5 + y)) {
						prev [x * 5 + y] = c;
						queue.Enqueue (x * 5 + y);
					}
				}
			}
			while (prev [goal] != from) goal = prev [goal];
			Click (fields.Single (f => f.X * 5 + f.Y == goal).transform.position);
			Assert.Equal (goal, knight ().X * 5 + knight ().Y);
		}
		Assert.Equal (0, pawns ());
		// With every pawn taken, the victory sound plays. The board is gone after 110 more steps,
		// and screen is stored as 9.
		Assert.True (b.GetComponent<AudioSource> ().isPlaying);
		Host.Run (110);
		Assert.Null (Find ("board"));
		Assert.Equal (9, LevelHandler.getHandler ().getLevelData (34, "screen"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L22_PexesoAgainstComputer ()
	{
		Random.seed = 7;
		Play (41, () => {
			GameObject card = Go ("card"), board = Go ("board", 200, 100);
			// The card sprite gets a back named pexeso and faces p1 to p12.
			Sprite (card, 200, 200, new[] { "pexeso" }.Concat (Enumerable.Range (1, 12).Select (i => "p" + i)).ToArray ());
			PexesoController pc = Add<PexesoController> (board, c => {
				c.prefab = card;
				c.cheese = Go ("cheese");
				c.AIScoreText = Go ("ai").AddComponent<tk2dTextMesh> ();
				c.PlayerScoreText = Go ("player").AddComponent<tk2dTextMesh> ();
			});
			card.AddComponent<PexesoUnit> ().controller = pc;
			card.SetActive (false);
			pc.cheese.SetActive (false);
			Go ("ai").AddComponent<PexesoAI> ().controller = pc;
		});
		PexesoController game = Find ("board").GetComponent<PexesoController> ();
		bool lose = true;
		int frames = 0;
		// frames is shared by every call, so all phases together get at most 40,000 frames. On the
		// player's turn, when no card is face up, the helper clicks the first card and then a
		// second one. If lose is true the second card is of a different type, and if lose is false
		// it is the matching card. If no such card exists, any other card is used.
		Action<Func<bool>> until = done => {
			for (; !done () && frames < 40000; frames++) {
				if (game.isMyTurn && game.Pexesos.Count > 0 && !game.Pexesos.Any (p => p.Revealed)) {
					PexesoUnit a = game.Pexesos [0];
					PexesoUnit b = game.Pexesos.FirstOrDefault (p => p != a && (p.Type == a.Type) != lose) ?? game.Pexesos.First (p => p != a);
					a.SendMessage ("OnClick");
					b.SendMessage ("OnClick");
					// The first card clicked must show the face named p followed by its Type.
					Assert.Equal ("p" + a.Type, a.GetComponent<tk2dSprite> ().GetCurrentSpriteDef ().name);
				}
				Host.Frame ();
			}
		};
		// Twenty-four cards over twelve distinct types.
		Assert.Equal (24, game.Pexesos.Select (p => p.Type).Distinct ().Count () * 2);
		// The game is first played down to two cards while losing every pair, then until a full
		// deal of 24 is back. At that point there is no cheese and the AI score shows 0.
		until (() => game.Pexesos.Count == 2);
		until (() => game.Pexesos.Count == 24);
		Assert.Null (Find ("cheese"));
		Assert.Equal ("0", Find ("ai").GetComponent<tk2dTextMesh> ().text);
		// The next game is played by matching every pair, until the cheese appears. The player
		// must then outscore the AI, and no cards are left.
		lose = false;
		until (() => Find ("cheese") != null);
		Assert.True (int.Parse (Find ("player").GetComponent<tk2dTextMesh> ().text) > int.Parse (Find ("ai").GetComponent<tk2dTextMesh> ().text));
		Assert.Empty (game.Pexesos);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L23_PianoLock ()
	{
		Play (33, () => {
			GameObject scene = Go ("scene"), note = Go ("note");
			// The zoom clip lasts 2 seconds and calls PauseAnimation at 1 second.
			scene.AddComponent<Animation> ().AddClip (new AnimationClip ("zoom", 2) { events = { new AnimationEvent { time = 1, functionName = "PauseAnimation" } } }, "zoom");
			Sprite (note, 40, 40, "n", "n1", "n2");
			note.AddComponent<Animation> ().AddClip (new AnimationClip ("fly", 1), "fly");
			note.tag = "note";
			// The note template is inactive, so FindGameObjectsWithTag, which returns only active
			// objects, does not count it.
			note.SetActive (false);
			PianoLogic logic = Add<PianoLogic> (Go ("piano"), l => {
				l.sceneAnimControl = scene.AddComponent<AnimationController> ();
				l.closedPiano = Go ("closed");
				l.openedPiano = Go ("opened");
				l.openedPiano.SetActive (false);
				l.notePrefab = note;
				l.sequence = new[] { "C", "E", "G" };
			});
			// The colliders sit on children of book and of each key, at z -10.
			Add<BoxCollider> (Go ("Book", 0, 0, Go ("book", 1400, 900, null, -10)), c => c.size = new Vector3 (200, 200, 1));
			string[] notes = { "C", "D", "E", "F", "G" };
			for (int i = 0; i < 5; i++) {
				GameObject key = Go ("key" + notes [i], 400 + 150 * i, 400, null, -10);
				Add<PianoKey> (key, k => { k.note = notes [i]; k.pianoLogic = logic; });
				Add<BoxCollider> (Go ("Key" + notes [i], 0, 0, key), c => c.size = new Vector3 (100, 300, 1));
			}
		});
		AnimationController zoom = Find ("scene").GetComponent<AnimationController> ();
		// Tapping the book pauses the zoom midway while it still counts as playing. A two-step
		// press with the mouse still at the book lets it finish and stop, and another tap pauses
		// it again.
		Tap (new Vector3 (1400, 900));
		Host.Run (60);
		Assert.True (zoom.paused);
		Assert.True (zoom.animation.isPlaying);
		Host.SetMouseButton (0, true);
		Host.Run (2);
		Host.SetMouseButton (0, false);
		Host.Run (60);
		Assert.False (zoom.paused || zoom.animation.isPlaying);
		Tap (new Vector3 (1400, 900));
		Host.Run (60);
		Assert.True (zoom.paused);
		// Key n is at x 400 + 150 times its index in CDEFG, so C is at 400, E at 700 and G at
		// 1000.
		Func<string, Vector3> key = n => new Vector3 (400 + 150 * "CDEFG".IndexOf (n), 400);
		Tap (key ("C"));
		Tap (key ("E"));
		// C and E make two notes. After a 150-step pause, G still leaves the count at two.
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("note").Length);
		Host.Run (150);
		Tap (key ("G"));
		Assert.Equal (2, GameObject.FindGameObjectsWithTag ("note").Length);
		// C, E and G played 25 steps apart bring the count to five. This matches the sequence, so
		// the closed piano is removed, the open one is shown and the zoom resumes.
		foreach (string n in new[] { "C", "E", "G" }) {
			Tap (key (n));
			Host.Run (25);
		}
		Assert.Equal (5, GameObject.FindGameObjectsWithTag ("note").Length);
		Assert.Null (Find ("closed"));
		Assert.True (Find ("opened").activeSelf);
		Assert.False (zoom.paused);
		Host.Run (50);
		Assert.False (zoom.animation.isPlaying);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L24_Jigsaw ()
	{
		Random.seed = 11;
		Play (41, () => {
			GameObject piece = Go ("piece"), board = Go ("board", 300, 100);
			piece.AddComponent<MeshFilter> ();
			piece.AddComponent<MeshRenderer> ();
			piece.AddComponent<PuzzleScript> ();
			Host.Prefab (piece);
			Add<PuzzleManager> (board, m => {
				m._gen = Add<PuzzleGeneratorScript> (board, g => g.PuzzlePrefab = piece);
				m.objectToUnlock = Go ("reward");
				m.objectToUnlock.SetActive (false);
			});
		});
		PuzzleManager pm = Find ("board").GetComponent<PuzzleManager> ();
		PuzzleScript[] map = pm._gen.map;
		// Sixty-four pieces are expected, with between 10 and 36 out of place. Index 2 * 8 + 3 =
		// 19 is checked against a fixed target position.
		Assert.Equal (64, map.Length);
		Assert.InRange (map.Count (p => !p.InPosition), 10, 36);
		Assert.Equal (new Vector2 (975, 446), (Vector2)map [2 * 8 + 3]._position);
		// Each pass grabs the first loose piece, and at most 40 passes run.
		for (int n = 0; n < 40 && map.Any (p => !p.InPosition); n++) {
			PuzzleScript loose = map.First (p => !p.InPosition);
			Host.MouseAt (loose.transform.position);
			Host.SetMouseButton (0, true);
			Host.Run (1);
			PuzzleScript held = pm.pick;
			Assert.False (held.InPosition);
			for (int i = 1; i <= 5; i++) {
				// The start point is read again each step as the held piece follows the mouse. The
				// last step uses t = 1, so the mouse ends exactly on _position, and the piece must
				// be in position with the same x.
				Host.MouseAt (Vector3.Lerp (loose.transform.position, held._position, i / 5f));
				Host.Run (1);
			}
			Assert.True (held.InPosition);
			Assert.Equal (held._position.x, held.transform.position.x);
			Host.SetMouseButton (0, false);
			Host.Run (1);
		}
		// Once all pieces are placed, finished is set and the reward is shown. The board is gone
		// 40 steps later.
		Assert.True (pm.finished);
		Assert.True (Find ("reward").activeSelf);
		Host.Run (40);
		Assert.Null (Find ("board"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L25_LightWiring ()
	{
		Random.seed = 13;
		Play (41, () => {
			GameObject bulb = Go ("bulb");
			Sprite (bulb, 200, 200, "light bulb", "light bulb2");
			for (int i = 0; i < 6; i++) Go ("wire" + i, 0, 0, bulb).AddComponent<MeshRenderer> ();
			bulb.AddComponent<Bulb> ();
			Host.Prefab (bulb);
			GameObject game = Go ("game", 100, 100);
			BulbMinigame g = Add<BulbMinigame> (game, m => {
				m.exampleObject = bulb;
				m.success = game.AddComponent<Animation> ();
				m.success.AddClip (new AnimationClip ("lit", 1), "lit");
				m.darkness = Sprite (Go ("darkness"), 10, 10);
				m.objectToUnlock = Go ("cheese");
				m.objectToLock = Go ("cover");
				// The source bulb is at column 2, row 3.
				m.sourceX = 2;
				m.sourceY = 3;
			});
			g.objectToUnlock.AddComponent<ArrowScript> ().enabled = false;
			g.objectToUnlock.SetActive (false);
		});
		BulbMinigame g = Find ("game").GetComponent<BulbMinigame> ();
		// Index i maps to column i % 5 and row i / 5, giving 5 columns by 6 rows. For example, i =
		// 17 gives (2, 3), the source.
		Bulb[] bulbs = Enumerable.Range (0, 30).Select (i => g.GetBulb (i % 5, i / 5)).ToArray ();
		Assert.Contains (bulbs, b => !b.energy);
		Assert.True (g.GetBulb (2, 3).energy);
		// The lit source shows the frame named light bulb2.
		Assert.Equal ("light bulb2", g.GetBulb (2, 3).GetComponent<tk2dSprite> ().GetCurrentSpriteDef ().name);
		foreach (Bulb b in bulbs)
			for (int n = 0; n < 6 && b.rot != 0; n++) Click (b.transform.position);
		Assert.All (bulbs, b => Assert.True (b.energy));
		Assert.Equal (0.9f, g.darkness.color.a, 3);
		Assert.True (g.success.isPlaying);
		// The cover is removed 65 steps after the win, and the cheese's ArrowScript is enabled.
		Assert.True (Find ("cover").activeSelf);
		Host.Run (65);
		Assert.Null (Find ("cover"));
		Assert.True (Find ("cheese").GetComponent<ArrowScript> ().enabled);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L26_BulbRotation ()
	{
		Random.seed = 17;
		// Each string gives the column digit, then the row digit, then the indices of the visible
		// wires. For example, 051 is column 0, row 5, with wire 1 shown, and it is the one Source.
		string[] bulbs = { "07012345", "051", "1541", "2541", "3540", "36301", "3734", "2714", "1713", "16041", "061", "264" };
		Play (41, () => {
			foreach (string b in bulbs) {
				// x = 300 + 250 * column and y = 200 * row - 800. For example, row 5 gives y 200.
				GameObject go = Go ("Bulb" + b.Substring (0, 2), 300 + 250 * (b [0] - '0'), 200 * (b [1] - '0') - 800);
				Sprite (go, 150, 150, "light bulb", "light bulb2");
				// Wire i's renderer is enabled only if digit i appears after the first two
				// characters.
				for (int i = 0; i < 6; i++) Go ("wire", 0, 0, go).AddComponent<MeshRenderer> ().enabled = b.Substring (2).Contains ((char)('0' + i));
				go.AddComponent<LightBulb> ().Source = b == "051";
			}
			Go ("Darkness").AddComponent<MeshRenderer> ();
			Sprite (Go ("cheese"), 100, 100).gameObject.AddComponent<Predmet> ().enabled = false;
			Sprite (Go ("Bulb", 1800, 1000), 150, 150);
			Go ("engine").AddComponent<BulbEngineScript> ();
		});
		// Checks that sixteen more bulbs, named from column i % 4 and row i / 4, exist after Play.
		// For example, i = 6 gives Bulb21. None of these come from the builder, whose rows are 5
		// to 7.
		Assert.All (Enumerable.Range (0, 16), i => Assert.NotNull (Find ("Bulb" + i % 4 + i / 4)));
		// Skip(1) leaves out Bulb07, which must still show the unlit frame after the win.
		LightBulb[] game = bulbs.Skip (1).Select (b => Find ("Bulb" + b.Substring (0, 2)).GetComponent<LightBulb> ()).ToArray ();
		Host.Run (10);
		Assert.False (LightBulb.finished);
		Assert.True (Find ("Darkness").renderer.enabled);
		foreach (LightBulb b in game)
			for (int n = 0; n < 6 && b.rot != 0 && !LightBulb.finished; n++) Click (b.transform.position);
		Host.Run (10);
		Assert.True (LightBulb.finished);
		Func<string, string> sprite = n => Find (n).GetComponent<tk2dSprite> ().GetCurrentSpriteDef ().name;
		Assert.All (game, b => Assert.Equal ("light bulb2", sprite (b.name)));
		Assert.Equal ("light bulb", sprite ("Bulb07"));
		Assert.False (Find ("Darkness").renderer.enabled);
		Assert.True (Find ("cheese").GetComponent<Predmet> ().enabled);
		// After the level reloads, finished is false again, and one click on Bulb15 advances its
		// rot by one, wrapping at 6.
		Host.LoadLevel (41);
		Host.Run (10);
		LightBulb again = Find ("Bulb15").GetComponent<LightBulb> ();
		int rot = again.rot;
		Click (again.transform.position);
		Assert.Equal ((rot + 1) % 6, again.rot);
		Assert.False (LightBulb.finished);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L27_ShellGame ()
	{
		Random.seed = 19;
		Play (41, () => {
			CanManager m = Go ("manager").AddComponent<CanManager> ();
			// The key starts at x 1425, the same x as can 1 (1200 + 225), which holds the key.
			GameObject key = Go ("key", 1425, 400, null, 1);
			Sprite (key, 80, 40);
			key.AddComponent<Predmet> ();
			for (int i = 0; i < 3; i++) {
				GameObject can = Go ("can" + i, 1200 + 225 * i, 400);
				Sprite (can, 150, 200);
				// Only cans 0 and 1 get an AudioSource.
				if (i < 2) can.AddComponent<AudioSource> ();
				Add<Can> (can, c => { c.canManager = m; c.key = i == 1 ? key : null; });
			}
		});
		CanManager cm = Find ("manager").GetComponent<CanManager> ();
		Can[] cans = Enumerable.Range (0, 3).Select (i => Find ("can" + i).GetComponent<Can> ()).ToArray ();
		Renderer key = Find ("key").renderer;
		Func<Can> keyCan = () => cans.Single (c => c.key != null), wrong = () => cans.First (c => c.key == null);
		// Each round waits for state 2 with the key shown, and a click starts state 3. In state 4
		// the key is hidden, the cans have three distinct x values, and the key lies within 5 of
		// its can. The first round picks a wrong can and the second picks the key's can.
		for (int round = 0; round < 2; round++) {
			Until (() => cm.state == 2);
			Assert.True (key.enabled);
			Click (cans [0].transform.position);
			Assert.Equal (3, cm.state);
			Until (() => cm.state == 4);
			Assert.False (key.enabled);
			Assert.Equal (3, cans.Select (c => c.transform.position.x).Distinct ().Count ());
			Assert.True (Mathf.Abs (keyCan ().transform.position.x - key.transform.position.x) < 5);
			Click ((round == 0 ? wrong () : keyCan ()).transform.position);
		}
		// After the second round the state is 5, and the key is visible with its Predmet enabled.
		Assert.Equal (5, cm.state);
		Assert.True (key.enabled);
		Assert.True (key.GetComponent<Predmet> ().enabled);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L28_Targets ()
	{
		Random.seed = 23;
		Play (41, () => {
			LevelController lc = Go ("range").AddComponent<LevelController> ();
			lc.label = Go ("label").AddComponent<tk2dTextMesh> ();
			for (int i = 0; i < 4; i++) {
				GameObject t = Go ("target" + i, 400 + 300 * i, 600);
				Sprite (t, 150, 150);
				t.AddComponent<Target> ();
				// A null is added for the fourth slot, while target3 becomes the separate cheese
				// target, found before it is deactivated.
				lc.positions.Add (i < 3 ? t : null);
			}
			lc.cheeseTarget = Find ("target3");
			lc.cheeseTarget.SetActive (false);
		});
		tk2dTextMesh label = Find ("label").GetComponent<tk2dTextMesh> ();
		Target[] targets = Enumerable.Range (0, 3).Select (i => Find ("target" + i).GetComponent<Target> ()).ToArray ();
		// Each hit waits until one target is up. Clicking a hidden target leaves the label at the
		// previous count, which is empty before the first hit. Clicking the raised one hides it
		// and sets the label to hit/10.
		for (int hit = 1; hit <= 10; hit++) {
			Until (() => targets.Any (t => t.renderer.enabled));
			Assert.Single (targets, t => t.renderer.enabled);
			Click (targets.First (t => !t.renderer.enabled).transform.position);
			Assert.Equal (hit == 1 ? "" : (hit - 1) + "/10", label.text);
			Target up = targets.Single (t => t.renderer.enabled);
			Click (up.transform.position);
			Assert.False (up.renderer.enabled);
			Assert.Equal (hit + "/10", label.text);
		}
		// After ten hits no regular target stays up, and the cheese target is rendered.
		Host.Run (100);
		Assert.All (targets, t => Assert.False (t.renderer.enabled));
		Assert.True (Find ("target3").renderer.enabled);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L29_Flies ()
	{
		Random.seed = 29;
		Play (29, () => {
			GameObject frog = Go ("frog", 1600, 1200);
			for (int i = 0; i < 2; i++) {
				GameObject fly = Go ("fly" + i, 500 + 1000 * i, 500);
				Go ("blood", 0, 0, fly).AddComponent<MeshRenderer> ().enabled = false;
				Go ("wing0", 0, 0, fly);
				Go ("wing1", 0, 0, fly);
				// Only fly 0 can be dragged, with radius 60, and only it has the frog as its
				// destination.
				if (i == 0) Add<OnDragTranslate> (fly, d => { d.radius = 60; d.colliders = new Collider2D[0]; });
				Add<flyScript> (fly, f => {
					f.audioSource = Add<AudioSource> (fly, a => a.clip = new AudioClip ("buzz", 1));
					f.shouldBeDragTo = i == 0 ? frog : null;
					f.minDistance = 100;
					f.enableReq0 = false;
					f.modName0 = "flyState";
					f.modValue0 = 1;
				});
			}
		});
		Host.Run (20);
		Transform fly0 = Find ("fly0").transform, fly1 = Find ("fly1").transform;
		Assert.True (fly1.GetComponent<AudioSource> ().isPlaying);
		// After 20 steps fly 1 buzzes and has moved away from its start of (1500, 500).
		Assert.NotEqual (new Vector3 (1500, 500), fly1.position);
		// Dropping fly 0 on the frog stores flyState = 1 and parents it under the frog.
		Drag (fly0.position, new Vector3 (1600, 1200));
		Host.Run (5);
		Assert.Equal (1, LevelHandler.getHandler ().getLevelData (29, "flyState"));
		Assert.Equal ("frog", fly0.parent.name);
		// clickAmount is static. The press is held and re-aimed at fly 1 each step until its blood
		// shows, at most 20 steps. Ten must drop to 7.
		CustomMouseManager.clickAmount = 10;
		for (int i = 0; i < 20 && !fly1.Find ("blood").renderer.enabled; i++) {
			Host.MouseAt (fly1.position);
			Host.SetMouseButton (0, true);
			Host.Run (1);
		}
		Host.SetMouseButton (0, false);
		Host.Run (2);
		Assert.True (fly1.Find ("blood").renderer.enabled);
		Assert.Equal (7, CustomMouseManager.clickAmount);
		// A dead fly stays where it is for 50 steps and stops buzzing.
		Vector3 dead = fly1.position;
		Host.Run (50);
		Assert.Equal (dead, fly1.position);
		Assert.False (fly1.GetComponent<AudioSource> ().isPlaying);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L30_PageViewer ()
	{
		// Scene(0) is set up with no builder before Play, and the last click must load level 0.
		Scene (0);
		Play (36, () => {
			GameObject button = Go ("next");
			button.AddComponent<Animation> ().AddClip (new AnimationClip ("turn", 1), "turn");
			Add<ViewNextPageButton> (button, b => b.scenes = Enumerable.Range (0, 3).Select (i => Go ("page" + i)).ToArray ());
			Find ("page1").SetActive (false);
			Find ("page2").SetActive (false);
		});
		GameObject next = Find ("next");
		next.animation.Play ();
		Host.Run (10);
		// For pages 1 and 2, the click must restart turn at time 0, and 10 steps later only that
		// page can be found.
		for (int page = 1; page < 3; page++) {
			next.SendMessage ("OnClickButton");
			Assert.Equal (0, next.animation ["turn"].time);
			Assert.True (next.animation.isPlaying);
			Host.Run (10);
			Assert.Equal (new[] { page == 0, page == 1, page == 2 }, Enumerable.Range (0, 3).Select (i => Find ("page" + i) != null));
		}
		// A click on the last page loads level 0, which removes the button.
		next.SendMessage ("OnClickButton");
		Host.Run (1);
		Assert.Equal (0, Application.loadedLevel);
		Assert.Null (Find ("next"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L31_Decoration ()
	{
		Random.seed = 31;
		Play (41, () => {
			GameObject glow = Go ("glow");
			Add<AlphaJumping> (glow, a => { a.sprite = Sprite (glow, 10, 10); a.speed = 2; a.multiply = 0.5f; });
			GameObject mouse = Go ("mouse");
			mouse.AddComponent<MeshRenderer> ();
			foreach (string part in new[] { "eyesB", "handR", "handL", "eyesW", "tail" }) Go (part, 0, 0, mouse).AddComponent<MeshRenderer> ();
			mouse.AddComponent<AnimatedMouseScript> ();
			Add<BigEyes> (Go ("pupil", 0, 0, Go ("eye", 1500, 1450), -1), e => e.factor = 2);
			Go ("eye2", 1600, 1450).AddComponent<MouseEyesScript> ();
			GameObject fly = Go ("butterfly", 400, 300);
			foreach (string part in new[] { "blood", "wing0", "wing1" }) Go (part, 0, 0, fly).AddComponent<MeshRenderer> ();
			fly.AddComponent<ButterFlyScript> ();
			Go ("cloud", 100, 1000).AddComponent<CloudScript> ();
			GameObject gyro = Go ("gyro");
			gyro.AddComponent<MeshRenderer> ();
			Go ("hint", 0, 0, gyro).AddComponent<MeshRenderer> ();
			gyro.AddComponent<Gyro> ();
		});
		// The mouse is kept at (1900, 1450) for the eye checks.
		Host.MouseAt (new Vector3 (1900, 1450));
		Transform cloud = Find ("cloud").transform, fly = Find ("butterfly").transform;
		float cloudY = cloud.position.y, cloudX = cloud.position.x;
		// The cloud is created at y 1000, and its y is then expected to lie between 750 and 1250.
		Assert.InRange (cloudY, 750, 1250);
		int still = 0, longestStill = 0;
		for (int i = 0; i < 1500; i++) {
			Vector3 at = fly.position;
			Host.Run (1);
			// still counts consecutive steps in which the butterfly did not move. The longest such
			// run must be 100 to 140 steps.
			still = at == fly.position ? still + 1 : 0;
			longestStill = Math.Max (longestStill, still);
			Assert.InRange (fly.position.x, 0, 2048);
			// Scale x follows height. For example, y 900 gives (0.75 - 0.5) * 4 = 1.
			Assert.Equal ((0.75f - at.y / 1800) * 4, fly.localScale.x, 4);
		}
		Assert.InRange (longestStill, 100, 140);
		float wind = cloud.position.x - cloudX;
		// Over 1500 steps the cloud drifts left by between 375 and 3000.
		Assert.InRange (wind, -2 * 1500, -0.25f * 1500);
		float last = cloud.position.x;
		// Waits, for up to 15,000 frames, for the first step in which the cloud's x grows. At that
		// point it is back at x 100 with the same y.
		Until (() => { bool back = cloud.position.x > last; last = cloud.position.x; return back; }, 15000);
		Assert.Equal (new Vector3 (100, cloudY), cloud.position);
		// With speed 2 and multiply 0.5, the glow alpha is |cos(2t)| * 0.5 at the current fixed
		// time.
		Assert.Equal (Mathf.Abs (Mathf.Cos (Time.fixedTime * 2)) * 0.5f, Find ("glow").GetComponent<tk2dSprite> ().color.a, 4);
		Assert.Equal (new Vector3 (50, 0, -1), Find ("eye/pupil").transform.localPosition);
		Assert.Equal (new Vector3 (1607, 1450), Find ("eye2").transform.position);
		Assert.False (Find ("gyro").renderer.enabled || Find ("gyro/hint").renderer.enabled);
		GameObject m = Find ("mouse");
		Assert.True (m.transform.Find ("tail").renderer.enabled);
		Assert.NotEqual (0, m.transform.Find ("handL").eulerAngles.z);
		// Hiding the mouse's own renderer must hide its tail within one step.
		m.renderer.enabled = false;
		Host.Run (1);
		Assert.False (m.transform.Find ("tail").renderer.enabled);
		Vector3 from = fly.position;
		// With the mouse 50 to the butterfly's right, after 40 steps it has fled more than 20 to
		// the left.
		Host.MouseAt (from + new Vector3 (50, 0));
		Host.Run (40);
		Assert.True (fly.position.x < from.x - 20);
		Assert.Empty (Host.exceptions);
	}
}
