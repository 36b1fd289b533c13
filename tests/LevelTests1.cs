/*
 * Builds a small scene for each of fifteen numbered game levels and checks that driving it with
 * clicks, drags, key messages or mouse state reaches the expected outcome. Every test calls Load,
 * which passes a scene-building lambda to Scene, loads the level on Host and calls Host.Run(5)
 * before any input. The helper factories make positioned GameObjects and attach Predmet, Nastroj,
 * PositionForObject or SpriteChangingObject, together with the requirement and modifier names and
 * values those components read. Outcomes are read back through the LevelHandler level data,
 * GameObject.Find presence, component flags, sprite names and positions. Each test ends by
 * requiring Host.exceptions to be empty.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Scene, Host, Click, Drag and Sprite are used unqualified and without definitions here, so they
/// come from the GameTest base class.
/// </summary>
public class LevelTests1 : GameTest
{
	/// <summary>
	/// Fetches the handler again on every access instead of caching it, so each assertion reads
	/// whatever handler exists after the level has loaded.
	/// </summary>
	static LevelHandler LH { get { return LevelHandler.getHandler (); } }

	/// <summary>
	/// Sets the world position first and then the parent; assigning Transform.parent keeps world
	/// position, so children land exactly at the x and y given. A w of 0 or less skips the w×h
	/// sprite, so a caller can attach its own sprite with named frames.
	/// </summary>
	static GameObject Obj (string name, float x, float y, float w = 100, float h = 100, Transform parent = null)
	{
		GameObject go = new GameObject (name);
		go.transform.position = new Vector3 (x, y, 0);
		if (parent != null) go.transform.parent = parent;
		if (w > 0) Sprite (go, w, h);
		return go;
	}

	/// <summary>
	/// Sets the "container" tag before AddComponent, so the tag is already in place when the
	/// component is created and its Awake runs.
	/// </summary>
	static T Add<T> (GameObject go, bool container = false) where T : Component
	{
		if (container) go.tag = "container";
		return go.AddComponent<T> ();
	}

	/// <summary>
	/// A 100×100 sprite plus Predmet; several tests disable this Predmet in the scene builder and
	/// later assert that it became enabled, using it as the sign that a level's cheese was
	/// released.
	/// </summary>
	static GameObject Item (string name, float x, float y)
	{
		GameObject go = Obj (name, x, y);
		go.AddComponent<Predmet> ();
		return go;
	}

	/// <summary>
	/// Passes w = 0 to Obj so the only sprite is the one built from the given frame names; with no
	/// names, Sprite still gets an empty array.
	/// </summary>
	static Nastroj Tool (string name, float x, float y, params string[] sprites)
	{
		GameObject go = Obj (name, x, y, 0);
		Sprite (go, 100, 100, sprites);
		Nastroj n = go.AddComponent<Nastroj> ();
		// Every tool gets the same ACTION_TIME of 0.3f, so Host.Run counts in the tests do not
		// depend on the individual tool.
		n.ACTION_TIME = 0.3f;
		return n;
	}

	/// <summary>
	/// A 200×200 container that accepts one specific object and carries a level-data requirement
	/// and modifier. L3 chains two slots on one key: slotM1 needs wheelM 0 and writes 1, slotM2
	/// needs 1 and writes 2, and the test expects a final value of 2.
	/// </summary>
	static PositionForObject Slot (string name, float x, float y, GameObject accepts, string req, int reqValue, string mod, int modValue)
	{
		PositionForObject p = Add<PositionForObject> (Obj (name, x, y, 200, 200), true);
		p.acceptableObject = accepts;
		p.reqName = req;
		p.reqValue = reqValue;
		p.modName = mod;
		p.modValue = modValue;
		return p;
	}

	/// <summary>
	/// Uses w = 0 so the object gets only the "off"/"on" frame pair, then configures a click-driven
	/// switch to "on" gated by req/mod. L4 chains levers this way: electricity 1 → levers 1 → 2 →
	/// 3.
	/// </summary>
	static SpriteChangingObject Changer (string name, float x, float y, string req, int reqValue, string mod, int modValue)
	{
		GameObject go = Obj (name, x, y, 0);
		Sprite (go, 100, 100, "off", "on");
		SpriteChangingObject c = Add<SpriteChangingObject> (go, true);
		c.onClick = true;
		c.ChangeToSprite = "on";
		c.reqName = req;
		c.reqValue = reqValue;
		c.modName = mod;
		c.modValue = modValue;
		return c;
	}

	/// <summary>
	/// Looks the object up again on each click, so clicks follow it if it moves between them; a
	/// times value of 0 or less clicks nothing.
	/// </summary>
	static void ClickTimes (string name, int times)
	{
		for (int i = 0; i < times; i++) Click (At (name));
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so asking for an inactive or destroyed one
	/// throws NullReferenceException here instead of failing an assertion.
	/// </summary>
	static Vector3 At (string name) { return GameObject.Find (name).transform.position; }

	/// <summary>
	/// The builder goes to Scene before Host.LoadLevel with the same level number; Run(5) then lets
	/// the level start before the test sends any input.
	/// </summary>
	static void Load (int level, System.Action objects)
	{
		Scene (level, objects);
		Host.LoadLevel (level);
		Host.Run (5);
	}

	/// <summary>
	/// The dish receives every item named in DogDish.acceptableItems, and the test expects the
	/// fridge to open, the calm dog to replace the angry one and the cheese to move next to the
	/// fridge.
	/// </summary>
	[Fact]
	public void L1_DogAndFridge ()
	{
		Load (1, () => {
			// Both dogs share one position; the calm one starts inactive, so Find cannot see it
			// until the level activates it.
			GameObject angry = Obj ("angryDog", 1500, 500), calm = Obj ("calmDog", 1500, 500);
			calm.SetActive (false);
			GameObject dish = Obj ("dogDish", 1000, 300);
			Obj ("empty", 1000, 300, parent: dish.transform);
			Obj ("full", 1000, 300, parent: dish.transform);
			DogDish dd = Add<DogDish> (dish, true);
			dd.angryDog = angry;
			dd.calmDog = calm;
			GameObject fridge = Obj ("fridge", 281, 676);
			Obj ("closed", 281, 676, parent: fridge.transform);
			Obj ("open", 281, 676, parent: fridge.transform);
			fridge.AddComponent<FridgeScript> ();
			GameObject dog = Obj ("dog", 1500, 900);
			Obj ("eye", 1500, 900, parent: Obj ("dogA", 1500, 900, parent: dog.transform).transform).AddComponent<DogEyes> ();
			Obj ("dogB", 1500, 900, parent: dog.transform);
			dog.AddComponent<DogScript> ();
			Item ("cheese", 1900, 1400);
			float x = 400;
			// x is incremented before each call, so the first item sits at 650, the next at 900,
			// and so on in steps of 250.
			foreach (string n in DogDish.acceptableItems) Item (n, x += 250, 1100);
		});
		// Each drag starts from the item's current position, looked up by name, and ends on the
		// dish centre at 1000,300.
		foreach (string n in DogDish.acceptableItems)
			Drag (At (n), At ("dogDish"));
		Host.Run (20);
		// dogDishState 2 and fridgeState 1 are the values expected once every acceptable item has
		// been dropped and 20 more steps have run.
		Assert.Equal (2, LH.getLevelData (1, "dogDishState"));
		Assert.Equal (1, LH.getLevelData (1, "fridgeState"));
		// Find succeeds only because calmDog is active by now; had it stayed inactive, this line
		// would throw rather than assert false.
		Assert.True (GameObject.Find ("calmDog").activeSelf);
		// The cheese started at 1900,1400 and is expected to end up near the fridge's 281,676. The
		// cast to Vector2 drops z from the comparison.
		Assert.Equal (new Vector2 (281.84174f, 676.60974f), (Vector2)At ("cheese"));
		Assert.False (GameObject.Find ("dogB").renderer.enabled);
		// The eye sits at 1500,900 and the mouse is put straight below at y 600. One step later
		// the eye is expected at y 890, shifted 10 units toward the mouse.
		Host.MouseAt (new Vector3 (1500, 600, 0));
		Host.Run (1);
		Assert.Equal (new Vector2 (1500, 890), (Vector2)At ("eye"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L2_GarbageAndSnail ()
	{
		// The third character of each name picks the bin: R red, G green, B blue.
		string[] g = { "G1R", "G2R", "G3R", "G1G", "G2G", "G3G", "G1B", "G2B", "G3B" };
		Load (2, () => {
			GameObject snail = Obj ("snail", -600, 200);
			snail.AddComponent<AudioSource> ();
			Obj ("eyesL", -600, 200, parent: snail.transform);
			Obj ("eyesR", -600, 200, parent: snail.transform);
			Sprite (Obj ("head", -600, 200, 0, 0, snail.transform), 100, 100, "snail-1", "snail-2");
			snail.AddComponent<SnailScript> ();
			Add<RedTrashScript> (Obj ("red", 300, 1300, 200, 200), true);
			Add<GreenTrashScript> (Obj ("green", 800, 1300, 200, 200), true);
			Add<BlueTrashScript> (Obj ("blue", 1300, 1300, 200, 200), true);
			Item ("cheese", 1700, 400).AddComponent<LVL02Cheese> ();
			for (int i = 0; i < 9; i++) {
				// Spreads the nine pieces on a circle of radius 200 around 1700,400 at 0.7 radian
				// steps, so every piece starts with x of at least 1500.
				GameObject go = Item (g [i], 1700 + 200 * Mathf.Cos (i * 0.7f), 400 + 200 * Mathf.Sin (i * 0.7f));
				go.AddComponent<ZHandlerObject> ();
				go.AddComponent<GarbageScript> ();
			}
			new GameObject ("controller").AddComponent<Lvl2Controller> ();
		});
		// Several listed objects can share a name; keeping only those with x > 1000 selects the
		// copy still near the pile. First throws InvalidOperationException when nothing matches.
		System.Func<string, GameObject> live = n => ZHandler.listedObjects.First (o => o != null && o.name == n && o.transform.position.x > 1000);
		Host.Run (60);
		Predmet cheese = GameObject.Find ("cheese").GetComponent<Predmet> ();
		// After Run(60) with no garbage sorted, the cheese Predmet must still be disabled.
		Assert.False (cheese.enabled);
		// Drops G1R into the wrong bin on purpose; after 40 steps it must not count as inside a
		// container, and live must still find it right of x 1000.
		Drag (live ("G1R").transform.position, At ("green"));
		Host.Run (40);
		Assert.False (live ("G1R").GetComponent<Predmet> ()._item.inContainer);
		foreach (string n in g) {
			GameObject go = live (n);
			// For "G2B", n[2] is 'B', so the piece goes to the blue bin; inContainer is checked
			// right after each drag, with no Run in between.
			Drag (go.transform.position, At (n [2] == 'R' ? "red" : n [2] == 'G' ? "green" : "blue"));
			Assert.True (go.GetComponent<Predmet> ()._item.inContainer);
		}
		Host.Run (40);
		Assert.True (cheese.enabled);
		// The object expected between x −1000 and 0, near the snail at −600, is whatever was
		// brought there after sorting; its Predmet must be enabled.
		GameObject brought = ZHandler.listedObjects.First (o => o != null && o.transform.position.x > -1000 && o.transform.position.x < 0);
		Assert.True (brought.GetComponent<Predmet> ().enabled);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L3_StartButton ()
	{
		Load (8, () => {
			// Two tools are both named wheelM, so Find-based At would be ambiguous between them;
			// the drags below start from literal positions instead.
			GameObject b = Tool ("wheelB", 200, 200).gameObject, m = Tool ("wheelM", 500, 200).gameObject;
			// This second wheelM is not stored; it is reached only through its position 800,200
			// when it is dragged into slotM2.
			Tool ("wheelM", 800, 200);
			Slot ("slotB", 1000, 900, b, "wheelB", 0, "wheelB", 1);
			Slot ("slotM1", 1300, 900, m, "wheelM", 0, "wheelM", 1);
			Slot ("slotM2", 1600, 900, m, "wheelM", 1, "wheelM", 2);
			StartButtonScript start = Obj ("start", 1800, 300).AddComponent<StartButtonScript> ();
			start.Mesh1 = Obj ("rope", 1400, 1200);
			start.Mesh1.AddComponent<RopeScript> ();
			start.ramprope = Obj ("ramp", 1400, 1300);
			start.ramprope.AddComponent<Animation> ().AddClip (new AnimationClip ("RampAnim", 1f), "RampAnim");
			start.wheels = new[] { Obj ("w0", 1000, 900), Obj ("w1", 1300, 900) };
			foreach (GameObject w in start.wheels) w.AddComponent<MechanicWheel> ();
			start.cheese = Item ("cheese", 1400, 1300);
			start.cheese.GetComponent<Predmet> ().enabled = false;
		});
		StartButtonScript sb = GameObject.Find ("start").GetComponent<StartButtonScript> ();
		Click (At ("start"));
		// Pressing start before any wheel is placed must leave done false.
		Assert.False (sb.done);
		Drag (new Vector3 (200, 200, 0), At ("slotB"));
		Drag (new Vector3 (500, 200, 0), At ("slotM1"));
		// Run(20) between the two wheelM drops lets slotM1 write wheelM 1 before slotM2, which
		// requires 1, is tried.
		Host.Run (20);
		Drag (new Vector3 (800, 200, 0), At ("slotM2"));
		Host.Run (20);
		Assert.Equal (1, LH.getLevelData (8, "wheelB"));
		Assert.Equal (2, LH.getLevelData (8, "wheelM"));
		// With wheelB 1 and wheelM 2, the press starts the rope pull and wheel w0. The cheese
		// stays locked until Run(50) has passed and the pull has ended.
		Click (At ("start"));
		Assert.True (GameObject.Find ("rope").GetComponent<RopeScript> ().pulling);
		Assert.True (GameObject.Find ("w0").GetComponent<MechanicWheel> ().running);
		Assert.False (GameObject.Find ("cheese").GetComponent<Predmet> ().enabled);
		Host.Run (50);
		Assert.True (GameObject.Find ("cheese").GetComponent<Predmet> ().enabled);
		Assert.False (GameObject.Find ("rope").GetComponent<RopeScript> ().pulling);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L4_Garage ()
	{
		string[] colors = { "red", "green", "pink" };
		Load (9, () => {
			PipeManager pm = Obj ("pipes", 400, 1100, 0).AddComponent<PipeManager> ();
			for (int i = 0; i < 3; i++) Obj ("pipe" + i, 200 + 200 * i, 1100, parent: pm.transform).AddComponent<pipeScript> ();
			pm.red = Obj ("red", 0, 0, parent: pm.transform);
			pm.red_on = Obj ("red_on", 0, 0, parent: pm.transform);
			pm.green = Obj ("green", 0, 0, parent: pm.transform);
			pm.green_on = Obj ("green_on", 0, 0, parent: pm.transform);
			// The cover accepts clicks only once pipestate is 1 and then writes coverState 1;
			// DoorFix is pointed at the pipe panel object.
			Changer ("cover", 1000, 1300, "pipestate", 1, "coverState", 1).gameObject.AddComponent<DoorFix> ().pipesWindow = pm.gameObject;
			SQManager sm = new GameObject ("squares").AddComponent<SQManager> ();
			for (int i = 0; i < 3; i++) {
				// Each square's name carries its index and colour, e.g. "sq-1-green"; the five
				// sprite frames give it five states.
				GameObject sq = Obj ("sq-" + i + "-" + colors [i], 200 + 250 * i, 500, 0);
				Sprite (sq, 100, 100, "sq-blue", "sq-red", "sq-yellow", "sq-pink", "sq-green");
				sq.AddComponent<SQScript> ().sQManager = sm;
			}
			Changer ("lever0", 1200, 500, "electricity", 1, "levers", 1);
			Changer ("lever1", 1400, 500, "levers", 1, "levers", 2);
			Changer ("lever2", 1600, 500, "levers", 2, "levers", 3);
			Obj ("button", 1800, 800).AddComponent<ButtonUpScript> ();
			GameObject door = Obj ("garage", 1500, 1200, 400, 300);
			door.AddComponent<GarageScript> ().cheese = Item ("cheese", 1500, 1200);
			door.GetComponent<GarageScript> ().cheese.GetComponent<Predmet> ().enabled = false;
		});
		// Pressing the button before pipes, squares and levers are done must leave garageState 0
		// and the cover disabled.
		Click (At ("button"));
		Assert.Equal (0, LH.getLevelData (9, "garageState"));
		Assert.False (GameObject.Find ("cover").GetComponent<SpriteChangingObject> ().enabled);
		// Clicks each pipe (4 − rot) % 4 times, which returns rot to 0 if one click adds one step:
		// rot 3 → 1 click, rot 1 → 3 clicks, rot 0 → 0 clicks.
		for (int i = 0; i < 3; i++) ClickTimes ("pipe" + i, (4 - GameObject.Find ("pipe" + i).GetComponent<pipeScript> ().rot) % 4);
		Host.Run (60);
		Assert.Equal (1, LH.getLevelData (9, "pipestate"));
		// Solving the pipes is expected to remove the "pipes" object entirely, which is why Find
		// returns null.
		Assert.Null (GameObject.Find ("pipes"));
		Assert.True (GameObject.Find ("cover").GetComponent<SpriteChangingObject> ().enabled);
		for (int i = 0; i < 3; i++) {
			SQScript sq = GameObject.Find ("sq-" + i + "-" + colors [i]).GetComponent<SQScript> ();
			// (rightPtr − ptr + 4) % 5 + 1 clicks, always 1 to 5. For ptr 0 and rightPtr 3 that is
			// 7 % 5 + 1 = 3. When they are equal it is 5, a full turn through the five frames. The
			// +4 keeps the operand non-negative for values 0–4.
			ClickTimes (sq.name, (sq.rightPtr - sq.ptr + 4) % 5 + 1);
		}
		Assert.Equal (1, LH.getLevelData (9, "electricity"));
		// The levers must be clicked in order: each one requires the levers value that the
		// previous one wrote, starting from electricity 1.
		ClickTimes ("lever0", 1);
		ClickTimes ("lever1", 1);
		ClickTimes ("lever2", 1);
		Assert.Equal (3, LH.getLevelData (9, "levers"));
		Click (At ("button"));
		Assert.Equal (1, LH.getLevelData (9, "garageState"));
		Host.Run (200);
		// After Run(200) the door is expected to have shrunk to a y scale of 0.15 or less.
		Assert.True (GameObject.Find ("garage").transform.localScale.y <= 0.15f);
		Assert.True (GameObject.Find ("cheese").GetComponent<Predmet> ().enabled);
		// Compared to one decimal place; the cheese started at x 1500.
		Assert.Equal (159.85f, At ("cheese").x, 1);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L5_Nails ()
	{
		Load (30, () => {
			GameObject hammer = Tool ("hammer", 1800, 300).gameObject;
			for (int i = 0; i < 2; i++) {
				Nastroj nail = Tool ("nail" + i, 300 + 200 * i, 300, "nail-1", "nail-2", "nail-3");
				// Nails are tagged by hand instead of through Add, because the
				// SpriteChangingObject components below are added several times to the same
				// object.
				nail.gameObject.tag = "container";
				for (int k = 0; k < 2; k++) {
					// Two disabled stages per nail, both driven by the hammer. Stage 0 needs
					// nail{i} = 1, which slotting writes, and then writes nail{i}s = 1 with sprite
					// nail-2. Stage 1 needs nail{i}s = 1 and then writes nail{i} = 2 with nail-3.
					SpriteChangingObject c = nail.gameObject.AddComponent<SpriteChangingObject> ();
					c.ToolToChange = hammer;
					c.reqName = k == 0 ? "nail" + i : "nail" + i + "s";
					c.reqValue = 1;
					c.ChangeToSprite = k == 0 ? "nail-2" : "nail-3";
					c.modName = k == 0 ? "nail" + i + "s" : "nail" + i;
					c.modValue = k + 1;
					c.enabled = false;
				}
				nail.gameObject.AddComponent<INailedIt> ();
				// The first nail's slot is named NailPosition and the second NailPositionBot; both
				// need nail{i} 0 and write 1.
				Slot (i == 0 ? "NailPosition" : "NailPositionBot", 800 + 500 * i, 800, nail.gameObject, "nail" + i, 0, "nail" + i, 1);
			}
		});
		Drag (At ("hammer"), At ("nail0"));
		Host.Run (30);
		// Hammering nail0 before it is slotted must leave nail0s at 0, because stage 0 needs nail0
		// = 1.
		Assert.Equal (0, LH.getLevelData (30, "nail0s"));
		Drag (At ("nail0"), At ("NailPosition"));
		Drag (At ("nail1"), At ("NailPositionBot"));
		Host.Run (30);
		Assert.Equal (1, LH.getLevelData (30, "nail1"));
		// nail0 is hit twice and nail1 once, with Run(60) after each hit; the assertions after the
		// loop record the level-data values and final sprite expected for both nails.
		foreach (string n in new[] { "nail0", "nail1", "nail0" }) {
			Drag (At ("hammer"), At (n));
			Host.Run (60);
		}
		Assert.Equal (2, LH.getLevelData (30, "nail0"));
		Assert.Equal (2, LH.getLevelData (30, "nail1s"));
		Assert.Equal (1, LH.getLevelData (30, "nail1"));
		foreach (string n in new[] { "nail0", "nail1" })
			Assert.Equal ("nail-3", GameObject.Find (n).GetComponent<tk2dSprite> ().GetCurrentSpriteDef ().name);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L6_Garden ()
	{
		Load (13, () => {
			GameObject bag = Tool ("bag", 200, 400).gameObject;
			// Reads the private _seeds list from the SeedbagScript that is added in the same
			// expression; the seeds added later are put into that same list. A missing field makes
			// GetField return null and GetValue throw.
			var seeds = (System.Collections.Generic.List<GameObject>)typeof(SeedbagScript).GetField ("_seeds", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue (bag.AddComponent<SeedbagScript> ());
			Nastroj spade = Tool ("spade", 1800, 200);
			SpadeScript ss = spade.gameObject.AddComponent<SpadeScript> ();
			ss.nastroj = spade;
			ss.SpadeSprite = Obj ("spadeSprite", 1800, 200, 0, 0, spade.transform).transform;
			Animation sa = spade.gameObject.AddComponent<Animation> ();
			sa.AddClip (new AnimationClip ("SpadeAnim2", 0.5f), "SpadeAnim2");
			sa.AddClip (new AnimationClip ("SpadeAnim3", 0.5f), "SpadeAnim3");
			Nastroj can = Tool ("can", 200, 200);
			WateringCan wc = can.gameObject.AddComponent<WateringCan> ();
			wc.nastroj = can;
			(wc.Emitter = Obj ("emitter", 200, 200, 0, 0, can.transform)).AddComponent<ParticleSystem> ();
			ss.clay = new GameObject[2];
			FlowerScript[] fl = new FlowerScript[2];
			Transform[] cp = { Obj ("clayPos0", 600, 700, 0).transform, Obj ("clayPos1", 1000, 700, 0).transform };
			for (int i = 0; i < 2; i++) {
				// Both seeds share the name "seed", so the test reaches them only through the bag
				// and the spots, never through At.
				GameObject seed = Tool ("seed", 100 + 100 * i, 1450).gameObject;
				seeds.Add (seed);
				GameObject spot = Obj ("spot" + i, 400 + 400 * i, 1300, 200, 200);
				// Each spot carries two components: SeedpositionScript accepting the bag, and
				// PositionForObject accepting that spot's seed, which writes seed{i} = 1 from an
				// unset reqValue of 0.
				SeedpositionScript sp = Add<SeedpositionScript> (spot, true);
				sp.acceptableObject = bag;
				sp.reqName = "seed" + i;
				PositionForObject pf = spot.AddComponent<PositionForObject> ();
				pf.acceptableObject = seed;
				pf.reqName = pf.modName = "seed" + i;
				pf.modValue = 1;
				// Stores the clay in ss.clay[i] inside the same expression that adds ClayScript;
				// clay0 starts at x 1500 and clay1 at 1200.
				ClayScript c = (ss.clay [i] = Obj ("clay" + i, 1500 - 300 * i, 200)).AddComponent<ClayScript> ();
				c.positions = cp;
				c.modName = "";
				fl [i] = Add<FlowerScript> (Obj ("flower" + i, 600 + 400 * i, 1000, 200, 200), true);
				fl [i].ToolToChange = can.gameObject;
				fl [i].clayPosition = cp [i];
				fl [i].butterfly = Obj ("butterfly" + i, 600 + 400 * i, 1100);
				fl [i].butterfly.renderer.enabled = false;
				Animation a = fl [i].gameObject.AddComponent<Animation> ();
				AnimationClip clip = new AnimationClip ("FlowerAnim", 1f);
				// Animation events call enableBufferfly at 0.5 and unlockStone at 0.9 of the
				// one-second FlowerAnim clip.
				clip.events.Add (new AnimationEvent { time = 0.5f, functionName = "enableBufferfly" });
				clip.events.Add (new AnimationEvent { time = 0.9f, functionName = "unlockStone" });
				a.AddClip (clip, "FlowerAnim");
				a.Play (); // the scene's Animation plays its clip automatically
			}
			// Each flower refers to the other, so either one can reach its partner.
			fl [0].secondFlower = fl [1];
			fl [1].secondFlower = fl [0];
		});
		Drag (At ("can"), At ("flower0"));
		Host.Run (150);
		// Watering flower0 before any seed is planted is expected to leave its FlowerAnim with
		// speed 0 after Run(150).
		Assert.Equal (0f, GameObject.Find ("flower0").GetComponent<Animation> () ["FlowerAnim"].speed);
		for (int i = 0; i < 2; i++) {
			Drag (At ("bag"), At ("spot" + i));
			Host.Run (30);
			Assert.Equal (1, LH.getLevelData (13, "seed" + i));
			Drag (At ("spade"), At ("clay" + i));
			Host.Run (30);
			Drag (At ("spade"), At ("clayPos" + i));
			Host.Run (30);
			// Moving the spade from the clay to clayPos{i} is expected to reparent the clay under
			// that position transform.
			Assert.Equal (GameObject.Find ("clayPos" + i).transform, GameObject.Find ("clay" + i).transform.parent);
			Drag (At ("can"), At ("flower" + i));
			// The emitter must be active right after the drag, before any Run; at the end it must
			// be inactive again.
			Assert.True (GameObject.Find ("can").GetComponent<WateringCan> ().Emitter.activeSelf);
			Host.Run (150);
		}
		// The stone flag is set only after both flowers are seeded, covered with clay and watered.
		Assert.Equal (1, LH.getLevelData (13, "stone"));
		Assert.True (GameObject.Find ("butterfly1").renderer.enabled);
		Assert.False (GameObject.Find ("can").GetComponent<WateringCan> ().Emitter.activeSelf);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L7_Omelette ()
	{
		Load (5, () => {
			for (int i = 0; i < 3; i++) Item ("egg", 200 + 150 * i, 200);
			GameObject bowl = Item ("bowl", 800, 300);
			Add<BowlScript> (bowl, true);
			Sprite (Obj ("content", 800, 300, 0, 0, bowl.transform), 100, 100, "bowl-e1", "bowl-e2", "bowl-e3", "bowl-es", "bowl-esp", "bowl-mixed");
			Tool ("Whisk", 1200, 200);
			Tool ("Salt", 1400, 200);
			Tool ("Peper", 1600, 200);
			Nastroj pan = Tool ("Pan", 1800, 800, "pan-0", "pan-1");
			Add<PanScript> (pan.gameObject, true);
			// The pan's content sprite starts hidden; the chained call disables its renderer.
			Sprite (Obj ("content", 1800, 800, 0, 0, pan.transform), 100, 100, "egg", "omelette 1").renderer.enabled = false;
			Add<PanDisc> (Obj ("Disc0", 1200, 800, 200, 200), true);
			Obj ("Switch0", 1200, 500).AddComponent<SwitchScript> ();
			GameObject plate = Obj ("plate", 257, 1200, 0);
			Sprite (plate, 200, 200, "plate", "plte");
			Add<PlateScript> (plate, true);
			plate.AddComponent<PlateMonoBH> ();
			Item ("cheese", 1800, 1400);
		});
		// The whisk goes in once before the eggs and twice after them, around the salt and pepper;
		// the test expects the bowl to end up mixed and draggable.
		Drag (At ("Whisk"), At ("bowl"));
		for (int i = 0; i < 3; i++) Drag (new Vector3 (200 + 150 * i, 200, 0), At ("bowl"));
		foreach (string t in new[] { "Whisk", "Salt", "Peper", "Whisk" }) {
			Drag (At (t), At ("bowl"));
			Host.Run (20);
		}
		BowlScript bs = GameObject.Find ("bowl").GetComponent<BowlScript> ();
		Assert.True (bs.mixed);
		Assert.True (bs.GetComponent<Predmet> ().enabled);
		Drag (At ("Pan"), At ("Disc0"));
		Host.Run (20);
		// The disc is at y 800, so the pan is expected to sit exactly 75 higher once placed.
		Assert.Equal (875f, At ("Pan").y);
		Drag (At ("bowl"), At ("Pan"));
		Click (At ("Switch0"));
		Assert.True (GameObject.Find ("Switch0").GetComponent<SwitchScript> ()._value);
		Host.Run (60);
		// None of the builder's objects is named "omelette", so this object appears during play
		// after the switch is turned on.
		Assert.NotNull (GameObject.Find ("omelette"));
		Drag (At ("Pan"), At ("plate"));
		Host.Run (20);
		Assert.Equal (GameObject.Find ("plate").transform, GameObject.Find ("omelette").transform.parent);
		Assert.False (GameObject.Find ("cheese").GetComponent<Predmet> ().enabled);
		Host.Run (400);
		// Only after Run(400) is the cheese expected to be a child of the plate and enabled.
		Assert.Equal (GameObject.Find ("plate").transform, GameObject.Find ("cheese").transform.parent);
		Assert.True (GameObject.Find ("cheese").GetComponent<Predmet> ().enabled);
		Assert.Empty (Host.exceptions);
	}

	/// <summary>
	/// Finds the keypad again for every character and sends it that character as a string: 'x' goes
	/// to Close, anything else to OnKey. Run(5) follows the whole string, not each key.
	/// </summary>
	static void Keys (string keypad, string keys)
	{
		foreach (char c in keys) GameObject.Find (keypad).SendMessage (c == 'x' ? "Close" : "OnKey", c.ToString ());
		Host.Run (5);
	}

	[Fact]
	public void L8_Keypads ()
	{
		Load (14, () => {
			// mKey is a child of the microwave keypad; its presence through Find shows whether the
			// keypad is showing.
			Obj ("mKey", 200, 1300, parent: Obj ("microwaveKeys", 200, 1300, 0).transform);
			GameObject.Find ("microwaveKeys").AddComponent<MicrowaveKeyboard> ().code = "123";
			Obj ("microwaveButton", 200, 900).AddComponent<OpenKeyboardScript> ();
			GameObject door = Obj ("microwaveDoor", 200, 500, 0);
			Sprite (door, 200, 200, "microwave-door", "microwave-doorso");
			door.AddComponent<MicrowaveDoorScript> ().cheese = Item ("cheeseM", 200, 500);
			door.GetComponent<MicrowaveDoorScript> ().cheese.GetComponent<Predmet> ().enabled = false;
			GameObject safeKeys = Obj ("safeKeys", 900, 1300);
			safeKeys.AddComponent<TreasureKeyboard> ().code = "42";
			Obj ("safeButton", 900, 900).AddComponent<OpenTreasureScript> ();
			door = Obj ("safeDoor", 900, 500, 0);
			Sprite (door, 200, 200, "safe-door", "safe-doorso");
			SafeDoorScript sd = door.AddComponent<SafeDoorScript> ();
			sd.keyboardObject = safeKeys;
			(sd.cheese = Item ("cheeseS", 900, 500)).GetComponent<Predmet> ().enabled = false;
			TreasureScript ts = Obj ("treasure", 1600, 500).AddComponent<TreasureScript> ();
			ts.requiredInput = "7";
			ts.numericalKeyboard = Obj ("numpad", 1600, 1300).AddComponent<NumericalKeyboard> ();
			ts.openedDoor = Obj ("openedDoor", 1600, 500);
			ts.openedDoor.SetActive (false);
			ts.closedDoor = Obj ("closedDoor", 1600, 500);
		});
		// Typing the correct code before the keypad is opened must not unlock it.
		Keys ("microwaveKeys", "123");
		Assert.False (MicrowaveKeyboard.unlocked);
		Assert.Null (GameObject.Find ("mKey"));
		Click (At ("microwaveButton"));
		Assert.NotNull (GameObject.Find ("mKey"));
		// The keypad is expected to ignore the wrong prefix 124 and accept 123 typed right after
		// it, opening the door and hiding the keys.
		Keys ("microwaveKeys", "124123");
		Assert.Equal ("microwave-doorso", GameObject.Find ("microwaveDoor").GetComponent<tk2dSprite> ().GetCurrentSpriteDef ().name);
		Assert.True (GameObject.Find ("cheeseM").GetComponent<Predmet> ().enabled);
		Assert.Null (GameObject.Find ("mKey"));
		Click (At ("safeButton"));
		// A wrong digit followed by Close; the safe is reopened and given the right code 42.
		Keys ("safeKeys", "9x");
		Click (At ("safeButton"));
		Keys ("safeKeys", "42");
		Assert.True (GameObject.Find ("cheeseS").GetComponent<Predmet> ().enabled);
		Assert.False (GameObject.Find ("safeKeys").renderer.enabled);
		Click (At ("treasure"));
		Assert.True (NumericalKeyboard.opened);
		// The first correct input leaves closedDoor in place; the second one, after Run(30), is
		// expected to swap the doors and close the numpad.
		Keys ("numpad", "7");
		Assert.NotNull (GameObject.Find ("closedDoor"));
		Host.Run (30);
		Keys ("numpad", "7");
		// openedDoor started inactive, so Find succeeding here shows it was activated.
		Assert.NotNull (GameObject.Find ("openedDoor"));
		Assert.Null (GameObject.Find ("closedDoor"));
		Assert.False (NumericalKeyboard.opened);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L9_CorkLeversSwitch ()
	{
		Load (15, () => {
			GameObject cork = Obj ("cork", 300, 300, 0);
			Sprite (cork, 100, 100, "cork", "cork2");
			CorkScript cs = cork.AddComponent<CorkScript> ();
			cs.water = Obj ("water", 100, 1400);
			(cs.key = Item ("key0", 300, 500)).GetComponent<Predmet> ().enabled = false;
			Item ("key1", 600, 300);
			Item ("key2", 900, 300);
			GameObject[] doors = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				doors [i] = Obj ("door" + i, 600 + 300 * i, 1000, 0);
				Sprite (doors [i], 200, 200, "door", "door-o");
				// Door i opens with the item named key{i}.
				Add<Door> (doors [i], true).key = "key" + i;
			}
			GameObject mech = Obj ("mechDoors", 1500, 1300);
			mech.SetActive (false);
			GameObject cheese = Item ("cheese", 1492, 700);
			LeverScript[] lv = new LeverScript[3];
			for (int i = 0; i < 3; i++) {
				string c = "rgb".Substring (i, 1);
				GameObject go = Obj ("lever" + c, 1300 + 200 * i, 400, 0);
				Sprite (go, 100, 100, "lever-" + c + "1", "lever-" + c + "2", "lever-" + c + "3", "lever-" + c + "4");
				lv [i] = go.AddComponent<LeverScript> ();
				lv [i].color = c;
				lv [i].door0 = doors [0];
				lv [i].door1 = doors [1];
				lv [i].door2 = doors [2];
				lv [i].cheese = cheese;
				lv [i].mechDoors = mech;
			}
			// Every lever gets references to all three levers, so each can read the others' state.
			foreach (LeverScript l in lv) {
				l.leverRed = lv [0].gameObject;
				l.leverGreen = lv [1].gameObject;
				l.leverBlue = lv [2].gameObject;
			}
			GameObject sw = Obj ("switch", 1800, 1300, 0);
			Sprite (sw, 100, 100, "switch-off", "switch-on");
			LightSwitchScript ls = sw.AddComponent<LightSwitchScript> ();
			ls.darkness = Obj ("darkness", 100, 100);
			ls.UpperNum = Obj ("upper", 1800, 1500);
			ls.BottomNum = Obj ("bottom", 1800, 1100);
		});
		// One click on red, one on green and three on blue; this setting must not yet release the
		// cheese, whose Find returns null.
		ClickTimes ("leverr", 1);
		ClickTimes ("leverg", 1);
		ClickTimes ("leverb", 3);
		Assert.Null (GameObject.Find ("cheese"));
		Click (At ("cork"));
		Assert.False (GameObject.Find ("water").renderer.enabled);
		// The cork started at 300,300 and is expected at exactly 563,908 after one click.
		Assert.Equal (new Vector2 (563, 908), (Vector2)At ("cork"));
		for (int i = 0; i < 3; i++) Drag (At ("key" + i), At ("door" + i));
		Host.Run (10);
		Assert.True (GameObject.Find ("door2").GetComponent<Door> ().opened);
		// door0 started at y 1000 and is expected at 972 once opened.
		Assert.Equal (972f, At ("door0").y);
		ClickTimes ("leverb", 3);
		Assert.Null (GameObject.Find ("cheese"));
		// Three more blue clicks leave the cheese hidden; one more (seven in all) activates
		// mechDoors and shows the cheese again at its start x of 1492.
		ClickTimes ("leverb", 1);
		Assert.NotNull (GameObject.Find ("mechDoors"));
		Assert.Equal (1492f, At ("cheese").x);
		Assert.True (GameObject.Find ("leverr").GetComponent<LeverScript> ().Unlocked);
		Click (At ("switch"));
		Assert.False (GameObject.Find ("darkness").renderer.enabled);
		Assert.True (GameObject.Find ("upper").renderer.enabled);
		// A second click on the switch restores the darkness and the "switch-off" frame.
		Click (At ("switch"));
		Assert.True (GameObject.Find ("darkness").renderer.enabled);
		Assert.Equal ("switch-off", GameObject.Find ("switch").GetComponent<tk2dSprite> ().GetCurrentSpriteDef ().name);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L10_SockPairs ()
	{
		// Fixes the Unity random seed so pair generation is the same on every run.
		Random.seed = 5;
		Load (21, () => {
			GameObject sock = Obj ("sock", 0, 0, 0);
			SockScript ss = sock.AddComponent<SockScript> ();
			ss.Background = Obj ("bg", 0, 0, 100, 100, sock.transform).GetComponent<tk2dSprite> ();
			foreach (int i in new[] { 0, 1 }) {
				// Each sock prototype gets two 60×60×20 capsule colliders; the first is stored as
				// collider0, the second as collider1.
				CapsuleCollider c = Obj ("Sock" + i, 0, 0, 0, 0, sock.transform).AddComponent<CapsuleCollider> ();
				c.size = new Vector3 (60, 60, 20);
				if (i == 0) ss.collider0 = c; else ss.collider1 = c;
			}
			GameObject pair = Obj ("pair", 1000, 700, 0);
			// Host.Prefab turns the sock and then the pair into templates that the controller
			// instantiates.
			pair.AddComponent<PairScript> ().SockPrefab = Host.Prefab (sock);
			lvl21Controller ctl = new GameObject ("controller").AddComponent<lvl21Controller> ();
			ctl.PairPrefab = Host.Prefab (pair);
			ctl.PairAmounts = 2;
			ctl.Image = Obj ("image", 1800, 1400, 0);
			ctl.Image.AddComponent<SockScript> ().Background = Obj ("imageBg", 1800, 1400, 100, 100, ctl.Image.transform).GetComponent<tk2dSprite> ();
			(ctl.Cheese = Item ("cheese", 1800, 200)).SetActive (false);
			ctl.Arrow = Obj ("arrow", 0, 0, 0).AddComponent<ArrowScript> ();
			ctl.Fade = new Material { color = Color.clear };
			ctl.timer = new GameObject ("timer").AddComponent<tk2dTextMesh> ();
			ctl._display = Obj ("display", 1024, 1400).GetComponent<tk2dSprite> ();
			SockPickScript sp = new GameObject ("picker").AddComponent<SockPickScript> ();
			sp.lvl21Controller = ctl;
			sp.camera = GameObject.Find ("Main Camera").GetComponent<Camera2D> ();
		});
		lvl21Controller lc = GameObject.Find ("controller").GetComponent<lvl21Controller> ();
		// Steps single frames until the fade is opaque, capped at 3000 so a fade that never
		// finishes ends the loop and the state assertion fails.
		for (int i = 0; i < 3000 && lc.Fade.color.a < 1; i++) Host.Frame ();
		// CurrentState is an int, so the enum value is cast before comparing.
		Assert.Equal ((int)lvl21Controller.state.fadingOut, lc.CurrentState);
		Assert.Equal (2, lc.Pairs.Count);
		Host.Run (150);
		Assert.Equal ((int)lvl21Controller.state.idle, lc.CurrentState);
		Assert.Equal (0f, lc.Fade.color.a);
		foreach (PairScript p in lc.Pairs) {
			// Drags each pair's second sock onto its first; matched must be true right after the
			// drag.
			Drag (p.SockTwo.transform.position, p.SockOne.transform.position);
			Assert.True (p.matched);
		}
		Host.Run (5);
		// The cheese started inactive, so Find succeeding shows it was activated after both pairs
		// matched.
		Assert.NotNull (GameObject.Find ("cheese"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L11_TruckSorting ()
	{
		// Fixes the random seed so the sequence of requested objects is reproducible.
		Random.seed = 2;
		Load (24, () => {
			string[] names = { "apple", "fish" };
			var things = names.Select (n => Host.Prefab (Obj (n, 0, 0, 0))).ToList ();
			// Both prefabs share a collection holding both names; spriteId 0 shows apple and 1
			// shows fish.
			for (int i = 0; i < 2; i++) Sprite (things [i], 100, 100, names).spriteId = i;
			GameObject cheese = Item ("cheese", 1024, 1300);
			cheese.SetActive (false);
			LevelController24[] lc = new LevelController24[2];
			for (int i = 0; i < 2; i++) {
				GameObject box = Obj ("box" + i, 700 + 600 * i, 200);
				box.AddComponent<Animation> ().AddClip (new AnimationClip ("send", 0.5f), "send");
				lc [i] = new GameObject ("controller" + i).AddComponent<LevelController24> ();
				lc [i].box = box;
				lc [i].possibleObjects = things;
				lc [i].boxToFillUp = 2;
				lc [i].ObjectToUnlockUponFinish = cheese;
				lc [i].textMesh = new GameObject ("text" + i).AddComponent<tk2dTextMesh> ();
				lc [i].boxIcon = Obj ("icon" + i, 0, 0, 0).AddComponent<tk2dSprite> ();
				lc [i].boxIcon.Collection = things [0].GetComponent<tk2dSprite> ().Collection;
				lc [i].boxClosed = Obj ("closed" + i, 0, 0).GetComponent<tk2dSprite> ();
				lc [i].boxOpened = Obj ("opened" + i, 0, 0).GetComponent<tk2dSprite> ();
			}
			lc [0].isMainController = true;
			lc [0].secondController = lc [1];
			for (int side = 0; side < 2; side++) {
				GameObject truck = Obj ("truck" + side, 300 + 1400 * side, 900);
				truck.AddComponent<TruckScript> ();
				truck.AddComponent<Animation> ().AddClip (new AnimationClip ("drive", 4f), "drive");
				Transform content = Obj ("Content", 300 + 1400 * side, 900, 0, 0, truck.transform).transform;
				foreach (string n in names) {
					// Each truck holds an inactive copy of every possible object; each copy knows
					// both boxes and both controllers.
					Object24 o = Obj (n, 300 + 1400 * side, 950, 100, 100, content).AddComponent<Object24> ();
					o.boxPos = lc [0].box.transform;
					o.controller = lc [0];
					o.boxPos2 = lc [1].box.transform;
					o.controller2 = lc [1];
					o.gameObject.SetActive (false);
				}
				GameObject prefab = Host.Prefab (truck);
				if (side == 0) lc [0].truckLeft = prefab; else lc [0].truckRight = prefab;
			}
		});
		LevelController24 a = GameObject.Find ("controller0").GetComponent<LevelController24> (), b = GameObject.Find ("controller1").GetComponent<LevelController24> ();
		// Right after loading, the main controller's text is expected to read "box0", a line
		// break, then "1/2".
		Assert.Equal ("box0\n1/2", a.textMesh.text);
		// At most 100 rounds. In each round, every unfinished controller with a current object has
		// that object, found by name, dragged onto its box.
		for (int i = 0; i < 100 && !(a.Finished && b.Finished); i++) {
			foreach (LevelController24 c in new[] { a, b }) {
				// GameObject.Find sees only active objects, so the inactive copies still in a
				// truck are skipped.
				GameObject item = c.currentObject < 0 || c.Finished ? null : GameObject.Find (c.possibleObjects [c.currentObject].name);
				if (item != null) Drag (item.transform.position, c.box.transform.position);
			}
			Host.Run (10);
		}
		Assert.Equal (2, a.boxToFilled);
		Assert.Equal (2, b.boxToFilled);
		Host.Run (30);
		Assert.NotNull (GameObject.Find ("cheese"));
		// Once both boxes are filled and Run(30) has passed, the cheese is expected to show and
		// box0 to be gone.
		Assert.Null (GameObject.Find ("box0"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L12_Robot ()
	{
		string[] parts = { "bulb1", "bulb0", "arm", "anthena", "head", "hand", "hearth" };
		Load (26, () => {
			for (int i = 0; i < parts.Length; i++)
				Slot ("slot-" + parts [i], 200 + 250 * i, 1000, Tool (parts [i], 200 + 250 * i, 200, "light bulb", "light bulb2").gameObject, parts [i], 0, parts [i], 1);
			l26LBulb lb = GameObject.Find ("bulb1").AddComponent<l26LBulb> ();
			lb.nastroj = lb.GetComponent<Nastroj> ();
			lb.sprite = lb.GetComponent<tk2dSprite> ();
			lb.sprite2 = GameObject.Find ("bulb0").GetComponent<tk2dSprite> ();
			lb.darkness = Obj ("darkness", 1024, 768, 0);
			l26Hearth h = Obj ("heart", 1024, 1300, 0).AddComponent<l26Hearth> ();
			h.sprite = Sprite (h.gameObject, 100, 100, "heart", "heart-2");
		});
		Host.Run (5);
		// Darkness is expected to be gone five steps after loading.
		Assert.Null (GameObject.Find ("darkness"));
		Host.MouseAt (At ("bulb1"));
		// Holding the mouse button on bulb1 must bring the darkness back, and releasing it must
		// remove it again.
		Host.SetMouseButton (0, true);
		Host.Run (3);
		Assert.NotNull (GameObject.Find ("darkness"));
		Host.SetMouseButton (0, false);
		Host.Run (3);
		Assert.Null (GameObject.Find ("darkness"));
		for (int i = 0; i < parts.Length; i++) {
			Drag (At (parts [i]), At ("slot-" + parts [i]));
			Host.Run (20);
			// Darkness must stay for the first six placements and be gone after the seventh, the
			// last in parts.
			Assert.Equal (i < parts.Length - 1, GameObject.Find ("darkness") != null);
		}
		Assert.Equal (1, LH.getLevelData (26, "robotState"));
		Assert.Equal ("light bulb2", GameObject.Find ("bulb0").GetComponent<tk2dSprite> ().GetCurrentSpriteDef ().name);
		tk2dSprite heart = GameObject.Find ("heart").GetComponent<tk2dSprite> ();
		var seen = new System.Collections.Generic.HashSet<string> ();
		// Samples the heart frame before each of 61 frames; the heart is expected to show both
		// frames within that span.
		for (int i = 0; i < 61; i++, Host.Frame ()) seen.Add (heart.GetCurrentSpriteDef ().name);
		Assert.Equal (2, seen.Count);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L13_Candles ()
	{
		Load (27, () => {
			GameObject lighter = Tool ("lighter", 1800, 1300).gameObject;
			Candlemanager cm = new GameObject ("candles").AddComponent<Candlemanager> ();
			cm.fires = new GameObject[5];
			for (int i = 0; i < 5; i++) {
				// Slot keys are built as "0in" to "4in"; each needs 0 and writes 1 when its candle
				// is placed.
				PositionForObject pf = Slot ("holder" + i, 300 + 350 * i, 800, Tool ("candle" + i, 300 + 350 * i, 200).gameObject, i + "in", 0, i + "in", 1);
				(cm.fires [i] = Obj ("fire" + i, 300 + 350 * i, 950)).SetActive (false);
				OnObjectUseDisableAnother od = pf.gameObject.AddComponent<OnObjectUseDisableAnother> ();
				od.ToolToChange = lighter;
				od.objectToChange = cm.fires [i];
				od.EnableOrDisable = true;
				// The lighter is set to enable the flame, with enableReq0 and enableMod0 both
				// turned off.
				od.enableReq0 = od.enableMod0 = false;
			}
		});
		for (int i = 0; i < 5; i++) Drag (At ("candle" + i), At ("holder" + i));
		Host.Run (60);
		Assert.Equal (1, LH.getLevelData (27, "4in"));
		Drag (At ("lighter"), At ("holder1"));
		Host.Run (15);
		// A flame lit out of order shows after 15 steps and is expected to be gone after 120 more.
		Assert.NotNull (GameObject.Find ("fire1"));
		Host.Run (120);
		Assert.Null (GameObject.Find ("fire1"));
		// The lighting order 3, 1, 2, 4, 0, with 70 steps each, is the order expected to set
		// cheeseState and disable the manager.
		foreach (int i in new[] { 3, 1, 2, 4, 0 }) {
			Drag (At ("lighter"), At ("holder" + i));
			Host.Run (70);
		}
		Assert.Equal (1, LH.getLevelData (27, "cheeseState"));
		Assert.False (GameObject.Find ("candles").GetComponent<Candlemanager> ().enabled);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L14_SumsQuiz ()
	{
		Random.seed = 4;
		Load (28, () => {
			GameScript gs = new GameObject ("quiz").AddComponent<GameScript> ();
			(gs.backGround = Obj ("room", 100, 100)).SetActive (false);
			gs.bubbles = Obj ("bubbles", 100, 300);
			(gs.cheese = Item ("cheese", 1024, 1300)).SetActive (false);
			gs.triangle = Obj ("triangle", 300, 1000);
			gs.square = Obj ("square", 500, 1000);
			gs.circle = Obj ("circle", 700, 1000);
			gs.ghostScore = new GameObject ("ghostScore").AddComponent<tk2dTextMesh> ();
			gs.playerScore = new GameObject ("playerScore").AddComponent<tk2dTextMesh> ();
			gs.textStatement = new GameObject ("statement").AddComponent<tk2dTextMesh> ();
			// One AudioSource is shared by all four sound fields.
			gs.goodAnswer = gs.wrongAnswer = gs.gameLost = gs.gameWon = gs.gameObject.AddComponent<AudioSource> ();
			for (int i = 0; i < 4; i++) {
				Button28Script b = Obj ("b" + i, 600 + 400 * i, 300).AddComponent<Button28Script> ();
				b.GS = gs;
				// b0 and b1 belong to the player and b2 and b3 to the ghost; even indices answer
				// true and odd ones false.
				b.target = i % 2 == 0;
				b.playerOwned = i < 2;
			}
		});
		// Every statement starting with 'F' must be false: digits at indices 2 and 4 and a number
		// from index 6. For example, digits 3 and 4 with result 8 pass, since 7 ≠ 8.
		Assert.All (GameObject.Find ("quiz").GetComponent<GameScript> ().possibleStatements.Where (s => s [0] == 'F'), s => Assert.NotEqual (s [2] - '0' + s [4] - '0', int.Parse (s.Substring (6))));
		tk2dTextMesh statement = GameObject.Find ("statement").GetComponent<tk2dTextMesh> (), score = GameObject.Find ("playerScore").GetComponent<tk2dTextMesh> ();
		System.Func<bool> right = () => {
			// Splitting "3+4=7" on '+' and '=' gives 3, 4 and 7, and the check returns true.
			string[] n = statement.text.Split ('+', '=');
			return int.Parse (n [0]) + int.Parse (n [1]) == int.Parse (n [2]);
		};
		// Clicks at least once, then keeps answering correctly while the shown statement is true,
		// up to 8 clicks, so it stops on a false one.
		for (int i = 0; i == 0 || i < 8 && right (); i++) Click (At (right () ? "b0" : "b1"));
		int before = int.Parse (score.text.Split ('/') [0]);
		// Answers "true" to the false statement left by the loop; the player's score must drop by
		// one out of 10.
		Click (At ("b0"));
		Assert.Equal (before - 1 + "/10", score.text);
		// Answers correctly until screenSwap leaves 0, capped at 40 clicks, then expects 3 and the
		// room shown in place of the quiz.
		for (int i = 0; i < 40 && LH.getLevelData (28, "screenSwap") == 0; i++) Click (At (right () ? "b0" : "b1"));
		Assert.Equal (3, LH.getLevelData (28, "screenSwap"));
		Assert.NotNull (GameObject.Find ("cheese"));
		Assert.NotNull (GameObject.Find ("room"));
		Assert.Null (GameObject.Find ("quiz"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void L15_Clocks ()
	{
		int[] target = { 3, 7, 11 };
		Load (31, () => {
			ClockScript[] c = new ClockScript[3];
			for (int i = 0; i < 3; i++) {
				GameObject clock = Obj ("clock" + i, 400 + 600 * i, 700, 200, 200);
				c [i] = clock.AddComponent<ClockScript> ();
				c [i].NeedleTransform = Obj ("needle" + i, 400 + 600 * i, 700, 0, 0, clock.transform).transform;
				c [i].TargetTime = target [i];
			}
			c [0].c0 = c [1];
			c [0].c1 = c [2];
		});
		for (int i = 0; i < 3; i++) {
			// Asked before each clock is set, so the counter must stay 0 while any clock is still
			// wrong and reach 3 only when all three match.
			Assert.Equal (0, LH.getLevelData (31, "clocks"));
			ClickTimes ("clock" + i, target [i]);
		}
		Assert.Equal (3, LH.getLevelData (31, "clocks"));
		Assert.Equal (270f, GameObject.Find ("needle0").transform.localEulerAngles.z, 1);
		// Clock2 is at 11; one more click wraps it to 0 and drops the counter to 0, and 11 more
		// bring it back to 11 and 3.
		ClickTimes ("clock2", 1);
		Assert.Equal (0, GameObject.Find ("clock2").GetComponent<ClockScript> ().CurrentTime);
		Assert.Equal (0, LH.getLevelData (31, "clocks"));
		ClickTimes ("clock2", 11);
		Assert.Equal (3, LH.getLevelData (31, "clocks"));
		Assert.Empty (Host.exceptions);
	}
}
