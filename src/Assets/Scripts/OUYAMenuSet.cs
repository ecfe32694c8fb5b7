/*
 * Manages groups of menu items that are shown one group at a time. OUYAMenus holds every set that
 * has run Start. SetActiveMenu switches the active set by name. An active set slides into its
 * start position and an inactive one slides 50 units below it. ButtonAction maps button names to
 * menu switches, settings, scene loads and a purchase request.
 */
using UnityEngine;
using System.Collections.Generic;

public static class OUYAMenus{
	public static List<OUYAMenuSet> sets = new List<OUYAMenuSet>();
	
	/// <summary>
	/// Every set whose name matches is activated and reset, and all others are deactivated. A name
	/// matching no set hides them all.
	/// </summary>
	public static void SetActiveMenu(string menuName){	
		for(int s = 0; s < sets.Count; s++){
			if (sets[s].menuName == menuName){
				sets[s].activeMenu = true;
				sets[s].ResetMenu();
			}
			else{
				sets[s].activeMenu = false;
			}
		}
	}
}

public class OUYAMenuSet : MonoBehaviour {

	public bool activeMenu;
	public string menuName = string.Empty;
	public List<OUYAMenuItem> menuItems = new List<OUYAMenuItem>();

	Vector3 startPos;
	public LevelInfoScriptThing[] levels;
	public bool resetOnActivate;
	public OUYAMenuItem initItem;

	/// <summary>
	/// Applies only when resetOnActivate is set, and then needs initItem assigned. Writing 2 into
	/// every item's inputWait makes them ignore held input briefly after the switch.
	/// </summary>
	public void ResetMenu(){
		if (!resetOnActivate)
			return;

		for(int m = 0; m < menuItems.Count; m++){
			menuItems[m].highlighted = false;
			menuItems[m].inputWait = 2;
		}
		
		initItem.highlighted = true;
	}

	void Start(){
		OUYAMenus.sets.Add(this);
		startPos = transform.localPosition;
		ScreenScaler.ScreenSizeChange(0f);
	}

	void Update(){

		Vector3 origPos = transform.localPosition;

		if (activeMenu){
			transform.localPosition = startPos;
		}
		else{
			transform.localPosition = startPos + Vector3.up * -50f;
		}

		// Lerps from last frame's position toward the target, so the set eases in or out.
		transform.localPosition = Vector3.Lerp(origPos, transform.localPosition, Time.deltaTime * 10);
	}

	public void ButtonAction(string buttonName){
		switch (buttonName){
		case "BUYNOW":
			OUYAMenus.SetActiveMenu("TOP");
			// A purchase is requested through OuyaSDK with the full-game unlock identifier.
			OuyaSDK.requestPurchase(new OuyaSDK.Purchasable("roseandtime_fullgameunlock"));
			break;
		case "BUY":
			OUYAMenus.SetActiveMenu("BUY");
			break;
		case "SCREENSIZEUP":
			ScreenScaler.ScreenSizeChange(0.025f);
			break;
		case "SCREENSIZEDOWN":
			ScreenScaler.ScreenSizeChange(-0.025f);
			break;
		case "PLAY":
			GameObject.Find("Main Camera").GetComponent<TitleScript>().Delme_LoadLevelData();
			GameObject.Find("Main Camera").GetComponent<TitleScript>().menuState = "levelSelect";
			OUYAMenus.SetActiveMenu("LEVELSELECT");
			break;
		case "OPTIONS":
			OUYAMenus.SetActiveMenu("OPTIONS");
			break;
		case "ABOUT":
			OUYAMenus.SetActiveMenu("ABOUT");
			break;
		case "TOP":
			OUYAMenus.SetActiveMenu("TOP");
			break;
		case "QUIT":
			Application.Quit();
			break;
		case "QUITTOMENU":
			Application.LoadLevel("title");
			break;
		case "RESUMEGAME":
			GameObject.Find("Player").GetComponent<PlayerScript>().paused = false;
			Screen.lockCursor = true;
			break;
		case "RESTARTLEVEL":
			Application.LoadLevel(Application.loadedLevel);
			break;
		case "MUTEMUSIC":
			TimeScript.mute = !TimeScript.mute;
			break;
		case "CLEARDATA":
			OUYAMenus.SetActiveMenu("CLEARDATA");
			break;
		case "PAUSEOPTIONS":
			OUYAMenus.SetActiveMenu("PAUSEOPTIONS");
			break;
		case "PAUSEMENU":
			OUYAMenus.SetActiveMenu("PAUSEMENU");
			break;
		case "CLEARDATANOW":
			// Marks every level in this set's levels array as not done in PlayerPrefs.
			for (int i = 0; i < levels.Length; i ++){
				PlayerPrefs.SetString(levels[i].sceneName + "_done", "false");
			}
			OUYAMenus.SetActiveMenu("TOP");
			break;
			
		default:
			Debug.Log("No Button action for button '" + buttonName + "'");
			break;
		}

		// "LOADLEVEL_" names are not switch cases, so the default log line runs first. The text
		// after the first underscore is then used as the scene name.
		if (buttonName.Length >= 9 && buttonName.Substring(0, 9) == "LOADLEVEL"){
			string[] splitName = buttonName.Split('_');
			TimeScript.currentLevel = splitName[1];
			Application.LoadLevel(splitName[1]);
		}
	}
}
