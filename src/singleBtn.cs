/*
 * On mouse release, if menu clicks are allowed, hides the world and about panels and opens the
 * game-mode selection panel.
 */
using UnityEngine;

public class singleBtn : MonoBehaviour {

	public MainStageScript reference;
	public GameObject selectGamemodePannel;

	// Use this for initialization
	void Start () {
	
	}

	void OnMouseUp(){
		if (reference.canClickOnMenuBtn) {
			reference.worldPannel.SetActive (false);
			reference.aboutPannel.SetActive (false);
			selectGamemodePannel.SetActive (true);
		}
	}
}
