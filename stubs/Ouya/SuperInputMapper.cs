// Stand-in for SuperInputMapper, the OUYA pad helper, not the helper itself: it reads the pad from
// the engine stand-in's typed input. A control of player 1's pad is typed under any of its KeyEnum
// names ("BUTTON_O", "AXIS_LSTICK_Y=0.8"), another pad's as "player2:BUTTON_O"; the calls without a
// player read any pad.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class SuperInputMapper {

	static IEnumerable<string> Names (OuyaSDK.KeyEnum key, OuyaSDK.OuyaPlayer player) {
		foreach (string name in Enum.GetNames(typeof(OuyaSDK.KeyEnum))) {
			if ((OuyaSDK.KeyEnum)Enum.Parse(typeof(OuyaSDK.KeyEnum), name) == key)
				yield return player == OuyaSDK.OuyaPlayer.player1 ? name : player + ":" + name;
		}
	}

	public static bool GetButton (OuyaSDK.KeyEnum key, OuyaSDK.OuyaPlayer player) {
		foreach (string name in Names(key, player)) {
			if (Input.GetKey(name))
				return true;
		}
		return false;
	}

	public static bool GetButtonDown (OuyaSDK.KeyEnum key, OuyaSDK.OuyaPlayer player) {
		foreach (string name in Names(key, player)) {
			if (Input.GetKeyDown(name))
				return true;
		}
		return false;
	}

	public static float GetAxis (OuyaSDK.KeyEnum key, OuyaSDK.OuyaPlayer player) {
		foreach (string name in Names(key, player)) {
			if (Input.GetAxis(name) != 0)
				return Input.GetAxis(name);
		}
		return 0;
	}

	public static bool GetButton (OuyaSDK.KeyEnum key) {
		foreach (OuyaSDK.OuyaPlayer player in Enum.GetValues(typeof(OuyaSDK.OuyaPlayer))) {
			if (GetButton(key, player))
				return true;
		}
		return false;
	}

	public static bool GetButtonDown (OuyaSDK.KeyEnum key) {
		foreach (OuyaSDK.OuyaPlayer player in Enum.GetValues(typeof(OuyaSDK.OuyaPlayer))) {
			if (GetButtonDown(key, player))
				return true;
		}
		return false;
	}

	public static float GetAxis (OuyaSDK.KeyEnum key) {
		foreach (OuyaSDK.OuyaPlayer player in Enum.GetValues(typeof(OuyaSDK.OuyaPlayer))) {
			if (GetAxis(key, player) != 0)
				return GetAxis(key, player);
		}
		return 0;
	}

	// The typed pad needs no polling.
	public static void UpdateJoysticks () {
	}
}
