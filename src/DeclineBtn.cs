/*
 * Answers the opponent with the ASCII text "declined", sent to GlobVals.opponentId. It then hides
 * the rematch answer overlay, shows loading and loads MainMenu. A collider tap and OnClick run the
 * same steps, and unlike AcceptBtn neither is guarded by the loading overlay.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

public class DeclineBtn : MonoBehaviour {
	public GameObject rematchAcceptOrDeclineOverlay;
	public GameObject loading;
	void OnMouseDown() {
		byte[] data = System.Text.Encoding.ASCII.GetBytes ("declined");
		PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, data);
		rematchAcceptOrDeclineOverlay.SetActive (false);
		loading.SetActive (true);
		Application.LoadLevel ("MainMenu");
	}

	public void OnClick() {
		byte[] data = System.Text.Encoding.ASCII.GetBytes ("declined");
		PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, data);
		rematchAcceptOrDeclineOverlay.SetActive (false);
		loading.SetActive (true);
		Application.LoadLevel ("MainMenu");

	}
}
