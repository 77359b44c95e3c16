/*
 * Hides the exit confirmation and lets MainStageScript's menu button take clicks again.
 */
using UnityEngine;

public class NoBtn : MonoBehaviour {
	public GameObject exit_conf;

	public MainStageScript reference;

	void OnMouseDown() {
		exit_conf.SetActive (false);
		reference.canClickOnMenuBtn = true;
	}
}
