/*
 * Turns room events into GlobVals state. A connected room picks the opponent, resets the per-match
 * values and loads the fight. A failed one leaves the room and raises quickMatchFailed for the
 * menu. Messages go to googleMessage, or to opponentEndImg when they carry a picture.
 */
using UnityEngine;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

public class MultiplayerListener : RealTimeMultiplayerListener
{
	public void OnRoomConnected (bool success)
	{
		if (!success) {
			PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
			GlobVals.quickMatchFailed = true;
			return;
		}
		string myId = PlayGamesPlatform.Instance.RealTime.GetSelf ().ParticipantId;
		// The last participant whose id differs from ours wins; if there is no other participant,
		// opponentId keeps its old value.
		foreach (Participant p in PlayGamesPlatform.Instance.RealTime.GetConnectedParticipants ()) {
			if (p.ParticipantId != myId) {
				GlobVals.opponentId = p.ParticipantId;
			}
		}
		GlobVals.googleMessage = string.Empty;
		GlobVals.leftGame = false;
		GlobVals.myFaceDetected = false;
		GlobVals.opponentFaceDetected = false;
		GlobVals.opponentEndImg = string.Empty;
		Application.LoadLevel ("MultiplayerMode");
	}

	public void OnLeftRoom ()
	{
		Debug.Log ("Left the room");
	}

	public void OnParticipantLeft (Participant participant)
	{
		GlobVals.leftGame = true;
		// A fight under way ends as a win: the one who left has no HP.
		GlobVals.googleMessage = "HP=0";
	}

	public void OnRealTimeMessageReceived (bool isReliable, string senderId, byte[] data)
	{
		string message = Encoding.ASCII.GetString (data);
		// A message avatarXYZ stores XYZ, the Base64 picture.
		if (message.StartsWith ("avatar")) {
			GlobVals.opponentEndImg = message.Substring ("avatar".Length);
		} else {
			GlobVals.googleMessage = message;
		}
	}
}
