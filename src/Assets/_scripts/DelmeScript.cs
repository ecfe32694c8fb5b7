/*
 * Frees the cursor, then each GUI pass draws a Replay button that reloads scene 0 and a Quit
 * button.
 */
using UnityEngine;

public class DelmeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Screen.lockCursor=false;
		
	}
	
	void OnGUI () {

		if (GUILayout.Button("Replay"))
		{
			Application.LoadLevel(0);
		}
		if (GUILayout.Button("Quit"))
		{
			Application.Quit();
		}
	
	}
}
