// The start: plays Unity's part for Rose and Time. It builds each scene's objects (Scenes.cs), reads
// one line of typed input a frame, calls the scripts' Start, FixedUpdate, Update and OnGUI, carries
// out destroys, level loads and quitting, and prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs one frame per input step; Main stops reading once quit is set.
/// </summary>
public class Game {
	public bool quit;
	public int frame;
	readonly bool mobile;
	/// <summary>
	/// Behaviours that have already had Start; Load drops those whose objects were unloaded.
	/// </summary>
	HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	/// <summary>
	/// Clears the scene list, pending destroys, prefs and the quit flag so each Game starts from an
	/// empty scene, then loads All[0], the title.
	/// </summary>
	public Game (bool mobile) {
		this.mobile = mobile;
		GameObject.live.Clear();
		UnityEngine.Object.pendingDestroy.Clear();
		PlayerPrefs.saved.Clear();
		Application.quitRequested = false;
		Input.NextFrame(new string[0], new Dictionary<string, float>());
		Input.mousePosition = Vector3.zero;
		Application.levels = Scenes.All;
		Load(Scenes.All[0]);
	}

	// One line of input: items split by commas, held for "*N" frames.
	public void Run (string line) {
		List<string> keys = new List<string>();
		Dictionary<string, float> axes = new Dictionary<string, float>();
		List<Touch> touches = new List<Touch>();
		string click = null;
		int repeat = 1;
		foreach (string raw in line.Split(',')) {
			string item = raw.Trim();
			string[] words = item.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (item.Length == 0)
				continue;
			if (item[0] == '*')
				repeat = int.Parse(item.Substring(1));
			else if (words[0] == "pointer")
				Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
			else if (words[0] == "touch")
				touches.Add(new Touch { fingerId = int.Parse(words[1]), phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), words[2], true), position = new Vector2(Number(words[3]), Number(words[4])) });
			else if (words[0] == "click")
				click = item.Substring(6);
			else if (item.Contains("="))
				axes[item.Split('=')[0].Trim()] = Number(item.Split('=')[1]);
			else
				keys.Add(item);
		}
		// Every repeat gets the same input; a quit stops the remaining repeats.
		for (int i = 0; i < repeat && !quit; i++) {
			Input.NextFrame(keys, axes);
			Input.touches = touches.ToArray();
			GUILayout.clicked = click;
			Frame();
		}
	}

	/// <summary>
	/// Invariant culture parses "0.5" the same on any machine; bad text throws, and neither Run nor
	/// Main catches it.
	/// </summary>
	static float Number (string s) {
		return float.Parse(s.Trim(), CultureInfo.InvariantCulture);
	}

	List<MonoBehaviour> Behaviours () {
		List<MonoBehaviour> list = new List<MonoBehaviour>();
		foreach (GameObject go in GameObject.live.ToArray()) {
			foreach (Component c in go.Components) {
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
					list.Add((MonoBehaviour)c);
			}
		}
		return list;
	}

	/// <summary>
	/// A script without the method is skipped, and an exception thrown inside it is printed so the
	/// frame goes on.
	/// </summary>
	static void Call (MonoBehaviour b, string method) {
		MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null)
			return;
		try {
			m.Invoke(b, null);
		}
		catch (TargetInvocationException e) {
			Console.WriteLine("exception in " + b.GetType().Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
		}
	}

	void Frame () {
		frame++;
		Time.time += Time.deltaTime;
		GUILayout.shown.Clear();
		// Repeats until no new behaviour turns up, so objects made by a Start are started in the
		// same frame.
		for (List<MonoBehaviour> fresh; (fresh = Behaviours().FindAll(b => !started.Contains(b))).Count > 0; ) {
			foreach (MonoBehaviour b in fresh) {
				started.Add(b);
				Call(b, "Start");
			}
		}
		// Taken once, so behaviours made later this frame first run next frame; each method runs
		// on all of them before the next method.
		List<MonoBehaviour> running = Behaviours();
		foreach (string method in new[] { "FixedUpdate", "Update", "OnGUI" }) {
			foreach (MonoBehaviour b in running)
				Call(b, method);
		}
		// Destroys wait until every call of the frame is done.
		UnityEngine.Object.DestroyPending();
		// Quit is checked before a level load, so it wins and no state line is printed.
		if (Application.quitRequested) {
			Console.WriteLine("quit");
			quit = true;
			return;
		}
		if (Application.levelToLoad != null)
			Load(Application.levelToLoad);
		else
			Console.WriteLine("[" + frame + "] " + Scenes.State());
	}

	void Load (string name) {
		Application.levelToLoad = null;
		foreach (GameObject go in GameObject.live.ToArray()) {
			if (!go.transform.root.gameObject.keep)
				GameObject.live.Remove(go);
		}
		// Behaviours on kept objects stay marked and get no second Start.
		started.RemoveWhere(b => !GameObject.live.Contains(b.gameObject));
		Application.loadedLevelName = name;
		Console.WriteLine("load: " + name);
		Scenes.Build(name, mobile);
	}

	public static string Saved () {
		List<string> prefs = new List<string>();
		foreach (KeyValuePair<string, object> p in PlayerPrefs.saved)
			prefs.Add(p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
		return "saved: " + string.Join(", ", prefs);
	}

	public static void Main (string[] args) {
		Game game = new Game(Array.IndexOf(args, "--mobile") >= 0);
		string line;
		// Runs until end of input or a quit; the saved prefs print either way.
		while (!game.quit && (line = Console.ReadLine()) != null)
			game.Run(line);
		Console.WriteLine(Saved());
	}
}
