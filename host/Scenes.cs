// The game's scenes, built in code in place of Unity's scene files (art is blank placeholders), and
// the line that tells what a player sees of each.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Build fills GameObject.live for a level name when Game.Load calls it, and State reads the
/// scripts back from that list for the line Game prints after each frame.
/// </summary>
public static class Scenes {
	// The level list: a story first, "Gravity" the last level of the demo.
	public static readonly string[] Levels = { "Story", "FirstSteps", "Echoes", "Elevation", "LockStep", "Crossing", "Patience", "Relay", "Mirror", "Overlap", "Ladder", "Doors", "Gravity", "Finale" };
	/// <summary>
	/// The load order: "title" first, the fourteen levels, then "demoEnd" and "delmewin"; Game
	/// loads All[0] at start.
	/// </summary>
	public static readonly string[] All = ("title," + string.Join(",", Levels) + ",demoEnd,delmewin").Split(',');

	/// <summary>
	/// The title is tested first because it is not in Levels; a level gets the one after it as
	/// next, and Finale, index 13, gets "delmewin". For example Echoes, index 2, leads to
	/// Elevation; demoEnd, in neither, gets the end screen.
	/// </summary>
	public static void Build (string name, bool mobile) {
		int index = Array.IndexOf(Levels, name);
		string next = index + 1 < Levels.Length ? Levels[index + 1] : "delmewin";
		if (name == "title")
			Title(mobile);
		else if (index == 0)
			Story(next);
		else if (index > 0)
			Level(next, mobile);
		else
			Make("End", Vector3.zero, null).AddComponent<DelmeScript>();
	}

