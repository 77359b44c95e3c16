/*
 * Starts a real-time quick match through Google Play Games for a signed-in user. It leaves any
 * current room first, then shows a fade screen and a wait message while the match is found.
 */
using UnityEngine;

public class worldTourBtn : MonoBehaviour {

	private uint MinOpponents = 1;
	private uint MaxOpponents = 1;
	private uint GameVariant;
	private MultiplayerListener mL;
	public GameObject fadeScreen;
	public GameObject waitText;

	public MainStageScript reference;
	public GameObject WTPannel;

	// Use this for initialization
	void Start () {
	
	}

	public void OnClick(){
		if (UnityEngine.Social.localUser.authenticated == false) {
			return;
		}
		// Menu clicks stay locked from here until something sets canClickOnMenuBtn back to true.
		if (reference.canClickOnMenuBtn) {
			WTPannel.SetActive (false);
			reference.canClickOnMenuBtn = false;
			GlobVals.isQuickMatch = true;
			GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
			mL = new MultiplayerListener ();
			// Min and max are both 1, so the match has exactly one opponent; GameVariant is never
			// assigned and stays 0.
			GooglePlayGames.PlayGamesPlatform.Instance.RealTime.CreateQuickGame (MinOpponents, MaxOpponents, GameVariant, mL);
			Debug.Log ("load world tour mode");
			reference.gym_select.SetActive (false);
			reference.aboutPannel.SetActive (false);
			fadeScreen.SetActive (true);
			waitText.SetActive (true);
		}
	}
}
