/*
 * Shows the end-of-match result and handles what happens next. Start runs once: it hides the
 * overlays, picks the win or lose sprite, adds this match's points to the "score" value stored in
 * PlayerPrefs and reports the new total through Social. Each frame, Update watches for Escape,
 * which leaves the real-time room and returns to MainMenu. It also takes any pending message from
 * GlobVals.googleMessage and acts on the words "rematch", "accepted" and "declined".
 */
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour {

	public GameObject winOrLose;
	public Text previousScore;
	public Text matchScore;
	public Text totalScore;

	public GameObject playerLeftOverlay;
	public GameObject waitingForPlayerOverlay;
	public GameObject rematchAcceptOrDeclineOverlay;
	public GameObject waitingText;
	public GameObject declinedText;
	public GameObject opponentLeft;
	public GameObject rematchBtn;
	public GameObject loading;

	public bool canClick = true;

	// Use this for initialization
	void Start () {
		playerLeftOverlay.SetActive(false);
		loading.SetActive (false);
		waitingForPlayerOverlay.SetActive(false);
		rematchAcceptOrDeclineOverlay.SetActive(false);
		waitingText.SetActive(false);
		declinedText.SetActive(false);

		if (GlobVals.matchResoult=="win") 
		{
			winOrLose.GetComponent<EduUtils.Visual.SimpleSpriteSequence>().CurrentSpriteIndex = 0;
			matchScore.text = GlobVals.matchPoints.ToString();
			// When leftGame is set, the rematch button is hidden and the flag is cleared so it
			// does not carry over to a later result screen.
			if (GlobVals.leftGame==true) 
			{
				opponentLeft.SetActive (true);
				rematchBtn.SetActive (false);
				GlobVals.leftGame = false;
			} 
			else 
			{
				opponentLeft.SetActive (false);
			}
		} 
		else if (GlobVals.matchResoult=="lose") 
		{
			winOrLose.GetComponent<EduUtils.Visual.SimpleSpriteSequence>().CurrentSpriteIndex = 1;
			matchScore.text = "0";
			// On a loss, points are zeroed so the total below adds nothing; a stored 40 stays 40.
			GlobVals.matchPoints = 0;
			opponentLeft.SetActive (false);
		}

		if(!PlayerPrefs.HasKey("score"))
		{
			PlayerPrefs.SetInt("score", 0);
		}
			
			// With a stored 120 and matchPoints 30, previous shows 120, total shows 150, and 150
			// is saved.
			previousScore.text = PlayerPrefs.GetInt ("score").ToString();
		totalScore.text = (PlayerPrefs.GetInt ("score") + GlobVals.matchPoints).ToString();
		PlayerPrefs.SetInt ("score", PlayerPrefs.GetInt ("score") + GlobVals.matchPoints);	

		// Reports the saved running total, not the match points; the callback ignores the success
		// flag.
		Social.ReportScore (PlayerPrefs.GetInt ("score"),"YOUR_LEADERBOARD_ID", success => {
			});	
	}

	void Update () 
	{
		// Once the loading overlay is shown, canClick stays false; nothing here sets it back to
		// true.
		if (loading.activeSelf==true) 
		{
			canClick = false;
		}

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			canClick=false;
			loading.SetActive (true);
			GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
			Application.LoadLevel ("MainMenu");

		}

		if (GlobVals.googleMessage != string.Empty) 
		{
			// The message is copied and cleared before handling, so each message is acted on in
			// only one frame. The three checks are independent substring tests, so a message
			// containing several keywords triggers each matching branch.
			string tmpMsg = GlobVals.googleMessage;
			GlobVals.googleMessage = string.Empty;
			Debug.Log ("#### gMsg: "+tmpMsg);
			if (tmpMsg.IndexOf ("rematch") != -1) 
			{
				canClick = false;
				rematchAcceptOrDeclineOverlay.SetActive(true);
			}
			if (tmpMsg.IndexOf ("accepted") != -1) 
			{
				Debug.Log ("*** accepted recived");
				canClick=false;	
				loading.SetActive (true);
				Application.LoadLevel ("MultiplayerMode");
			} 
			if (tmpMsg.IndexOf ("declined") != -1) 
			{
				Debug.Log ("*** decline recived");
				waitingText.SetActive (false);
				declinedText.SetActive (true);
			}
		}
	}
}
