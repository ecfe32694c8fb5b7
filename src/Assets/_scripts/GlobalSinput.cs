/*
 * On the first call, creates one persistent GamePadSinput with the OUYA layout set to merge all
 * pads; any later call returns at once.
 */
using UnityEngine;

public static class GlobalSinput
{

	private static bool initialised;
	
	public static GamePadSinput gamepad = null;
	
	public static void Init()
	{
		if (initialised)
			return;
		initialised = true;
		
		GameObject newObj = new GameObject();
		newObj.AddComponent<GamePadSinput>();
		gamepad = newObj.GetComponent<GamePadSinput>();
		
		gamepad.defaultPadNumber = 0;
		gamepad.InitForOUYA(0);
	}
	
}
