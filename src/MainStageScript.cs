/*
 * Runs the main menu. Start hides the loading screen, copies the saved volumes into the sound
 * layers, signs in when auto login is saved and registers for invitations. Update watches for the
 * back key and for the failed match flag.
 */
using UnityEngine;
using EduUtils.Sound;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

public class MainStageScript : MonoBehaviour
{
	public bool canClickOnMenuBtn = true;
	public GameObject loading;
	public GameObject gym_select;
	public GameObject aboutPannel;
	public GameObject worldPannel;
	public GameObject imgSpot;
	public GameObject imgFrame;
	public GameObject invitePannel;
	public GameObject inviteFade;
	public GameObject exit_conf;
	public GameObject waitText;
	public GameObject no_one_online;

	void Start ()
	{
		loading.SetActive (false);
		SoundManager.getInstance ().getLayerByName ("BACKGROUND").BaseVolume = SaveDataManager.getInstance ().backgroundVolume;
		SoundManager.getInstance ().getLayerByName ("SFX").BaseVolume = SaveDataManager.getInstance ().sfxVolume;
		if (SaveDataManager.getInstance ().GGSAutoLogin) {
			Social.localUser.Authenticate ((bool success) => {
				Debug.Log ("Play Games sign-in: " + success);
			});
		}
		PlayGamesPlatform.Instance.RegisterInvitationDelegate (OnInvitationReceived);
	}

	void OnInvitationReceived (Invitation invitation, bool shouldAutoAccept)
	{
		GlobVals.invitationId = invitation.InvitationId;
		inviteFade.SetActive (true);
		invitePannel.SetActive (true);
		canClickOnMenuBtn = false;
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			exit_conf.SetActive (true);
			canClickOnMenuBtn = false;
		}
		if (GlobVals.quickMatchFailed) {
			// The flag is cleared before acting, so a failed quick match swaps the wait text for
			// no_one_online only once.
			GlobVals.quickMatchFailed = false;
			waitText.SetActive (false);
			no_one_online.SetActive (true);
		}
	}
}
