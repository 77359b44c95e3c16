/*
 * Keeps this object's UI Image in step with the avatar in PlayerPrefs "avatar". Each frame it
 * compares the stored base64 string with the last one loaded, and it rebuilds the sprite only when
 * they differ, for example after AvatarRotate saves a turned image.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using System;


public class InsertImg : MonoBehaviour {
    /// <summary>
    /// Holds the last base64 string turned into a sprite, so unchanged frames skip decoding.
    /// </summary>
    string curAvatar=string.Empty;
    Sprite shown;
	// Update is called once per frame
	void Update () {
        if (PlayerPrefs.HasKey("avatar"))
        {
            if (curAvatar != PlayerPrefs.GetString("avatar"))
            {
                curAvatar = PlayerPrefs.GetString("avatar");
                Debug.Log("/*/*/* has key" + curAvatar.Length);
                Texture2D tex = new Texture2D(1, 1);
                tex.LoadImage(System.Convert.FromBase64String(PlayerPrefs.GetString("avatar")));
                Debug.Log("/*/*/* LoadImage");
                tex.Apply();
                Debug.Log("/*/*/* update apply");
                Rect texRect = new Rect(0f, 0f, tex.width, tex.height);
                // Frees the old sprite and its texture before the replacement is made.
                if (shown != null)
                {
                    Destroy(shown.texture);
                    Destroy(shown);
                }
                shown = Sprite.Create(tex, texRect, new Vector2(0.5f, 0.5f), 100f);
                gameObject.GetComponent<UnityEngine.UI.Image>().sprite = shown;
                Debug.Log("/*/*/* update end");
            }
        }
	}
}
