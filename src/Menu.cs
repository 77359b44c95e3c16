/*
 * A tap leaves the real-time room and loads MainMenu, with no guard and no loading overlay.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

public class Menu : MonoBehaviour {
	
	void OnMouseDown() {
		PlayGamesPlatform.Instance.RealTime.LeaveRoom();
		Application.LoadLevel ("MainMenu");
	}
}
