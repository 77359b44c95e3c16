/*
 * Sends the ASCII text "accepted" to GlobVals.opponentId through the Play Games real-time client,
 * then loads MultiplayerMode, from either a collider tap or OnClick.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;


public class AcceptBtn : MonoBehaviour {
	public GameObject loading;

	void OnMouseDown() {
		// An active loading overlay means a tap already went through, so later taps send nothing.
		if (!loading.activeSelf) {
			loading.SetActive (true);
			byte[] data = System.Text.Encoding.ASCII.GetBytes ("accepted");
			PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, data);
			Application.LoadLevel ("MultiplayerMode");
		}
	}

	public void OnClick(){
		if (!loading.activeSelf) {
			loading.SetActive (true);
			byte[] data = System.Text.Encoding.ASCII.GetBytes ("accepted");
			PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, data);
			Application.LoadLevel ("MultiplayerMode");
		}
	}
}
