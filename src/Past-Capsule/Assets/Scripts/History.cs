/*
 * Keeps a last-in-first-out stack of past-player objects: AddMoments spawns one from the prefab,
 * hands it the recorded moments and the player, and pushes it, while PopPastSelf takes the newest
 * one's moments back and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;


public class History : MonoBehaviour {


	public GameObject pastPlayerPrefab;
	private List<GameObject> pastPlayers;

	// Use this for initialization
	void Start () {
		pastPlayers = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public GameObject AddMoments(List<PlayerMoment> addMoments, GameObject player) {
		GameObject pastPlayer = Instantiate(pastPlayerPrefab);
		pastPlayer.GetComponent<PastPlayer> ().InitialisePastPlayer (addMoments, player);
		pastPlayers.Add ( pastPlayer );

		return pastPlayer;
	}

	public List<PlayerMoment> PopPastSelf() {
		List<PlayerMoment> moments;

		// Needs at least one entry, so check PastSelfExists first; on an empty list the index is
		// -1 and the call throws.
		PastPlayer pastPlayer = pastPlayers [ pastPlayers.Count - 1 ].GetComponent<PastPlayer> ();
		moments = pastPlayer.GetMomentList();

		Destroy (pastPlayers[ pastPlayers.Count - 1 ] );
		pastPlayers.RemoveAt ( pastPlayers.Count - 1 );

		return moments;
	}

	public bool PastSelfExists() {
		if (pastPlayers.Count > 0) {
			return true;
		} else {
			return false;
		}
	}
}
