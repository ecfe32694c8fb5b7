/*
 * Static time and settings shared by all scripts; the instance's Update only copies the static
 * mute flag to its AudioSource each frame.
 */
using UnityEngine;

public class TimeScript : MonoBehaviour {

	public static float currentTime;
	public static float currentDelta;
	public static float zeroTime;
	public static float rewindSpeed;
	public static bool timeLerp;
	public static bool playing;
	public static bool demo;
	public static bool mobile;
	public static bool mute;
	public static string currentLevel = string.Empty;

	void Update () {
		audio.mute = mute;
	}
}
