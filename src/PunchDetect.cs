/*
 * Runs one side of a two-player match. Each touch on a body part becomes a punch, swipe or block,
 * which is sent to the opponent as a short ASCII text message through the Google Play Games
 * real-time room. Messages coming in are read from GlobVals.googleMessage, one per frame. Each
 * side tracks both lives: a hit it receives lowers its own totalLife, and the new value is echoed
 * back as "HP=n" so the attacker's opponentLife follows it. GlobVals.canHit gates both sending
 * hits and taking them, and checkLife ends the match once either life falls below 1.
 */
using UnityEngine;
using SimpleJSON;

using System.Text;
using System.Net.Sockets;

using EduUtils.Sound;
using EduUtils.Data;
using EduUtils.Visual;
using EduUtils.IO;
using EduUtils.Input;
using UnityEngine.UI;

using DG.Tweening;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

using StuckPixel;

public class PunchDetect : MonoBehaviour
{
	/// <summary>
	/// Body part under the current touch; it must carry a BodyPartDetect component. touchTypeCalc
	/// only runs on release while this is non-null, and it clears it afterwards.
	/// </summary>
	public GameObject firstTouched;
	public GameObject[] touchEffect = new GameObject[4];
	public GameObject[] slideEffect = new GameObject[3];
	public GameObject blueBar;
	/// <summary>
	/// Both sides start at 60, the same constant that Update divides by when scaling the life bars.
	/// </summary>
	public int totalLife = 60;
	public int opponentLife = 60;
	public Camera myCam;
	public GameObject opponentBar;
	/// <summary>
	/// Full-life X scale of the blue bar, captured in Start; the opponent bar is scaled from this
	/// value too.
	/// </summary>
	private float origScaleX;
	private Vector3 startPos = new Vector3();
	private Vector3 endPos = new Vector3();
	public GameObject blockText;
	/// <summary>
	/// Set and cleared only by incoming "block" and "done_block" messages.
	/// </summary>
	public bool opponentBlocked;
	public Text opponentName;
	public Text myName;
	public GameObject loadingP;

	public AudioClip bg;
	private SoundClip bgClip;
	private SoundManager sManager;
	public GameObject fight;
	public AudioClip startFightFX;
	SoundClip startFightFXClip;
	/// <summary>
	/// Latches once both faces are reported detected, so the fight intro plays only once.
	/// </summary>
	bool foundBoth;
	public GameObject waitText;
	public multiplayerFaceDetection reference;
	public GameObject live_no_face;
	public GameObject countdownNr;
	public GameObject opponent_not_detected;

