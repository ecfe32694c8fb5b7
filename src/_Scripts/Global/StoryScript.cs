/*
 * Shows one slide at a time and advances on any confirm input. Past the last slide, it marks the
 * current level done and loads nextLevel. Escape skips straight there without marking the level
 * done.
 */
using UnityEngine;

public class StoryScript : MonoBehaviour
{
	public GameObject[] slides;
	private int slideIndex;

	public string nextLevel = "asdf";

	private void Start()
	{
		ScreenScaler.ScreenSizeChange(0);
		
		GlobalSinput.Init();
		
		Screen.lockCursor = false;
		
	}

	private void Update()
	{
		if (GlobalSinput.gamepad.GetKeyDown("aButton") || Input.GetButtonDown("CoverEyes") || Input.GetKeyDown("mouse 0") || Input.GetKeyDown("return") || Input.GetKeyDown("enter") || Input.GetKeyDown("space"))
		{
			slideIndex++;
			
			// An index past the last slide ends the story; with an empty slides array, the first
			// press ends it.
			if (slideIndex > slides.Length - 1)
			{
				Screen.lockCursor = true;
								
				PlayerPrefs.SetString(TimeScript.currentLevel + "_done", "true");
				TimeScript.currentLevel = nextLevel;				
				Application.LoadLevel(nextLevel);
			}
		}

		if (Input.GetKeyDown("escape"))
		{
			Screen.lockCursor = true;
			TimeScript.currentLevel = nextLevel;
			Application.LoadLevel(nextLevel);
		}


		for (int i = 0; i < slides.Length; i++)
		{
			if (i == slideIndex)
			{
				slides[i].renderer.enabled = true;
			}
			else
			{
				slides[i].renderer.enabled = false;
			}
		}
	}
}
