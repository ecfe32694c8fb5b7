/*
 * Shows a scrolling overlay only while time is not moving forward, or while TimeScript.timeLerp is
 * set. The cached mesh UVs slide horizontally with the time delta and wrap vertically by ystep.
 */
using UnityEngine;

public class OverlayPlaneScript : MonoBehaviour {

	public float ystep = 0.33f;
	Vector2[] uvs;
	Mesh meshy;

	void Start () {
		meshy = GetComponent<MeshFilter>().mesh;
		uvs = meshy.uv;
	}
	
	void Update () {
		if (TimeScript.currentDelta > 0 && !TimeScript.timeLerp){
			renderer.enabled = false;
			return;
		}
		else{
			renderer.enabled = true;
		}

		for (int i = 0; i < uvs.Length; i ++){
			// The UVs are cached, so these offsets build up from frame to frame.
			uvs[i].x += TimeScript.currentDelta * 0.5f;
			uvs[i].y += ystep;
			if (uvs[i].y > 1){
				uvs[i].y -= 1;
			}
		}

		meshy.uv = uvs;
	}
}
