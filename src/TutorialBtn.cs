/*
 * Starts the single-player tutorial when clicked, if menu clicks are allowed: sets the global
 * tutorial and live flags, shows loading, hides the menu panels and locks further menu clicks.
 */
using UnityEngine;

public class TutorialBtn : MonoBehaviour {

	public MainStageScript reference;

	void OnMouseDown(){
		if (reference.canClickOnMenuBtn) {
			GlobVals.isTutorial = true;
			reference.loading.SetActive (true);
			reference.gym_select.SetActive (false);
			reference.aboutPannel.SetActive (false);
			reference.worldPannel.SetActive (false);
			GlobVals.isLive = true;
			reference.canClickOnMenuBtn = false;
			Application.LoadLevel ("SingleplayerMode");
		}
	}
}