	/// <summary>
	/// The parent is set before the position because the parent setter keeps world position; in the
	/// other order the given position would land in world space.
	/// </summary>
	static GameObject Make (string name, Vector3 localPosition, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	/// <summary>
	/// The layer is set on the whole GameObject: 2 for touch controls, 8 for the button plate, 0
	/// elsewhere.
	/// </summary>
	static Collider Box (GameObject go, Vector3 size, int layer) {
		Collider box = go.AddComponent<Collider>();
		box.size = size;
		go.layer = layer;
		return box;
	}

	static Renderer Shown (GameObject go, bool enabled) {
		Renderer r = go.AddComponent<Renderer>();
		r.enabled = enabled;
		return r;
	}

	/// <summary>
	/// Returns the same object so a name can be given inline; TitleState reports texture names read
	/// back from these.
	/// </summary>
	static T Named<T> (T obj, string name) where T : UnityEngine.Object {
		obj.name = name;
		return obj;
	}

	/// <summary>
	/// Tagged MainCamera, the tag Unity's Camera.main looks for; TitleState reads Camera.main.rect.
	/// </summary>
	static GameObject MainCamera (Vector3 position) {
		GameObject cam = Make("Main Camera", position, null);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	/// <summary>
	/// TimeScript's Update copies the static mute flag to this AudioSource, and TitleState reads it
	/// back from here.
	/// </summary>
	static void Music () {
		GameObject music = Make("Music", Vector3.zero, null);
		music.AddComponent<AudioSource>();
		music.AddComponent<TimeScript>();
	}

	// A menu set with an item a button, one under another, each with its highlight and, when
	// mouse is set, a box for the pointer. "<NAME" is a back item that goes to NAME.
	static OUYAMenuSet Menu (string objectName, string menuName, bool mouse, params string[] buttons) {
		OUYAMenuSet set = Make(objectName, Vector3.zero, null).AddComponent<OUYAMenuSet>();
		set.menuName = menuName;
		set.resetOnActivate = true;
		OUYAMenuItem last = null;
		// Items go down one unit apiece from y 2, linked up and down in order; the first becomes
		// initItem and starts highlighted. For example "BUYNOW", "<TOP" gives BUYNOW at y 2 and an
		// item named "back" at y 1 whose buttonName is TOP.
		for (int i = 0; i < buttons.Length; i++) {
			bool back = buttons[i][0] == '<';
			// A zero box means no mouse collider, as Item checks, which is how the pause menus are
			// built.
			OUYAMenuItem item = Item(set, back ? "back" : buttons[i], new Vector3(0, 2 - i, 0), mouse ? new Vector3(4, 0.8f, 0.2f) : Vector3.zero);
			item.buttonName = back ? buttons[i].Substring(1) : buttons[i];
			item.backButtonActivates = back;
			if (last != null) {
				last.downOption = item;
				item.upOption = last;
			}
			else {
				set.initItem = item;
				item.highlighted = true;
			}
			last = item;
		}
		return set;
	}

	/// <summary>
	/// Each item gets a child highlight whose renderer starts off; MenuState treats a visible
	/// highlight as the highlighted item.
	/// </summary>
	static OUYAMenuItem Item (OUYAMenuSet set, string name, Vector3 position, Vector3 box) {
		GameObject go = Make(name, position, set.transform);
		OUYAMenuItem item = go.AddComponent<OUYAMenuItem>();
		item.menuset = set;
		if (box != Vector3.zero)
			item.mouseCollision = Box(go, box, 0);
		OUYAMenuHighlight highlight = Make("highlight", Vector3.zero, go.transform).AddComponent<OUYAMenuHighlight>();
		Shown(highlight.gameObject, false);
		highlight.menuItem = item;
		highlight.hideWhenNotHighlighted = true;
		return item;
	}

	static void Title (bool mobile) {
		InitScript init = Make("Init", Vector3.zero, null).AddComponent<InitScript>();
		init.isDemo = true;
		init.isMobile = mobile;
		TitleScript title = MainCamera(new Vector3(0, 0, -10)).AddComponent<TitleScript>();
		Music();

		Texture2D done = Named(new Texture2D(1, 1), "done"), dim = Named(new Texture2D(1, 1), "dim");
		// One LevelInfoScriptThing per entry of Levels, all sharing the done and dim textures; the
		// same array goes to the title, the clear-data menu and the scroller.
		LevelInfoScriptThing[] levels = new LevelInfoScriptThing[Levels.Length];
		for (int i = 0; i < levels.Length; i++) {
			levels[i] = Make("Level " + Levels[i], Vector3.zero, null).AddComponent<LevelInfoScriptThing>();
			levels[i].sceneName = Levels[i];
			levels[i].icon = done;
			levels[i].iconDim = dim;
		}
		title.levels = levels;

		OUYAMenuSet top = Menu("Menu_TOP", "TOP", true, "PLAY", "OPTIONS", "ABOUT", "BUY", "QUIT");
		top.activeMenu = true;
		// These Finds must follow Menu_TOP, which makes the only objects named BUY and QUIT.
		GameObject.Find("BUY").AddComponent<DemoMenuConditionalScript>().isBuyMenuItem = true;
		GameObject.Find("QUIT").AddComponent<DemoMenuConditionalScript>();
		Menu("Menu_OPTIONS", "OPTIONS", true, "SCREENSIZEUP", "SCREENSIZEDOWN", "MUTEMUSIC", "CLEARDATA", "<TOP");
		Menu("Menu_ABOUT", "ABOUT", true, "<TOP");
		Menu("Menu_BUY", "BUY", true, "BUYNOW", "<TOP");
		Menu("Menu_CLEARDATA", "CLEARDATA", true, "CLEARDATANOW", "<OPTIONS").levels = levels;

		// The level select: a row of levels, each with its icon, that scrolls to the highlighted one.
		OUYAMenuSet select = Menu("Menu_LEVELSELECT", "LEVELSELECT", true, "<TOP");
		// The scroller sits at the menu's origin, so each level item keeps its world x of 3 times
		// its index when reparented under it.
		OUYAMenuScroller scroller = Make("Scroller", Vector3.zero, select.transform).AddComponent<OUYAMenuScroller>();
		scroller.menuSet = select;
		scroller.levels = levels;
		scroller.demoIcon = Named(new Texture2D(1, 1), "locked");
		scroller.menuItems = new OUYAMenuItem[levels.Length];
		scroller.levelSelectIcons = new Renderer[levels.Length];
		for (int i = 0; i < levels.Length; i++) {
			OUYAMenuItem item = Item(select, Levels[i], new Vector3(3 * i, 0, 0), new Vector3(2.5f, 2, 0.2f));
			item.transform.parent = scroller.transform;
			scroller.menuItems[i] = item;
			scroller.levelSelectIcons[i] = Shown(item.gameObject, true);
			if (i > 0) {
				item.leftOption = scroller.menuItems[i - 1];
				item.leftOption.rightOption = item;
			}
		}
		// Menu made the back item initial and highlighted; this clears its highlight and makes the
		// first level the initial item.
		select.initItem.highlighted = false;
		select.initItem = scroller.menuItems[0];
	}

	static void Story (string next) {
		MainCamera(Vector3.zero);
		StoryScript story = Make("Story", Vector3.zero, null).AddComponent<StoryScript>();
		story.nextLevel = next;
		// Three slides, all hidden at build; State reports the first one whose renderer is on, or
		// slide 0 when none is.
		story.slides = new GameObject[3];
		for (int i = 0; i < 3; i++)
			story.slides[i] = Shown(Make("Slide " + (i + 1), Vector3.zero, null), false).gameObject;
	}

	// A level: a floor, the player, a crystal with two spawns, a button and a door over the second
	// crystal that opens while a crystal is taken and the button is pressed.
	static void Level (string next, bool mobile) {
		GameObject cam = MainCamera(Vector3.zero);
		Make("PauseCamera", Vector3.zero, null).AddComponent<Camera>().enabled = false;
		Menu("Menu_PAUSE", "PAUSEMENU", false, "RESUMEGAME", "RESTARTLEVEL", "PAUSEOPTIONS", "QUITTOMENU");
		Menu("Menu_PAUSESETTINGS", "PAUSEOPTIONS", false, "SCREENSIZEUP", "SCREENSIZEDOWN", "MUTEMUSIC", "<PAUSEMENU");
		Music();
		Make("Sky", Vector3.zero, null).AddComponent<SkyScript>();
		GameObject overlay = Make("Overlay", Vector3.zero, cam.transform);
		// The overlay is a camera child with four UV entries, all zero, and its renderer starts
		// off.
		overlay.AddComponent<MeshFilter>().mesh.uv = new Vector2[4];
		Shown(overlay, false);
		overlay.AddComponent<OverlayPlaneScript>();
		// The floor is centred at y -0.5 and 1 high, so its top is y 0, just below the spawns at y
		// 1.
		Box(Make("Floor", new Vector3(0, -0.5f, 0), null), new Vector3(20, 1, 20), 0);

		// The crystal starts at CrystalSpawn1 and the player, below, at PlayerSpawn1; the door
		// stands over CrystalSpawn2 at x 4, z 4.
		CrystalScript crystal = Make("Crystal", new Vector3(0, 1, 0), null).AddComponent<CrystalScript>();
		crystal.crystalSpawns = new[] { Make("CrystalSpawn1", new Vector3(0, 1, 0), null), Make("CrystalSpawn2", new Vector3(4, 1, 4), null) };
		crystal.playerSpawns = new[] { Make("PlayerSpawn1", new Vector3(0, 1, -6), null), Make("PlayerSpawn2", new Vector3(4, 1, 0), null) };

		ButtonScript button = Make("Button", new Vector3(0, -0.05f, -3), null).AddComponent<ButtonScript>();
		// One object is both the pressed part and the one whose material changes; its box, 0.1
		// high about y -0.05, tops out at the floor's y 0.
		button.buttonObj = button.buttonMatObj = Make("Plate", Vector3.zero, button.transform);
		Box(button.buttonObj, new Vector3(1.5f, 0.1f, 1.5f), 8);
		Shown(button.buttonObj, true);
		button.upMat = Named(new Material(), "up");
		button.downMat = Named(new Material(), "down");

		DoorScript door = Make("Door", new Vector3(4, 1.5f, 4), null).AddComponent<DoorScript>();
		door.crystal = crystal;
		door.requireButtons = true;
		door.buttons = new[] { button.gameObject };
		door.doorObj = Make("DoorBlock", Vector3.zero, door.transform);
		// The block is 3 high about y 1.5, so it spans y 0 to 3 while closed; State prints its
		// local y.
		Box(door.doorObj, new Vector3(2, 3, 2), 0);
		door.lockedScreen = Shown(Make("Locked", Vector3.zero, door.transform), true).gameObject;
		door.openScreen = Shown(Make("Open", Vector3.zero, door.transform), false).gameObject;

		// The past self is built as a template, then taken out of the scene by AsPrefab once its
		// children exist so they leave with it; the template itself never gets Start or Update and
		// State doesn't count it.
		GameObject past = Make("PastSelf", Vector3.zero, null);
		PastPlayer pastPlayer = past.AddComponent<PastPlayer>();
		pastPlayer.animObj = Make("Model", Vector3.zero, past.transform);
		pastPlayer.animObj.AddComponent<Animation>();
		pastPlayer.alertPlane = Shown(Make("Alert", Vector3.up * 2, past.transform), false).gameObject;
		pastPlayer.matObj = Make("Body", Vector3.zero, past.transform);
		Shown(pastPlayer.matObj, true).materials = new[] { new Material(), new Material() };
		pastPlayer.roseMat = Named(new Material(), "rose");
		pastPlayer.roseMat1 = Named(new Material(), "rose1");
		pastPlayer.roseGhost = Named(new Material(), "ghost");
		History history = Make("History", Vector3.zero, null).AddComponent<History>();
		history.pastPlayerPrefab = past.AsPrefab();

		GameObject player = Make("Player", new Vector3(0, 1, -6), null);
		player.AddComponent<CharacterController>().size = new Vector3(0.6f, 2, 0.6f);
		player.AddComponent<AudioSource>();
		PlayerScript ps = player.AddComponent<PlayerScript>();
		ps.mainCam = cam;
		ps.animObj = Make("Model", Vector3.zero, player.transform);
		ps.animObj.AddComponent<Animation>();
		ps.crystal = crystal;
		ps.history = history;
		ps.messageText = Make("Message", Vector3.zero, cam.transform).AddComponent<TextMesh>();
		ps.fadePlane = Shown(Make("Fade", Vector3.zero, cam.transform), true).gameObject;
		ps.nextLevel = next;
		ps.crystalCollect = Named(new AudioClip(), "crystal");

		if (mobile) {
			// The touch controls: boxes one unit in front of the camera, on layer 2.
			ps.joystick = Box(Make("Joystick", new Vector3(-0.6f, -0.3f, 1), cam.transform), new Vector3(0.3f, 0.3f, 0.01f), 2).gameObject;
			ps.joystickGraphic = Make("JoystickGraphic", Vector3.zero, ps.joystick.transform);
			ps.dragplane = Box(Make("DragPlane", new Vector3(0, 0, 1), cam.transform), new Vector3(4, 4, 0.01f), 2).gameObject;
			ps.pausebutton = Box(Make("PauseButton", new Vector3(0.8f, 0.4f, 1), cam.transform), new Vector3(0.2f, 0.2f, 0.01f), 2).gameObject;
			ps.coverEyesbutton = Box(Make("CoverEyesButton", new Vector3(0.8f, -0.3f, 1), cam.transform), new Vector3(0.2f, 0.2f, 0.01f), 2).gameObject;
			ps.rewindbutton = Box(Make("RewindButton", new Vector3(0.5f, -0.3f, 1), cam.transform), new Vector3(0.2f, 0.2f, 0.01f), 2).gameObject;
		}
	}

	/// <summary>
	/// The first component of type T in object creation order, enabled or not; null when no object
	/// has one.
	/// </summary>
	static T Find<T> () where T : Component {
		foreach (GameObject go in GameObject.live) {
			T c = go.GetComponent<T>();
			if (c != null)
				return c;
		}
		return null;
	}

	// A script's private field, for what the player sees of it.
	public static object Field (object obj, string name) {
		// A name GetField can't find among the type's non-public instance fields gives null, and
		// so an exception here.
		return obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
	}

	/// <summary>
	/// For example Flag(true, "paused") gives ", paused" and Flag(false, ...) an empty string, so
	/// only set flags appear.
	/// </summary>
	static string Flag (bool on, string name) {
		return on ? ", " + name : string.Empty;
	}

	public static string State () {
		string scene = Application.loadedLevelName;
		if (scene == "title")
			return TitleState();
		// A scene with a StoryScript reports its slide; one with neither story nor player, the end
		// screen, lists GUILayout.shown, which Game clears at the start of each frame.
		StoryScript story = Find<StoryScript>();
		if (story != null)
			return scene + ": slide " + (1 + Array.FindIndex(story.slides, s => s.renderer.enabled)) + " of " + story.slides.Length;
		PlayerScript ps = Find<PlayerScript>();
		if (ps == null)
			return scene + ": buttons " + string.Join(", ", GUILayout.shown);

		// Only PastPlayers in GameObject.live are counted, so the template is left out; alert is
		// on if any of them shows its alert plane.
		int pastSelves = 0;
		bool alert = false;
		foreach (GameObject go in GameObject.live) {
			PastPlayer p = go.GetComponent<PastPlayer>();
			if (p != null) {
				pastSelves++;
				alert |= p.alertPlane.renderer.enabled;
			}
		}
		// Time is counted from TimeScript.zeroTime; door is the door block's local y; camera is
		// the main camera's yaw and its distance from the player. The menu part is added only
		// while a menu is active.
		return string.Format("{0}: t {1:0.00}, player {2}, crystals {3}, past selves {4}{5}{6}{7}, message \"{8}\", overlay {9}, alert {10}, button {11}, door {12:0.00}, anim {13}, camera {14:0} at {15:0.0}",
			scene, TimeScript.currentTime - TimeScript.zeroTime, ps.transform.position, ps.crystal.crystalID, pastSelves,
			Flag(ps.paused, "paused"), Flag((bool)Field(ps, "won"), "won"), Flag((bool)Field(ps, "rewinding"), "rewinding"),
			ps.messageText.text, Find<OverlayPlaneScript>().renderer.enabled ? "on" : "off", alert ? "on" : "off",
			Find<ButtonScript>().pressed ? "down" : "up", Find<DoorScript>().doorObj.transform.localPosition.y, ps.animObj.animation.playing, ps.mainCam.transform.eulerAngles.y, Vector3.Distance(ps.mainCam.transform.position, ps.transform.position)) + MenuState(", ");
	}

	// The active menu and its highlighted item, as the highlights show them.
	static string MenuState (string before) {
		// Every active set's name is joined with no separator, and each visible highlight in an
		// active set adds a space and its item's name, as in "menu TOP, highlighted PLAY"; with no
		// active set the result is empty.
		string menu = string.Empty, highlighted = string.Empty;
		foreach (GameObject go in GameObject.live) {
			OUYAMenuSet set = go.GetComponent<OUYAMenuSet>();
			if (set != null && set.activeMenu)
				menu += set.menuName;
			OUYAMenuHighlight h = go.GetComponent<OUYAMenuHighlight>();
			if (h != null && h.renderer.enabled && h.menuItem.menuset.activeMenu)
				highlighted += " " + h.menuItem.gameObject.name;
		}
		return menu.Length == 0 ? string.Empty : before + "menu " + menu + ", highlighted" + highlighted;
	}

	static string TitleState () {
		string state = "title: " + MenuState(string.Empty);
		state += ", screen " + Camera.main.rect + ", music " + (Find<TimeScript>().audio.mute ? "muted" : "on");
		OUYAMenuScroller scroller = Find<OUYAMenuScroller>();
		// The level list is added only while the level select is the active menu, as
		// "Name=texture" pairs from the icon renderers.
		if (scroller.menuSet.activeMenu) {
			state += ", levels";
			for (int i = 0; i < scroller.levels.Length; i++)
				state += " " + scroller.levels[i].sceneName + "=" + scroller.levelSelectIcons[i].material.mainTexture.name;
		}
		return state;
	}
}
