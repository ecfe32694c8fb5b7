using UnityEngine;

public class CrystalScript : MonoBehaviour {

	public Vector3 pos;
	public int crystalID;
	
	public GameObject[] crystalSpawns;
	public GameObject[] playerSpawns;
	
	// Use this for initialization
	void Start () {
	
		// Bobbing is added to this start position, so any move made to the transform while playing
		// is overwritten each frame.
		pos=transform.position;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if (TimeScript.playing)
		{
			// Spins 40 per unit of TimeScript.currentDelta, and height swings 0.3 either side of
			// pos.
			transform.Rotate(new Vector3(0, 0, TimeScript.currentDelta * 40.0f));
			transform.position = pos + (Vector3.up * Mathf.Sin(TimeScript.currentTime*1.5f) * 0.3f);
			
		}
		
	}
	
	
}