	void Start()
	{
		// The sound manager is reset before the layers used below are registered.
		SoundManager.reset();
		sManager = SoundManager.getInstance();

		
		this.bgClip = this.sManager.addSound(this.bg, "BACKGROUND");
		this.startFightFXClip = this.sManager.addSound(this.startFightFX, "SFX");
		
		this.sManager.getLayerByName("BACKGROUND").RelativeVolume = 0.4f;
		this.sManager.Play(this.bgClip).loop = true;
		
		fight.transform.localScale = new Vector3 (0,0,0);
		loadingP.SetActive (false);
		countdownNr.SetActive (false);

		opponent_not_detected.SetActive (false);
		opponentBlocked = false;
		blockText.SetActive (false);
		live_no_face.SetActive (false);
		GlobVals.canHit = true;
		// Captured before Update first rescales the bar.
		origScaleX = blueBar.transform.localScale.x;
		// An empty result means the match is still running; checkLife and touchTypeCalc both stop
		// once it is set.
		GlobVals.matchResoult = string.Empty;
		foundBoth = false;


		if (PlayerPrefs.HasKey ("playerName")) {
			myName.text = PlayerPrefs.GetString ("playerName");
		} else {
			myName.text = PlayGamesPlatform.Instance.GetUserDisplayName ();
		}
		// The receiver splits on ':' and keeps the second piece, so a name containing ':' arrives
		// cut off at that colon.
		PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, ASCIIEncoding.ASCII.GetBytes ("username:" + myName.text));
	}

	void doneFightMessage()
	{
		fight.SetActive (false);
	}

	/// <summary>
	/// Classifies the gesture from startPos to endPos in screen pixels. Example: (200,300) to
	/// (250,340) gives distances 50 and 40, both under 100, so it is a punch. (210,300) to
	/// (210,500) is mostly vertical and upward, so it is a swipe. (210,300) to (210,100) is
	/// downward, so it is a block. A mostly horizontal move in either direction is a swipe.
	/// </summary>
	void touchTypeCalc()
	{
		if (!GlobVals.canHit) {
			return;
		}
		if(GlobVals.matchResoult != string.Empty) {
			return;
		}

		float dist1 = Mathf.Abs (endPos.x - startPos.x); //calculeaza distanta pe X intre cele 2 pozitii
		float dist2 = Mathf.Abs (endPos.y - startPos.y); //calculeaza distanta pe Y intre cele 2 pozitii

		if (dist1 < 100 && dist2 < 100) { //daca locul atingerii este aproape de locatia cand si-a ridicat degetul
			firstTouched.GetComponent<BodyPartDetect> ().touchAddEffect ();
			byte[] buffer = ASCIIEncoding.ASCII.GetBytes("punch");
			PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, buffer);
		} else { 

			if (dist2 > dist1) { //daca distanta pe axa Y este mai mare decat cea pe axa X
				if (endPos.y > startPos.y) { //daca pozitia Y de la sfarsitul touchului este mai mare 
					//decat cea de la inceput inseamna ca a fost slide, in caz contrar e block
					firstTouched.GetComponent<BodyPartDetect> ().swipeAddEffect ();
					byte[] buffer = ASCIIEncoding.ASCII.GetBytes("swipe");
					PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, buffer);
				} else {
					// While blocking, canHit is false, which stops this side's hits and also makes
					// Update ignore incoming punches and swipes until doneBlock runs 2 seconds
					// later.
					GlobVals.canHit = false;
					blockText.SetActive(true);
					byte[] buffer = ASCIIEncoding.ASCII.GetBytes("block");
					PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, buffer);
					Invoke("doneBlock", 2);
	
				}
			} else {
				if (endPos.x > startPos.x) {
					firstTouched.GetComponent<BodyPartDetect> ().swipeAddEffect ();
					byte[] buffer = ASCIIEncoding.ASCII.GetBytes("swipe");
					PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, buffer);
				} else {
					firstTouched.GetComponent<BodyPartDetect> ().swipeAddEffect ();
					byte[] buffer = ASCIIEncoding.ASCII.GetBytes("swipe");
					PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, buffer);
				}
			}
		}


		// Cleared so that a later release with no new body-part touch does nothing.
		firstTouched = null;
	}

	/// <summary>
	/// Called every frame and after each "HP=" message, and does nothing once a result is set. Both
	/// checks run in the same call, so if both lives are below 1, "win" overwrites "lose".
	/// matchPoints stores the remaining life of the side still standing.
	/// </summary>
	public void checkLife()
	{
		if (GlobVals.matchResoult != string.Empty) {
			return;
		}
		if (totalLife < 1) {
			reference.live_no_face.SetActive (false);
			opponent_not_detected.SetActive (false);
			reference.lastPicTaken ();
			GlobVals.canHit = false;
			GlobVals.matchResoult = "lose";
			GlobVals.matchPoints = opponentLife;
		}
		if (opponentLife < 1) {
			reference.live_no_face.SetActive (false);
			opponent_not_detected.SetActive (false);
			reference.lastPicTaken ();
			GlobVals.canHit = false;
			GlobVals.matchResoult = "win";
			GlobVals.matchPoints = totalLife;
		}
	}

	/// <summary>
	/// Runs 2 seconds after a block. It tells the opponent the block is over and re-enables
	/// hitting.
	/// </summary>
	void doneBlock()
	{
		blockText.SetActive(false);
		byte[] buffer = ASCIIEncoding.ASCII.GetBytes("done_block");
		PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, buffer);
		GlobVals.canHit = true;
	}

	void Update()
	{
		// Escape saves a screenshot as base64 in GlobVals.endImage and writes it to the TCP client
		// as "avatar" + data + "%$%". It then leaves the room and loads the main menu.
		if (Input.GetKeyDown (KeyCode.Escape)) {

			int width = Screen.width;
			int height = Screen.height;
			Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
			tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
			tex.Apply();


			byte[] bytes = tex.EncodeToPNG();
			GlobVals.endImage = System.Convert.ToBase64String(bytes);


			NetworkStream stream = GlobVals.myClient.GetStream();
			ASCIIEncoding encoder = new ASCIIEncoding();
			byte[] sendBuffer = encoder.GetBytes("avatar"+GlobVals.endImage+"%$%");
			stream.Write(sendBuffer, 0, sendBuffer.Length);


			GlobVals.canHit = false;
			loadingP.SetActive (true);
			PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
			Application.LoadLevel ("MainMenu");
		}

		if (!foundBoth) {
			if (GlobVals.opponentFaceDetected && GlobVals.myFaceDetected) {
				foundBoth = true;
				waitText.SetActive (false);
				this.sManager.Play (this.startFightFXClip);
				// Grows the fight banner from the zero scale set in Start over 0.7 s;
				// doneFightMessage hides it at 1.2 s.
				fight.transform.DOScale (new Vector3 (1, 1, 0), 0.7f).SetEase (Ease.Linear);
				Invoke ("doneFightMessage", 1.2f);
				GlobVals.canHit = true;
			}

		}







		// Example: origScaleX 1 and totalLife 45 give 45 / 60.0 = 0.75 of full width.
		float newScale = origScaleX * totalLife / 60.0f;
		blueBar.transform.localScale = new Vector3(newScale, blueBar.transform.localScale.y, 0);

		if(InputDetector.IsPressed())
		{
			startPos = Input.mousePosition;
		}



		if(InputDetector.IsReleased())
		{
			endPos = Input.mousePosition;

			if (firstTouched != null) {
				touchTypeCalc ();
			}
		}


		float newScale2 = origScaleX * opponentLife / 60.0f;
		opponentBar.transform.localScale = new Vector3(newScale2, opponentBar.transform.localScale.y, 0);

		// The message is cleared before it is handled so it is processed only once.
		if (GlobVals.googleMessage != string.Empty) {

			string message = GlobVals.googleMessage;
			Debug.Log("!@# gMsg: "+message);

			GlobVals.googleMessage = string.Empty;

			if (message.StartsWith ("HP=")) {
				// "HP=57" splits into "HP" and "57", so opponentLife becomes 57.
				opponentLife = int.Parse(message.Split(new char[]{'='})[1]);
				checkLife();

			} else if (message == "punch") {
				// Returning here skips the rest of Update, including this frame's checkLife call.
				if (!GlobVals.canHit) {
					return;
				}

				// A punch costs 1 life and a swipe costs 2; the new value is sent back so the
				// attacker's bar updates.
				totalLife--;
				byte[] buffer = ASCIIEncoding.ASCII.GetBytes("HP="+totalLife);
				PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, buffer);

			} else if (message == "swipe") {
				if (!GlobVals.canHit) {
					return;
				}

				totalLife -= 2;
				byte[] buffer = ASCIIEncoding.ASCII.GetBytes("HP="+totalLife);
				PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, buffer);

			}

			else if (message == "block") {
				opponentBlocked = true;
			}
			else if (message == "done_block") {
				opponentBlocked = false;
			} else if (message.IndexOf ("username") != -1) {
				GlobVals.opponentUsername = message.Split(new char[]{':'})[1];
				opponentName.text = GlobVals.opponentUsername;
			} else if (message == "isDetected") {
				GlobVals.myFaceDetected = true;
			} else if (message == "opponent_not_detected") {
				// The countdown starts only while the warning is hidden, so repeated messages do
				// not start parallel countdowns.
				if (!reference.live_no_face.activeSelf) {
					Invoke ("countDown", 1);
					reference.live_no_face.SetActive (true);
					opponent_not_detected.SetActive (false);
					countdownNr.SetActive (true);
					countdownNr.GetComponent<EduUtils.Visual.SimpleSpriteSequence> ().CurrentSpriteIndex = 0;
					GlobVals.canHit = false;
				}
			} else if (message == "opponent_is_detected") {
				reference.live_no_face.SetActive (false);
				GlobVals.myFaceDetected = true;
				GlobVals.canHit = true;
			}
		}

		checkLife ();
	}

	/// <summary>
	/// Ticks once per second while live_no_face stays active, moving the sprite index from 0 up to
	/// 10. At 10, this side's life is set to 0, "HP=0" is sent, and checkLife runs a second later.
	/// If the warning is hidden first, for example by "opponent_is_detected", the number is hidden
	/// and no further tick is scheduled.
	/// </summary>
	void countDown()
	{
		if (reference.live_no_face.activeSelf) {
			if (countdownNr.GetComponent<SimpleSpriteSequence> ().CurrentSpriteIndex < 10) {
				countdownNr.GetComponent<SimpleSpriteSequence> ().CurrentSpriteIndex = countdownNr.GetComponent<SimpleSpriteSequence> ().CurrentSpriteIndex + 1;
				Invoke ("countDown", 1);
			} else {
				totalLife = 0;
				Debug.Log ("INVOKE CHECKLIFE");
				Invoke ("checkLife", 1);
				byte[] buffer = ASCIIEncoding.ASCII.GetBytes("HP="+totalLife);
				PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, buffer);
				return;
			}
		} else {
			countdownNr.SetActive (false);
		}
	}
}
