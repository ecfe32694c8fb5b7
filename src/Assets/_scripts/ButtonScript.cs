using UnityEngine;

public class ButtonScript : MonoBehaviour {

	
	public GameObject buttonObj;
	public GameObject buttonMatObj;
	public Material upMat;
	public Material downMat;
	public bool pressed=false;
	private int pressInt;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (pressed)
		{
			// Press sets the count to 3, so pressed stays true for two Updates and clears on the
			// third. Pressing again restarts the count.
			pressInt--;
		
			if (pressInt==0)
			{
				pressed=false;
			}
		}
	
		//put material graphics and button depress
		if (pressed)
		{
			// Pressed look: the down material, with the button sunk 0.05 units below its parent's
			// origin.
			buttonMatObj.renderer.material=downMat;
			buttonObj.transform.localPosition = Vector3.up * -0.05f;
		}else
		{
			buttonMatObj.renderer.material=upMat;
			buttonObj.transform.localPosition = Vector3.zero;			
		}
	}
	
	public void Press()
	{
		pressed = true;
		pressInt=3;
	}
	
}
