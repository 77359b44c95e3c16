/*
 * Shows the avatar panel and sets GlobVals.avatarOpened, which blocks reopening and avatar
 * rotation until the panel is closed.
 */
using UnityEngine;

public class OpenAvatarPannel : MonoBehaviour {
	public GameObject avatarPannel;

	void OnMouseDown() {
		if (!GlobVals.avatarOpened) {
			GlobVals.avatarOpened = true;
			avatarPannel.SetActive (true);
		}
	}
}
