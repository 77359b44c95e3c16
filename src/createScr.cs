/*
 * Start initializes Nearby Connections. A tap hides the message box, shows the waiting message and
 * starts advertising under this app's bundle id. Both callbacks only log, one the advertising
 * result and the other each incoming connection request, so no request is accepted here.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Nearby;
using GooglePlayGames;
using System;
using System.Collections.Generic;
public class createScr : MonoBehaviour {

	public GameObject waitMsg;
	public GameObject messageBox;

	void Start () {
		PlayGamesPlatform.InitializeNearby((client) => {
			Debug.Log("Nearby connections initialized");
		});
	}
	
	void OnMouseDown () {
		messageBox.SetActive (false);
			waitMsg.SetActive (true);
		List<string> appIdentifiers = new List<string> ();
		appIdentifiers.Add (PlayGamesPlatform.Nearby.GetAppBundleId());
		PlayGamesPlatform.Nearby.StartAdvertising(
			"Awesome Game Host",
			appIdentifiers,
			TimeSpan.FromSeconds(0),
			(result) => {
				Debug.Log("OnAdvertisingResult: " + result);
			},
			(request) => {
				Debug.Log("Recived connection request: " + request.RemoteEndpoint.DeviceId + " " + request.RemoteEndpoint.EndpointId + " " + request.RemoteEndpoint.Name);});

	}
	void Update () {
	
	}
}
