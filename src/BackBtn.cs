/*
 * Leaves the real-time room and loads MainMenu. The object named "menu_btn" does this only while
 * reference.canClick is true, and Rematch clears that flag on tap. On any other object the script
 * leaves at once.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;


public class BackBtn : MonoBehaviour {
	public GameObject loading;

	public Multi_end_New reference;

	void OnMouseDown() {
		// The guard is chosen by GameObject name, so renaming the object removes it.
		if (this.gameObject.name == "menu_btn") {
			if (reference.canClick == true) {
				loading.SetActive (true);
				PlayGamesPlatform.Instance.RealTime.LeaveRoom();
				Application.LoadLevel ("MainMenu");
			}
		} else {
			loading.SetActive (true);
			PlayGamesPlatform.Instance.RealTime.LeaveRoom();
			Application.LoadLevel ("MainMenu");
		}
	}

	public void OnClick() {
		if (this.gameObject.name == "menu_btn") {
			if (reference.canClick == true) {
				loading.SetActive (true);
				PlayGamesPlatform.Instance.RealTime.LeaveRoom();
				Application.LoadLevel ("MainMenu");
			}
		} else {
			loading.SetActive (true);
			PlayGamesPlatform.Instance.RealTime.LeaveRoom();
			Application.LoadLevel ("MainMenu");
		}
	}
}
