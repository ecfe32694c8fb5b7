using UnityEngine;

public class DemoMenuConditionalScript : MonoBehaviour {

	public bool isBuyMenuItem=false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Checked every frame, so it follows TimeScript.demo even when that is set after Start.
		// Outside demo mode the buy item is destroyed and other items move to local (0, -1.5, 0).
		if (isBuyMenuItem)
		{
			if (TimeScript.demo==false)
			{
				Destroy(this.gameObject);
			}
		}else
		{
			if (TimeScript.demo==false)
			{
				this.transform.localPosition = new Vector3(0, -1.5f, 0);
			}
		}
		
		
		
	}
}
