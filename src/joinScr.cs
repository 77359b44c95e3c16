/*
 * A tap starts Nearby discovery for this app's service id with a new DiscoveryListener and calls
 * GlobVals.resetNearbyPlayers. It then shows nearbyBox and hides the main button and the message
 * box.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Nearby;
using GooglePlayGames;
using System;
public class joinScr : MonoBehaviour {
	public GameObject nearbyBox;
	public GameObject mainBtn;
	public GameObject messageBox;

	void Start () {

	}
	
	void OnMouseDown () {
		DiscoveryListener dL = new DiscoveryListener();
		PlayGamesPlatform.Nearby.StartDiscovery(PlayGamesPlatform.Nearby.GetServiceId(),TimeSpan.FromSeconds(0),dL);
		GlobVals.resetNearbyPlayers ();
		nearbyBox.SetActive (true);
		mainBtn.SetActive (false);
		messageBox.SetActive (false);

	}
	void Update () {
	}
}
