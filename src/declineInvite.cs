/*
 * Hides the invite panel and fade, clears GlobVals.invitationId and re-enables MainStageScript's
 * menu button. The invitation is declined through the real-time client only when an id is set. An
 * empty id just closes the panel.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

public class declineInvite : MonoBehaviour {
	private MultiplayerListener mL;
	public GameObject fade;
	public GameObject invitePannel;

	public MainStageScript reference;

	public void OnClick(){
		if (GlobVals.invitationId != string.Empty) {
			fade.SetActive (false);
			invitePannel.SetActive (false);
			mL = new MultiplayerListener ();
			PlayGamesPlatform.Instance.RealTime.DeclineInvitation (GlobVals.invitationId);
			GlobVals.invitationId = string.Empty;
			reference.canClickOnMenuBtn = true;
		} else {
			GlobVals.invitationId = string.Empty;
			fade.SetActive (false);
			invitePannel.SetActive (false);
			reference.canClickOnMenuBtn = true;
		}
	}
}
