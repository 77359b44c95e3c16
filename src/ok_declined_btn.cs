/*
 * Dismisses the wait-or-decline dialog and its fade overlay, then re-enables menu clicks.
 */
using UnityEngine;

public class ok_declined_btn : MonoBehaviour {

	public GameObject fade;
	public GameObject waitOrDecline;
	public MainStageScript reference;

	public void OnClick(){
		fade.SetActive (false);
		waitOrDecline.SetActive (false);
		reference.canClickOnMenuBtn = true;
	}
}
