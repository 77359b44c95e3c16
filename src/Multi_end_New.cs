/*
 * Shows the result screen with both players' avatars and the match points. Start decodes the
 * player's own image from the base64 text in GlobVals.endImage and, when GlobVals.opponentEndImg
 * is not empty, the opponent's image as well. It builds sprites from them and places them in the
 * winner and loser fields according to matchResoult. Unlike Main, it does not change the score
 * stored in PlayerPrefs. Update handles Escape and rematch messages the same way Main does.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Multi_end_New : MonoBehaviour {

	public Text w_Score;
	public GameObject playerLeftOverlay;
	public GameObject waitingForPlayerOverlay;
	public GameObject rematchAcceptOrDeclineOverlay;
	public GameObject waitingText;
	public GameObject declinedText;
	public GameObject opponentLeft;
	public GameObject rematchBtn;
	public GameObject loading;

	public Image w_field;
	public Image l_field;

	public bool canClick = true;

	void Start () 
	{
		byte[] imageBytes = Convert.FromBase64String(GlobVals.endImage);
		// The 1x1 size is only a placeholder; LoadImage resizes the texture to the decoded image,
		// so the Rect below covers the whole picture.
		Texture2D tmpTexture = new Texture2D(1,1); 
		tmpTexture.LoadImage(imageBytes);
		tmpTexture.Apply();
		Debug.Log ("++++ setting avatar");
		Rect sRect = new Rect(0, 0, tmpTexture.width, tmpTexture.height);

		// Without an opponent image, the player's own avatar goes into w_field whatever the
		// result, and l_field keeps its existing sprite.
		if (GlobVals.opponentEndImg != string.Empty) 
		{
			imageBytes = Convert.FromBase64String(GlobVals.opponentEndImg);
			Texture2D tmpTextureOpp = new Texture2D(1,1); 
			tmpTextureOpp.LoadImage(imageBytes);
			tmpTextureOpp.Apply();
			Debug.Log ("++++ setting avatar");
			Rect sRectOpp = new Rect(0, 0, tmpTextureOpp.width, tmpTextureOpp.height);

			// On "win", the player's avatar goes into w_field. On "lose", or any other value, the
			// two avatars swap fields.
			if (GlobVals.matchResoult == "win") 
			{
				w_field.sprite = Sprite.Create (tmpTexture, sRect, new Vector2 (0.5f, 0.5f));
				l_field.sprite = Sprite.Create (tmpTextureOpp, sRectOpp, new Vector2 (0.5f, 0.5f));
			} 
			else 
			{
				l_field.sprite = Sprite.Create (tmpTexture, sRect, new Vector2 (0.5f, 0.5f));
				w_field.sprite = Sprite.Create (tmpTextureOpp, sRectOpp, new Vector2 (0.5f, 0.5f));
			}
		}
		else 
		{
			w_field.sprite = Sprite.Create(tmpTexture, sRect, new Vector2(0.5f, 0.5f));
		}
			
		w_Score.text = GlobVals.matchPoints.ToString();

		playerLeftOverlay.SetActive(false);
		loading.SetActive (false);
		waitingForPlayerOverlay.SetActive(false);
		rematchAcceptOrDeclineOverlay.SetActive(false);
		waitingText.SetActive(false);
		declinedText.SetActive(false);

		// A win with leftGame set hides the rematch button and clears the flag for the next
		// screen.
		if (GlobVals.matchResoult=="win") 
		{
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
			opponentLeft.SetActive (false);
		}

	}

	void Update () 
	{
		// While the loading overlay is active, clicks stay disabled; nothing here re-enables them.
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
			// The message is consumed in the same frame it is read. The keyword checks are not
			// exclusive, so one message can trigger several branches.
			string tmpMsg = GlobVals.googleMessage;
			GlobVals.googleMessage = string.Empty;
			Debug.Log ("#### gMsg: "+tmpMsg);
			if (tmpMsg.IndexOf ("rematch") != -1) 
			{
				canClick=false;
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
