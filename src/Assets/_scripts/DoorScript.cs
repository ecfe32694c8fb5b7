/*
 * Each frame the door opens unless a check fails: with requireCrystals, crystal.crystalID is below
 * requiredCrystals; with requireButtons, some listed ButtonScript is not pressed. An empty buttons
 * array passes. The door eases toward 3 units up, or back to zero, closing faster (rate 10) than
 * it opens (rate 4), and the locked and open screens swap to match.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour {

	public CrystalScript crystal;
	
	public bool requireCrystals = true;
	public int requiredCrystals = 1;
	public bool requireTime = false;
	public bool requireButtons = false;
	public GameObject[] buttons;
	
	public GameObject doorObj;
	
	public float openTime = 5.0f;
	public float closeTime = 10.0f;
	
	public GameObject lockedScreen;	
	public GameObject openScreen;	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		bool openDoor=true;
		if (requireCrystals)
		{
			if (crystal.crystalID<requiredCrystals)
			{
				openDoor=false;
			}
		}
		
		if (requireButtons)
		{
			for (int i=0; i<buttons.Length; i++)
			{
				if (buttons[i].GetComponent<ButtonScript>().pressed == false)
				{
					openDoor=false;
				}
			}
			
		}
		
		if (openDoor)
		{
			doorObj.transform.localPosition = Vector3.Lerp(doorObj.transform.localPosition, Vector3.up * 3.0f, Time.deltaTime * 4.0f);
			lockedScreen.renderer.enabled=false;
			openScreen.renderer.enabled=true;
		}
		else
		{
			doorObj.transform.localPosition = Vector3.Lerp(doorObj.transform.localPosition, Vector3.zero, Time.deltaTime * 10.0f);
			lockedScreen.renderer.enabled=true;
			openScreen.renderer.enabled=false;
		}
		
	}
}
