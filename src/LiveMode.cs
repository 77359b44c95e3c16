/*
 * On mouse release, shows MainStageScript's loading overlay, sets GlobVals.isLive to true and
 * loads SingleplayerMode.
 */
using UnityEngine;

public class LiveMode : MonoBehaviour {
	public MainStageScript reference;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseUp () {
		Debug.Log ("load training mode");
		reference.loading.SetActive (true);
		GlobVals.isLive = true;
		Application.LoadLevel ("SingleplayerMode");
	}
	void Update () {
	
	}
}
