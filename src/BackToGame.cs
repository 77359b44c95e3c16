/*
 * Loads SingleplayerMode on a collider tap or through OnClick. The already active loading overlay
 * stops a second trigger from loading it again.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

public class BackToGame : MonoBehaviour {
	public GameObject loading;

	void OnMouseDown() {
		if (!loading.activeSelf) {
			loading.SetActive (true);
			Application.LoadLevel ("SingleplayerMode");
		}
	}

	public void OnClick() {
		if (!loading.activeSelf) {
			loading.SetActive (true);
			Application.LoadLevel ("SingleplayerMode");
		}
	}
}
