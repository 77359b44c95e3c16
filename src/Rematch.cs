/*
 * Asks the opponent for a rematch. A tap first clears reference.canClick, so it acts only once and
 * also blocks BackBtn's menu_btn. If more than one participant is still connected, it sends the
 * ASCII text "rematch" to GlobVals.opponentId and shows the waiting overlay and text. Otherwise it
 * shows the player-left overlay.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

public class Rematch : MonoBehaviour {
	public GameObject playerLeftOverlay;
	public GameObject waitingForPlayerOverlay;
	public GameObject waitingText;
	public GameObject declinedText;

	public Multi_end_New reference;

	// Use this for initialization
	void Start () {
		// All four overlays start hidden, so only the result of a tap shows one.
		playerLeftOverlay.SetActive (false);
		waitingForPlayerOverlay.SetActive (false);
		waitingText.SetActive (false);
		declinedText.SetActive (false);

	}
	
	void OnMouseDown() {
		if (reference.canClick == true) {
			reference.canClick = false;
			List<Participant> allPlayers =  PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants ();
			// A count of one or fewer is handled as the opponent having left, and no message is
			// sent.
			if (allPlayers.Count > 1) {
				byte[] data = System.Text.Encoding.ASCII.GetBytes ("rematch");
				PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, data);
				waitingForPlayerOverlay.SetActive (true);
				waitingText.SetActive (true);
			} else {
				playerLeftOverlay.SetActive (true);
			}
		}
	}

	public void OnClick() {
		if (reference.canClick == true) {
			reference.canClick = false;
			List<Participant> allPlayers =  PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants ();
			if (allPlayers.Count > 1) {
				byte[] data = System.Text.Encoding.ASCII.GetBytes ("rematch");
				PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, data);
				waitingForPlayerOverlay.SetActive (true);
				waitingText.SetActive (true);
			} else {
				playerLeftOverlay.SetActive (true);
			}
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
