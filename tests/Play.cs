using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the host's game on typed frames, as a player types them, and returns what it printed.
static class Play {
	/// <summary>
	/// Assumes no saved progress: level select then opens on Story, so one step right reaches
	/// FirstSteps.
	/// </summary>
	public const string OpenFirstLevel = "return\n*4\nright\n*4\nreturn\n*3";
	// From the start: over the button (held for two seconds) to the first crystal, then from the
	// second spawn through the door to the second crystal, and the fade to the next level.
	public const string WinLevel = "w,*30\n*60\nw,*30\n*50\nw,*40\n*250";

	public static Game game;

	public static void Start (bool mobile = false) {
		// Mute is static and one test turns it on.
		TimeScript.mute = false;
		game = new Game(mobile);
		// ScreenScaler keeps the last size for a run that has no saved one.
		PlayerPrefs.SetFloat("ScreenScale", 0);
	}

	public static string Frames (string lines) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		// Restored in finally, so a throwing frame cannot leave later tests writing into this
		// buffer.
		try {
			foreach (string line in lines.Split('\n'))
				game.Run(line);
		}
		finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static string Last (string output) {
		// TrimEnd keeps a closing newline from making the last line empty.
		string[] lines = output.TrimEnd().Split('\n');
		return lines[lines.Length - 1];
	}

	public static T Get<T> (string objectName) where T : Component {
		return GameObject.Find(objectName).GetComponent<T>();
	}

	public static Vector3 Player { get { return GameObject.Find("Player").transform.position; } }
}
