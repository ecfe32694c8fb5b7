/*
 * Copies the inspector's demo and mobile flags into TimeScript's static fields when the scene
 * starts.
 */
using UnityEngine;

public class InitScript : MonoBehaviour {

	public bool isDemo;
	public bool isMobile;
	
	// Use this for initialization
	void Start () {
		
		TimeScript.demo = isDemo;
		TimeScript.mobile = isMobile;
	}
	

}
