/*
 * Keeps the background camera rendering for shutoffFrameCount frames after each resize, then
 * disables it; the object survives scene loads.
 */
using UnityEngine;

public class ScreenScalerBGCam : MonoBehaviour
{

	public int shutoffFrameCount = 3;

	private void Start()
	{		
		DontDestroyOnLoad(gameObject);
	}

	private void Update()
	{				
		if (shutoffFrameCount > 0)
		{			
			shutoffFrameCount--;
			camera.enabled = true;
		}
		else
		{			
			camera.enabled = false;
		}
	}
}
