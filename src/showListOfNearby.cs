/*
 * Every frame, this rebuilds one box for each entry in GlobVals.nearbyPlayers under boxParent,
 * after destroying the boxes made on the frame before.
 */
using UnityEngine;
using System.Collections.Generic;

public class showListOfNearby : MonoBehaviour {

	public GameObject nearbyPlayerBox;
	public GameObject boxParent;
	List<GameObject> allNearby = new List<GameObject> ();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (allNearby.Count > 0) {
			for (int i = 0; i < allNearby.Count; i++) {
				DestroyImmediate (allNearby [i]);
			}
		}

		allNearby = new List<GameObject> ();

		if (GlobVals.nearbyPlayers.Count > 0) {
			for (int i = 0; i < GlobVals.nearbyPlayers.Count; i++) {
				GameObject box = Instantiate (nearbyPlayerBox) as GameObject;
				box.transform.parent = boxParent.transform;
				// Boxes stack downward 1.18 units apart, starting at y 4.34; for example, the
				// third box (i = 2) sits at 1.98.
				box.transform.position = new Vector3 (0, 4.34f - 1.18f * i, 0);
				allNearby.Add (box);
			}
		}
	}
}
