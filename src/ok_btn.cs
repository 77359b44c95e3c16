/*
 * Closes the no-one-online notice and its fade overlay, and re-enables menu clicks.
 */
using UnityEngine;

public class ok_btn : MonoBehaviour {

	public GameObject fade;
	public GameObject no_one_online;
	public MainStageScript reference;

	public void OnClick(){
		fade.SetActive (false);
		no_one_online.SetActive (false);
		reference.canClickOnMenuBtn = true;
	}
}
