/*
 * Fills the single-player end screen. Start turns the base64 image in GlobVals.endImage into
 * img_field's sprite, hides loading, shows the best and current times and stores the lower of the
 * two in PlayerPrefs "bestTime". Escape in Update returns to MainMenu.
 */
using UnityEngine;


using System;
using UnityEngine.UI;



public class SingleEndMenu : MonoBehaviour {
	public GameObject congratulationsText;
	public Text bestTimeText;
	public Text currentTimeText;
	public GameObject loading;
    public Image img_field;

	// Use this for initialization
	void Start () {
        byte[] bytes = System.Convert.FromBase64String(GlobVals.endImage);
        Texture2D tex = new Texture2D(1, 1);
        tex.LoadImage(bytes);
        tex.Apply();
        Debug.Log("++++ setting avatar");
        Rect texRect = new Rect(0f, 0f, tex.width, tex.height);
        img_field.sprite = Sprite.Create(tex, texRect, new Vector2(0.5f, 0.5f), 100f);	


        
		loading.SetActive (false);
		if (PlayerPrefs.HasKey ("bestTime")) {
			// The best time shown is the stored value read before any update, so a new record
			// appears only as the current time.
			bestTimeText.text = getTimeString (PlayerPrefs.GetInt ("bestTime"));
			if (PlayerPrefs.GetInt ("bestTime") > GlobVals.currentTime) {
				PlayerPrefs.SetInt ("bestTime", GlobVals.currentTime);
			}
		} else {
			PlayerPrefs.SetInt ("bestTime", GlobVals.currentTime);
			bestTimeText.text = getTimeString (GlobVals.currentTime);
		}
		currentTimeText.text = getTimeString (GlobVals.currentTime);
	}

	/// <summary>
	/// Treats time as seconds and pads each part by keeping the last two characters of "0"+n; for
	/// example, 75 gives minute 1 and secs 15, which becomes "0:01:15".
	/// </summary>
	string getTimeString(int time) {
		Debug.Log ("# TIME: " + time);
		int minute = ((int) Math.Floor (time / 60f));
		int secs = time % 60;
		
		return "0:" + ("0"+ minute).Substring(("0"+ minute).Length-2) + ":" + ("0" + secs).Substring(("0" + secs).Length-2);
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			loading.SetActive (true);
			Application.LoadLevel ("MainMenu");
		}
	}


}
