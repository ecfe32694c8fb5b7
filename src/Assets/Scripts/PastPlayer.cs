/*
 * Replays a recorded run of the player as a past self. It keeps a private copy of PlayerMoment
 * samples and each frame interpolates the sample for TimeScript.currentTime. Alert triggers when
 * it sees or touches the present player, and it presses buttons it stands on. After the recording
 * ends it switches to ghost materials and a holding animation.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class PastPlayer : MonoBehaviour {
	private PlayerMoment[] moments;
	public GameObject animObj;
	GameObject presentPlayer;
	public GameObject alertPlane;

	public GameObject matObj;
	public Material roseMat;
	public Material roseMat1;
	public Material roseGhost;

	GameObject movingPlatformObj;
	GameObject mainCam;

	void Start () {
		mainCam = GameObject.Find("Main Camera");
		movingPlatformObj = new GameObject();
	}

	/// <summary>
	/// InitialisePastPlayer must run before the first Update, with at least one moment. Each moment
	/// is copied into a new object, though parentObj still refers to the same GameObject.
	/// </summary>
	public void InitialisePastPlayer(List<PlayerMoment> addMoments, GameObject player){
		presentPlayer = player;

		moments = new PlayerMoment[addMoments.Count];
		
		for (int i = 0; i < moments.Length; i ++){
			PlayerMoment m = new PlayerMoment();
			m.time = addMoments[i].time;
			m.position = addMoments[i].position;
			m.lookDirection = addMoments[i].lookDirection;
			m.coveredEyes = addMoments[i].coveredEyes;
			m.animationTime = addMoments[i].animationTime;
			m.animation = addMoments[i].animation;
			m.parentObj = addMoments[i].parentObj;
			moments[i] = m;
		}
	}

	/// <summary>
	/// Returns fresh PlayerMoment copies, so callers can change the list without touching the
	/// replay.
	/// </summary>
	public List<PlayerMoment> GetMomentList(){
		List<PlayerMoment> m = new List<PlayerMoment>();

		for (int i = 0; i < moments.Length; i ++){
			PlayerMoment p = new PlayerMoment();
			p.time = moments[i].time;
			p.position = moments[i].position;
			p.lookDirection = moments[i].lookDirection;
			p.coveredEyes = moments[i].coveredEyes;
			p.animationTime = moments[i].animationTime;
			p.animation = moments[i].animation;
			p.parentObj = moments[i].parentObj;
			m.Add(p);
		}

		return m;
	}
	
	void Update () {

		// The last sample at or before the current time is chosen, which assumes the times ascend.
		// Before the first sample, index 0 is used.
		int curInd = 0;
		for (int i = 0; i < moments.Length; i ++){
			if (moments[i].time <= TimeScript.currentTime){
				curInd = i;
			}
		}

		PlayerMoment currentMoment = moments[curInd];

		if (curInd < moments.Length - 1){
			currentMoment = moments[curInd].Interpolate(moments[curInd + 1], TimeScript.currentTime);
		}

		transform.position = currentMoment.position;
		animObj.transform.LookAt(animObj.transform.position + currentMoment.lookDirection);
		animObj.animation.Play(currentMoment.animation);
		animObj.animation[moments[curInd].animation].normalizedTime = currentMoment.animationTime;

		// Positions recorded on a moving platform are local to it. The helper object is parented
		// to the platform to turn them into world space, then raised one unit.
		if (moments[curInd].parentObj != null){
			movingPlatformObj.transform.parent = moments[curInd].parentObj.transform;
			movingPlatformObj.transform.localPosition = currentMoment.position;
			transform.position = movingPlatformObj.transform.position + Vector3.up;
		}
		else{
			movingPlatformObj.transform.parent = null;
			movingPlatformObj.transform.localScale = Vector3.one;
		}

		bool alert = false;

		// Spotting only happens during the recording, not once it has ended.
		if (curInd < moments.Length - 1){
			if (Vector3.Distance(transform.position, presentPlayer.transform.position) < 4 && !moments[curInd].coveredEyes){
				Vector3 lookDir = moments[curInd].lookDirection;
				Vector3 dirToPlayer = presentPlayer.transform.position - transform.position;
				dirToPlayer.Normalize();
				
				// A dot product above 0.5 means within about 60 degrees of the look direction, if
				// that direction is unit length. The ray at 0.6 height must then reach the
				// player's own collider first.
				if (Vector3.Dot(lookDir, dirToPlayer) > 0.5f){
					Ray ray = new Ray(transform.position + Vector3.up * 0.6f, presentPlayer.transform.position + Vector3.up * 0.6f - (transform.position + Vector3.up * 0.6f));
					RaycastHit hit = new RaycastHit();
					float d = Vector3.Distance(presentPlayer.transform.position + Vector3.up * 0.6f, transform.position + Vector3.up * 0.6f);
					
					if (Physics.Raycast(ray, out hit, d)){
						if (hit.collider == presentPlayer.collider){
							alert = true;
						}
					}
				}
			}

			// Within 0.8 units the player counts as seen, whatever the facing.
			if (Vector3.Distance(transform.position, presentPlayer.transform.position) < 0.8f){
				alert = true;
			}
		}

		if (curInd < moments.Length - 1){
			Material[] mats = matObj.renderer.sharedMaterials;
			mats[0] = roseMat;
			mats[1] = roseMat1;
			matObj.renderer.sharedMaterials = mats;
		}
		else{
			Material[] mats = matObj.renderer.sharedMaterials;
			mats[0] = roseGhost;
			mats[1] = roseGhost;
			matObj.renderer.sharedMaterials = mats;
			animObj.animation.Play("crystalhold");
		}

		// Alerts are suppressed while TimeScript.timeLerp is set.
		if (alert && TimeScript.timeLerp){
			alert = false;
		}

		if (alert){
			alertPlane.renderer.enabled = true;
			alertPlane.transform.eulerAngles = new Vector3(0, mainCam.transform.eulerAngles.y + 180, 180);
			presentPlayer.GetComponent<PlayerScript>().Spotted();
		}
		else{
			alertPlane.renderer.enabled = false;
		}

		Ray rayButton = new Ray(transform.position, -Vector3.up);
		RaycastHit hitButton = new RaycastHit();
		// Only layer 8 is tested. The hit's parent is expected to hold a ButtonScript.
		int layerMask = 1 << 8;
		
		if (Physics.Raycast(rayButton, out hitButton, 1.2f, layerMask)){
			hitButton.transform.parent.GetComponent<ButtonScript>().Press();
		}
	}
}
