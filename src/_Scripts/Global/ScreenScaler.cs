/*
 * Shrinks the main camera's viewport around the screen centre by a saved offset. It also creates a
 * black background camera that draws beneath the main camera to clear the uncovered border.
 */
using UnityEngine;

public static class ScreenScaler
{
	private static Camera bgCam;
	private static Rect screenRect = new Rect(0,0,1,1);
	private static float screenSizeDiff = 0;

	public static void ScreenSizeChange(float sizeChange)
	{
		screenSizeDiff = PlayerPrefs.GetFloat("ScreenScale", screenSizeDiff);
		
		screenSizeDiff = screenSizeDiff + sizeChange;
		
		// The offset is clamped to -0.5..0, so the view never grows and keeps at least half the
		// screen's width and height.
		if (screenSizeDiff > 0)
		{
			screenSizeDiff = 0;
		}		
		if (screenSizeDiff < -0.5f)
		{
			screenSizeDiff = -0.5f;
		}		
		// The viewport stays centred: an offset of -0.2 gives x = y = 0.1 and width = height =
		// 0.8.
		screenRect = new Rect(0 - (screenSizeDiff * 0.5f), 0 - (screenSizeDiff * 0.5f), 1 + screenSizeDiff, 1 + screenSizeDiff);
		
		if (bgCam == null)
		{
			bgCam = new GameObject().AddComponent(typeof(Camera)) as Camera;
			bgCam.gameObject.AddComponent<ScreenScalerBGCam>();
			bgCam.backgroundColor = Color.black;
			bgCam.depth = -1;
			bgCam.cullingMask = 0;
		}	
		bgCam.gameObject.GetComponent<ScreenScalerBGCam>().shutoffFrameCount = 3;
		Camera.main.depth = 1;
		Camera.main.rect = screenRect;
		
		PlayerPrefs.SetFloat("ScreenScale", screenSizeDiff);
	}
}
