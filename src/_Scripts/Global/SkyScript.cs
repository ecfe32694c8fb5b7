/*
 * Spins the object about its z axis, 10 degrees per TimeScript.currentDelta unit.
 */
using UnityEngine;



public class SkyScript : MonoBehaviour
{	
	private void Start()
	{
			
	} 
	
	private void Update()
	{
		transform.Rotate(0,0,TimeScript.currentDelta * 10);
	}
}
