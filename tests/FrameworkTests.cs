/*
 * Drives the game's interactive components through scripted scenes and checks the results. Each
 * test calls Play, which registers an object-building callback with Scene, loads that level
 * through Host and runs a few frames. The test then feeds mouse input through Move, Press or
 * Click, or writes level data directly. It checks level-data values, rounded positions, sprite
 * names and active states. The helpers Go, Add, Tool, Slot and Cheese give each object a 100x100
 * sprite, so mouse hits land on it. Most tests end by expecting Host to have recorded no
 * exceptions.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FrameworkTests : GameTest
{
	/// <summary>
	/// Reads a named value from the LevelHandler singleton; values never set read back as 0 in
	/// these tests, such as dogDishState before the drop finishes.
	/// </summary>
	static int Val (string n) { return LevelHandler.getHandler ().getLevelData (n); }
	/// <summary>
	/// GameObject.Find sees only active objects, so this returns null for destroyed or deactivated
	/// objects; the Assert.Null checks rely on this, and P on such an object throws.
	/// </summary>
	static GameObject F (string n) { return GameObject.Find (n); }
	static Vector3 P (string n) { return F (n).transform.position; }
	/// <summary>
	/// Drags from the object's current position to (x, y, 0); Drag presses, moves in ten steps,
	/// releases and runs frames in between.
	/// </summary>
	static void Move (string n, float x, float y) { Drag (P (n), new Vector3 (x, y, 0)); }
	/// <summary>
	/// Compares rounded coordinates as text, so any position within about half a unit passes; for
	/// example 599.6, 1000.2 becomes "600,1000".
	/// </summary>
	static void At (string n, float x, float y) { Assert.Equal (x + "," + y, Math.Round (P (n).x) + "," + Math.Round (P (n).y)); }
	static string Spr (string n) { return F (n).GetComponent<tk2dSprite> ().GetCurrentSpriteDef ().name; }
	/// <summary>
	/// Sets the button without releasing it, so callers pair a true call with a false call; two
	/// frames run after the change.
	/// </summary>
	static void Press (Vector3 at, bool down) { Host.MouseAt (at); Host.SetMouseButton (0, down); Host.Run (2); }
	/// <summary>
	/// The callback runs only when LoadLevel builds the scene, not here; five frames then run
	/// before the test acts.
	/// </summary>
	static void Play (int level, Action objects) { Scene (level, objects); Host.LoadLevel (level); Host.Run (5); }

	/// <summary>
	/// With no sprite names, Sprite falls back to the object's own name as the single definition.
	/// </summary>
	static GameObject Go (string name, float x, float y, params string[] sprites)
	{
		GameObject g = new GameObject (name);
		g.transform.position = new Vector3 (x, y, 0);
		Sprite (g, 100, 100, sprites);
		return g;
	}

	/// <summary>
	/// The tag is set before AddComponent, so it is already in place when the component starts.
	/// </summary>
	static T Add<T> (string name, float x, float y, params string[] sprites) where T : Component
	{
		GameObject g = Go (name, x, y, sprites);
		if (typeof(Container).IsAssignableFrom (typeof(T))) g.tag = "container";
		return g.AddComponent<T> ();
	}

	/// <summary>
	/// Tools sit at y 1000; the tests expect a tool to go back there after a refused drop or a
	/// finished action.
	/// </summary>
	static Nastroj Tool (string name, float x, params string[] sprites)
	{
		Nastroj n = Add<Nastroj> (name, x, 1000, sprites);
		n.ACTION_TIME = 0.3f;
		return n;
	}

	/// <summary>
	/// Both the required and modified names are set to mod, with modValue 1, so a filled slot reads
	/// 1 under that name.
	/// </summary>
	static PositionForObject Slot (string name, float x, GameObject tool, string mod)
	{
		PositionForObject s = Add<PositionForObject> (name, x, 600);
		s.acceptableObject = tool; s.reqName = s.modName = mod; s.modValue = 1;
		return s;
	}

	/// <summary>
	/// The "art" child is added first, so Shown can find it at child index 0; callers add the
	/// level's own cheese script afterwards.
	/// </summary>
	static GameObject Cheese (bool enabled)
	{
		Predmet p = Add<Predmet> ("cheese", 1000, 700);
		p.enabled = enabled;
		new GameObject ("art").AddComponent<MeshRenderer> ().transform.parent = p.transform;
		p.gameObject.AddComponent<CheeseScript> ();
		return p.gameObject;
	}

	/// <summary>
	/// Reads the cheese's visibility from its art child's renderer rather than from the cheese
	/// itself.
	/// </summary>
	static bool Shown () { return F ("cheese").transform.GetChild (0).renderer.enabled; }

	[Fact]
	public void F1_DragItemIntoContainer ()
	{
		// The stain does not react to tools (onObjectUse is false); it waits for cupState to reach
		// 1 and then sets fridgeState.
		Play (1, () => {
			GameObject cup = Add<Predmet> ("cup", 600, 1000).gameObject;
			GameObject key = Add<Predmet> ("key", 850, 1000).gameObject;
			GameObject milk = Add<Predmet> ("milk", 1100, 1000).gameObject;
			SimpleContainer bin = Add<SimpleContainer> ("bin", 600, 500);
			bin.ObjectToPutIn = cup; bin.reqName = bin.modName = "cupState";
			Door door = Add<Door> ("door", 850, 500, "door", "door-open");
			door.key = "key"; door.unlockSprite = "door-open";
			Add<Predmet> ("bolt", 1350, 1000); Add<Predmet> ("latch", 1600, 1000);
			Door gate = Add<Door> ("gate", 1600, 500, "gate", "gate-open");
			// This gate needs both keys, so the bolt alone leaves it closed further down.
			gate.key = "bolt"; gate.key2Required = true; gate.key2 = "latch"; gate.unlockSprite = "gate-open";
			ContainerWithAnimation dish = Add<ContainerWithAnimation> ("dish", 1100, 500);
			dish.ObjectToPutIn = milk; dish.reqName = dish.modName = "dogDishState"; dish.anim_name = "fill";
			dish.gameObject.AddComponent<Animation> ().AddClip (new AnimationClip ("fill", 1f), "fill");
			DisappearingObject stain = Add<DisappearingObject> ("stain", 1350, 500);
			stain.onObjectUse = false; stain.reqName = "cupState"; stain.reqValue = 1; stain.modName = "fridgeState"; stain.modValue = 1;
		});
		Move ("cup", 600, 500);
		Host.Run (10);
		Assert.Equal (1, Val ("cupState"));
		Assert.False (F ("cup").renderer.enabled);
		Assert.False (F ("stain").renderer.enabled);
		Assert.Equal (1, Val ("fridgeState"));
		Move ("key", 850, 500);
		Host.Run (5);
		Assert.True (F ("door").GetComponent<Door> ().opened);
		Assert.Equal ("door-open", Spr ("door"));
		Assert.Equal (472, P ("door").y);
		Move ("bolt", 1600, 500);
		Host.Run (5);
		Assert.False (F ("gate").GetComponent<Door> ().opened);
		Move ("latch", 1600, 500);
		Host.Run (5);
		Assert.Equal ("gate-open", Spr ("gate"));
		// The dish's animation starts as soon as the drop ends, but dogDishState is still 0 until
		// more frames run.
		Move ("milk", 1100, 500);
		Assert.True (F ("dish").animation.isPlaying);
		Assert.Equal (0, Val ("dogDishState"));
		Host.Run (50);
		// canPutInObject runs twice a drop (Item, then putAnGameObjectInside): two events.
		Assert.Equal (2, Val ("dogDishState"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void F1_ItemMissesContainer ()
	{
		// The bin here requires cupState 1, while cupState is still 0, so even a drop right on it
		// is refused.
		Play (1, () => {
			GameObject cup = Add<Predmet> ("cup", 600, 1000).gameObject;
			Add<Predmet> ("ball", 850, 1000).gameObject.AddComponent<BoxCollider> ().gameObject.AddComponent<Rigidbody> ();
			Predmet egg = Add<Predmet> ("egg", 1100, 1000);
			egg.ActiveOnlyWhen0 = true; egg.reqName0 = "fridgeState"; egg.reqValue0 = 1;
			SimpleContainer bin = Add<SimpleContainer> ("bin", 600, 500);
			bin.ObjectToPutIn = cup; bin.reqName = bin.modName = "cupState"; bin.reqValue = 1;
		});
		// A drop that misses every container sends the cup back to its start at (600, 1000).
		Move ("cup", 900, 700);
		Host.Run (20);
		At ("cup", 600, 1000);
		Move ("cup", 600, 500);
		Host.Run (20);
		At ("cup", 600, 1000);
		Assert.Equal (0, Val ("cupState"));
		Move ("ball", 1200, 600);
		Host.Run (5);
		At ("ball", 1100, 890);
		// The egg is active only when fridgeState is 1, so with fridgeState at 0 the drag leaves
		// it in place and a press does not lift it.
		Move ("egg", 1100, 600);
		At ("egg", 1100, 1000);
		Press (P ("egg"), true);
		Assert.Equal (0, P ("egg").z);
		Press (P ("egg"), false);
		LevelHandler.getHandler ().appendData ("fridgeState", 1);
		// Once fridgeState is 1, holding the egg brings it 500 forward in z, and releasing it puts
		// it back at 0.
		Press (P ("egg"), true);
		Assert.Equal (-500, P ("egg").z);
		Press (P ("egg"), false);
		Assert.Equal (0, P ("egg").z);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void F2_UseToolOnTarget ()
	{
		Play (12, () => {
			Nastroj hammer = Tool ("hammer", 600, "hammer", "hammer-hit");
			hammer.ACTION_OBJ = "board"; hammer.ACTION_SPRITE = "hammer-hit";
			GameObject nail = Tool ("nail", 800).gameObject, peg1 = Tool ("peg1", 1000).gameObject, peg2 = Tool ("peg2", 1150).gameObject;
			Nastroj bucket = Tool ("bucket", 1400);
			bucket.ActiveOnlyWhen0 = true; bucket.reqName0 = "brushState"; bucket.reqValue0 = 1;
			bucket.gameObject.AddComponent<BucketFix> ();
			SimpleOnObjectUse board = Add<SimpleOnObjectUse> ("board", 600, 600);
			board.ToolToChange = hammer.gameObject; board.reqName = board.modName = "plank0"; board.modValue = 1;
			SpriteChangingObject sign = Add<SpriteChangingObject> ("sign", 750, 600, "sign", "sign-b");
			sign.ToolToChange = hammer.gameObject; sign.ChangeToSprite = "sign-b"; sign.reqName = sign.modName = "plank1"; sign.modValue = 1;
			Slot ("hole", 900, nail, "nail0State");
			MultiPositionForObject rack = Add<MultiPositionForObject> ("rack", 1100, 600);
			rack.list.Add (Slot ("slotA", 1050, peg1, "nail1State"));
			rack.list.Add (Slot ("slotB", 1150, peg1, "nail2State"));
			rack.list.ForEach (s => { s.gameObject.tag = "Untagged"; s.acceptableObject2 = peg2; });
			GameObject light = Go ("light", 1350, 800);
			light.SetActive (false);
			OnObjectUseDisableAnother lamp = Add<OnObjectUseDisableAnother> ("lamp", 1350, 600);
			lamp.ToolToChange = hammer.gameObject; lamp.objectToChange = light; lamp.EnableOrDisable = true;
			lamp.reqName0 = "plank0"; lamp.reqValue0 = 1; lamp.modName0 = "brushState"; lamp.modValue0 = 1;
			Nastroj tank = Tool ("tank", 1700);
			tank.ACTION_ANIMATION = 9;
			tank.gameObject.AddComponent<Animation> ().AddClip (new AnimationClip ("pour", 1f), "pour");
			SimpleOnObjectUse pot = Add<SimpleOnObjectUse> ("pot", 1700, 600);
			pot.ToolToChange = tank.gameObject; pot.reqName = pot.modName = "plank0-0"; pot.modValue = 1;
		});
		// The tank is drawn 500 in front of its depth while it pours.
		Move ("tank", 1700, 600);
		Host.Run (5);
		Assert.Equal (-500, P ("tank").z);
		Host.Run (10);
		Assert.Equal (1, Val ("plank0-0"));
		// The lamp needs plank0 to be 1 and plank0 is still 0, so the hammer is sent back and
		// light stays inactive; F therefore returns null.
		Move ("hammer", 1350, 600);
		Host.Run (20);
		At ("hammer", 600, 1000);
		Assert.Null (F ("light"));
		// While it acts, the hammer stays on the board with its hit sprite and a rotation; plank0
		// changes only after more frames.
		Move ("hammer", 600, 600);
		At ("hammer", 600, 600);
		Assert.Equal ("hammer-hit", Spr ("hammer"));
		Assert.NotEqual (0, F ("hammer").transform.eulerAngles.z);
		Assert.Equal (0, Val ("plank0"));
		Host.Run (10);
		Assert.Equal (1, Val ("plank0"));
		Host.Run (20);
		At ("hammer", 600, 1000);
		Move ("hammer", 750, 600);
		Host.Run (12);
		Assert.Equal (1, Val ("plank1"));
		Assert.Equal ("sign-b", Spr ("sign"));
		// The lamp activates light and fades its alpha up; brushState becomes 1 only once the fade
		// is done, which is checked after fifty more frames.
		Move ("hammer", 1350, 600);
		Host.Run (12);
		Assert.True (F ("light").activeSelf);
		Assert.InRange (F ("light").GetComponent<tk2dSprite> ().color.a, 0.01f, 0.9f);
		Assert.Equal (0, Val ("brushState"));
		Host.Run (50);
		Assert.Equal (1, F ("light").GetComponent<tk2dSprite> ().color.a, 1);
		Assert.Equal (1, Val ("brushState"));
		// The nail becomes a child of hole and its Nastroj is disabled. Both rack slots also
		// accept peg2, so peg2, dropped first, takes slotA and peg1 takes slotB.
		Move ("nail", 900, 600);
		Move ("peg2", 1100, 600);
		Move ("peg1", 1100, 600);
		Host.Run (15);
		Assert.Equal (F ("hole").transform, F ("nail").transform.parent);
		Assert.False (F ("nail").GetComponent<Nastroj> ().enabled);
		At ("peg2", 1050, 600);
		At ("peg1", 1150, 600);
		Assert.Equal ("1 1 1", Val ("nail0State") + " " + Val ("nail1State") + " " + Val ("nail2State"));
		// The bucket is draggable now because brushState is 1. It follows the held mouse to (1400,
		// 700), and when brushState drops to 0 mid-drag it goes back to its start while the button
		// is still down.
		Press (P ("bucket"), true);
		Press (new Vector3 (1400, 700, 0), true);
		Host.Run (8);
		At ("bucket", 1400, 700);
		LevelHandler.getHandler ().appendData ("brushState", 0);
		Host.Run (2);
		At ("bucket", 1400, 1000);
		Press (P ("bucket"), false);
		Assert.Empty (Host.exceptions);
	}

	/// <summary>
	/// A minimal ActivateItem that counts onAction calls; the test expects exactly one after a held
	/// press.
	/// </summary>
	class Knob : ActivateItem
	{
		public int n;
		public override void onStart () { }
		public override void onAction () { n++; }
	}

	[Fact]
	public void F3_ClickActions ()
	{
		Play (26, () => {
			Add<Knob> ("knob", 600, 1000);
			OnClickAnimation crank = Add<OnClickAnimation> ("crank", 750, 1000);
			crank.gameObject.AddComponent<Animation> ().AddClip (new AnimationClip ("turn", 0.5f), "turn");
			crank.reqName0 = crank.modName0 = "hand"; crank.modValue0 = 1;
			OnClickTransform arm = Add<OnClickTransform> ("arm", 900, 1000);
			arm.Position = new Vector3 (0, -200, 0); arm.reqName0 = arm.modName0 = "arm"; arm.modValue0 = 1;
			OnClickTransform slider = Add<OnClickTransform> ("slider", 1700, 1000);
			slider.Position = new Vector3 (-100, 0, 0); slider.repeatable = true; slider.enableReq0 = slider.enableMod0 = false;
			GameObject head = Go ("head", 1050, 600);
			head.GetComponent<tk2dSprite> ().color = Color.clear;
			head.SetActive (false);
			OnClickEnableAnotherObject hatch = Add<OnClickEnableAnotherObject> ("hatch", 1050, 1000);
			hatch.o = head; hatch.useAlphaOnTK2D = true; hatch.reqName0 = "hand"; hatch.reqValue0 = 1; hatch.modName0 = "head"; hatch.modValue0 = 1;
			OnClickDisableAnotherObject plug = Add<OnClickDisableAnotherObject> ("plug", 1200, 1000);
			plug.o = Go ("box", 1200, 600); plug.enableReq0 = false; plug.modName0 = "box"; plug.modValue0 = 1;
			SpriteChangingObject bulb = Add<SpriteChangingObject> ("bulb", 1350, 1000, "bulb", "bulb-on");
			bulb.onClick = true; bulb.ChangeToSprite = "bulb-on"; bulb.reqName = bulb.modName = "bulb0"; bulb.modValue = 1;
			SpriteChangingObject bulbB = Add<SpriteChangingObject> ("bulbB", 1350, 800, "bulb", "bulb-on");
			bulbB.onUseAnotherObject = false; bulbB.ChangeToSprite = "bulb-on"; bulbB.reqName = "bulb0"; bulbB.reqValue = 1; bulbB.modName = "bulb1"; bulbB.modValue = 1;
		});
		// The head starts inactive, so it is reached through hatch's o field instead of by name.
		Func<GameObject> head = () => F ("hatch").GetComponent<OnClickEnableAnotherObject> ().o;
		Press (P ("knob"), true);
		Host.Run (3);
		Assert.Equal (1, F ("knob").GetComponent<Knob> ().n);
		Press (P ("knob"), false);
		// The hatch requires hand to be 1, which only the crank sets once its animation ends, so
		// this first click does nothing.
		Click (P ("hatch"));
		Assert.False (head ().activeSelf);
		Click (P ("crank"));
		Assert.True (F ("crank").animation.isPlaying);
		Host.Run (30);
		Assert.Equal (1, Val ("hand"));
		Click (P ("hatch"));
		Assert.True (head ().activeSelf);
		Assert.Equal (1, Val ("head"));
		Host.Run (30);
		Assert.InRange (head ().GetComponent<tk2dSprite> ().color.a, 0.1f, 0.9f);
		Host.Run (100);
		Assert.True (head ().GetComponent<tk2dSprite> ().color.a >= 1);
		// The arm moves by its Position offset, from 1000 down to about 800, and sets arm to 1.
		Click (P ("arm"));
		Host.Run (30);
		Assert.InRange (P ("arm").y, 800, 805);
		Assert.Equal (1, Val ("arm"));
		// The slider is repeatable and has no requirement or modification, so each click moves it
		// another 100 left: 1700 to 1600 to 1500.
		Click (P ("slider"));
		Host.Run (30);
		Assert.InRange (P ("slider").x, 1600, 1605);
		Click (P ("slider"));
		Host.Run (30);
		Assert.InRange (P ("slider").x, 1500, 1510);
		Click (P ("plug"));
		Assert.False (F ("plug").GetComponent<OnClickDisableAnotherObject> ().o.activeSelf);
		Assert.Equal (1, Val ("box"));
		// bulbB ignores tool use and waits for bulb0 to become 1, which clicking bulb sets; both
		// bulbs then switch sprite.
		Assert.Equal ("bulb", Spr ("bulbB"));
		Click (P ("bulb"));
		Assert.Equal ("bulb-on", Spr ("bulb"));
		Assert.Equal ("bulb-on", Spr ("bulbB"));
		Assert.Equal (1, Val ("bulb1"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void F4_FreeDragAndSlots ()
	{
		Play (15, () => {
			// The ground box centred at (1000, 700) with size 800 by 400 spans x 600 to 1400 and y
			// 500 to 900; pieces dropped outside it return.
			BoxCollider2D ground = new GameObject ("ground").AddComponent<BoxCollider2D> ();
			ground.transform.position = new Vector3 (1000, 700, 0);
			ground.size = new Vector2 (800, 400);
			OnClickDisableAnotherObject lid = Add<OnClickDisableAnotherObject> ("lid", 1300, 1050);
			lid.o = lid.gameObject; lid.enableReq0 = lid.enableMod0 = false;
			TreeController tree = new GameObject ("tree").AddComponent<TreeController> ();
			// The tree's disableOnObject is lid, and the lid disables itself when clicked; before
			// that click, the leaf dropped on its node goes back.
			tree.modName = "branchState"; tree.modValue = 1; tree.disableOnObject = lid.gameObject;
			tree.nodes = new[] { "leaf", "twig" }.Select ((n, i) => {
				OnDragTranslate piece = Add<OnDragTranslate> (n, 700 + 200 * i, 1050);
				piece.colliders = new Collider2D[] { ground };
				TreeNode node = new GameObject ("node" + n).AddComponent<TreeNode> ();
				node.transform.position = new Vector3 (800 + 300 * i, 700, 0);
				node.lookingFor = new[] { piece.gameObject };
				return node;
			}).ToArray ();
		});
		Move ("leaf", 800, 700);
		At ("leaf", 700, 1050);
		Click (P ("lid"));
		// x 1450 is past the ground's right edge at 1400, so this drop is refused.
		Move ("leaf", 1450, 1050);
		At ("leaf", 700, 1050);
		Move ("leaf", 800, 700);
		Host.Run (2);
		At ("leaf", 800, 700);
		Assert.Equal (0, Val ("branchState"));
		// Dropping near the second node, at (1110, 690), snaps the twig onto it at (1100, 700);
		// with both nodes filled, branchState becomes 1.
		Move ("twig", 1110, 690);
		Host.Run (2);
		Assert.Equal (1, Val ("branchState"));
		At ("twig", 1100, 700);
		// Once the tree is complete, the placed leaf no longer moves when dragged.
		Move ("leaf", 1200, 800);
		At ("leaf", 800, 700);
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void F5_LevelRules ()
	{
		// One handler reference is used across the several Play loads in this test.
		LevelHandler lh = LevelHandler.getHandler ();
		Play (10, () => {
			new GameObject ("car").AddComponent<CarController> ();
			Cheese (false).AddComponent<Lvl10CheeseScript> ();
		});
		Assert.False (Shown ());
		lh.appendData ("fuelState", 2);
		lh.appendData ("heverState", 9);
		Host.Run (11);
		Assert.Equal (3, Val ("gasdoorState"));
		Assert.True (Shown ());
		Play (11, () => {
			Cheese (true).AddComponent<Lvl11Cheese> ();
			GameObject wheel = Tool ("wheel", 600).gameObject;
			wheel.AddComponent<OnClickTransform> ().enabled = false;
			wheel.AddComponent<WheelController> ();
		});
		Assert.False (Shown ());
		lh.appendData ("cheeseProductionState", 2);
		lh.appendData ("wheelState", 1);
		Host.Run (2);
		Assert.True (Shown ());
		Assert.False (F ("wheel").GetComponent<Nastroj> ().enabled);
		Assert.True (F ("wheel").GetComponent<OnClickTransform> ().enabled);
		Play (22, () => {
			LogicExtension le = new GameObject ("rules").AddComponent<LogicExtension> ();
			le.reqName0 = "lampState"; le.reqValue0 = 1; le.modName0 = "bookState"; le.modValue0 = 1;
			LogicExtension2 le2 = le.gameObject.AddComponent<LogicExtension2> ();
			// The second rule needs both bookState, set by the first rule from lampState, and
			// drawerState before it sets keyState.
			le2.reqName = new[] { "bookState", "drawerState" }; le2.reqValue = new[] { 1, 1 }; le2.modName = "keyState"; le2.modValue = 1;
			le.gameObject.AddComponent<MapFinishScript> ();
		});
		lh.appendData ("lampState", 1);
		lh.appendData ("drawerState", 1);
		// The map script is expected to set mapCompleteState once all six values are 1.
		foreach (string c in new[] { "eu", "na", "sa", "asia", "africa", "australia" }) lh.appendData (c + "_in", 1);
		Host.Run (3);
		Assert.Equal ("1 1 1", Val ("bookState") + " " + Val ("keyState") + " " + Val ("mapCompleteState"));
		// The callback fills in this local only when the scene loads, so it can be read only after
		// Play returns.
		GameObject opened = null;
		Play (25, () => {
			CasketLogic c = new GameObject ("casket").AddComponent<CasketLogic> ();
			c.closed = Go ("closed", 800, 700);
			opened = c.opened = Go ("opened", 800, 700);
			opened.SetActive (false);
		});
		// Three lock values at 2 are expected to open the casket, activating opened and destroying
		// closed.
		for (int i = 0; i < 3; i++) lh.appendData ("lock" + i, 2);
		Host.Run (50);
		Assert.True (opened.activeSelf);
		Assert.Null (F ("closed"));
		// The cheese stays at alpha 0 until screenSwap reaches 3, then becomes fully opaque and
		// shown.
		Play (28, () => Cheese (false).AddComponent<L28CheeseScript> ());
		Assert.Equal (0, F ("cheese").GetComponent<tk2dSprite> ().color.a);
		lh.appendData ("screenSwap", 3);
		Host.Run (2);
		Assert.Equal (1, F ("cheese").GetComponent<tk2dSprite> ().color.a);
		Assert.True (Shown ());
		GameObject truck = null;
		Play (30, () => {
			GameObject water = new GameObject ("water");
			water.AddComponent<WaterController> ();
			Add<Predmet> ("egg", 600, 1000, "half-egg", "egg").gameObject.AddComponent<EggScript> ();
			truck = new GameObject ("truck");
			truck.AddComponent<Animation> ().AddClip (new AnimationClip ("drive", 1f), "drive");
			GameObject cheese = Cheese (false);
			cheese.transform.parent = truck.transform;
			cheese.AddComponent<LV24CheeseScript> ().truckAnim = truck.animation;
			truck.SetActive (false);
		});
		// The truck was built inactive with the cheese under it; it is activated here once the
		// scene is loaded.
		truck.SetActive (true);
		truck.animation.Play (); // as the shown truck's animation plays automatically
		// With all four nail values at 1, waterState becomes 1 and water is destroyed, but the
		// cheese appears only after further frames.
		for (int i = 0; i < 4; i++) lh.appendData ("nail" + i + "s", 1);
		Host.Run (40);
		Assert.Equal (1, Val ("waterState"));
		Assert.Null (F ("water"));
		Assert.False (Shown ());
		Host.Run (15);
		Assert.True (Shown ());
		// The egg shows its "egg" sprite while held and goes back to "half-egg" on release.
		Press (P ("egg"), true);
		Assert.Equal ("egg", Spr ("egg"));
		Press (P ("egg"), false);
		Assert.Equal ("half-egg", Spr ("egg"));
		Assert.Empty (Host.exceptions);
	}

	[Fact]
	public void F5_RuleBranches ()
	{
		LevelHandler lh = LevelHandler.getHandler ();
		Play (30, () => {
			GameObject rules = new GameObject ("rules");
			rules.AddComponent<WaterController> ();
			foreach (string mod in new[] { "flower", "poison" }) {
				LogicExtension le = rules.AddComponent<LogicExtension> ();
				// Only the flower rule is onePass, so when both values are reset to 0, the poison
				// rule sets poison to 1 again and the flower rule does not.
				le.reqName0 = "feather"; le.reqValue0 = 1; le.modName0 = mod; le.modValue0 = 1; le.onePass = mod == "flower";
			}
			Predmet p = Cheese (true).GetComponent<Predmet> ();
			p.ActiveOnlyWhen0 = true; p.reqName0 = "bag"; p.reqValue0 = 1;
		});
		// waterState starts at 2 and is expected to stay 2 even with all four nails set, and the
		// rules object is expected to survive.
		lh.appendData ("waterState", 2);
		for (int i = 0; i < 4; i++) lh.appendData ("nail" + i + "s", 1);
		lh.appendData ("feather", 1);
		Host.Run (40);
		lh.appendData ("flower", 0);
		lh.appendData ("poison", 0);
		Host.Run (2);
		Assert.Equal ("2 0 1", Val ("waterState") + " " + Val ("flower") + " " + Val ("poison"));
		Assert.NotNull (F ("rules"));
		Assert.False (Shown ());
		// The cheese is active only when bag is 1, so it stays hidden until this write.
		lh.appendData ("bag", 1);
		Host.Run (2);
		Assert.True (Shown ());
	}

	[Fact]
	public void F6_DepthOrder ()
	{
		Play (2, () => {
			Go ("back", 800, 700).AddComponent<ZHandlerObject> ();
			Go ("front", 900, 700).AddComponent<ZHandlerObject> ();
		});
		// The copy is made after the scene has loaded, so the z checks compare it with objects
		// already placed.
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate (F ("back"));
		// Objects created earlier end up further back: back's z is greater than front's, and the
		// copy lies in front of both, between -501 and -500.
		Assert.True (F ("back").transform.position.z > F ("front").transform.position.z);
		Assert.True (F ("front").transform.position.z > copy.transform.position.z);
		Assert.InRange (copy.transform.position.z, -501, -500);
		Assert.Contains (copy, ZHandler.listedObjects);
	}
}
