/*
 * Holds the title's level list; Delme_LoadLevelData refreshes each level's completed flag from
 * saved prefs.
 */
using UnityEngine;

public class TitleScript : MonoBehaviour {

	public string menuState = string.Empty;
	public LevelInfoScriptThing[] levels;

	public void Delme_LoadLevelData () {
		for (int i = 0; i < levels.Length; i ++){
			levels[i].LoadLevelData();
		}
	}
}
