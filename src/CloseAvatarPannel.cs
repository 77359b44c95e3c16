/*
 * Hides the avatar panel and clears GlobVals.avatarOpened, which lets OpenAvatarPannel and
 * AvatarRotate act again.
 */
using UnityEngine;

public class CloseAvatarPannel : MonoBehaviour {

	public GameObject avatarPannel;

	public void close(){
		GlobVals.avatarOpened = false;
		avatarPannel.SetActive(false);
	}

}
