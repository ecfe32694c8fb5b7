/*
 * One level's scene name and icons; completed is true only when PlayerPrefs holds "true" under
 * sceneName + "_done".
 */
using UnityEngine;

public class LevelInfoScriptThing : MonoBehaviour {

	public string sceneName = string.Empty;
	public Texture2D icon;
	public Texture2D iconDim;
	public bool completed;

	public void LoadLevelData () {
		completed = PlayerPrefs.GetString(sceneName + "_done", "false") == "true";
	}
}
