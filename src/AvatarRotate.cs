/*
 * Turns the stored avatar a quarter turn per tap: the base64 image in PlayerPrefs "avatar" is
 * decoded, rotated, saved back as JPG and shown in avatar's Image. Taps do nothing while
 * GlobVals.avatarOpened is set.
 */
using UnityEngine;


public class AvatarRotate : MonoBehaviour  {

	// Use this for initialization
	void Start () {
		initPos = gameObject.transform.position;
	}

	private Vector3 initPos;
	public GameObject avatar;
	private Sprite shown;
	void OnMouseDown() {
		if (PlayerPrefs.HasKey("avatar") && !GlobVals.avatarOpened) {
			// Moves the button far off screen so it cannot be tapped again before the rotation
			// finishes; rotateAvatar puts it back.
			gameObject.transform.position = new Vector3(10000, 10000, 0);
			Invoke ("rotateAvatar", 0.1f);
		}
	}

	void rotateAvatar() {
		Texture2D tex = new Texture2D(1, 1);
		tex.LoadImage (System.Convert.FromBase64String(PlayerPrefs.GetString("avatar")));
		tex.Apply();
		Texture2D rotated = rotate(tex);
		Destroy (tex);
		tex = rotated;
		// Because the stored string changes here, InsertImg sees the difference and reloads the
		// avatar on its next Update.
		PlayerPrefs.SetString("avatar", System.Convert.ToBase64String(tex.EncodeToJPG()));


		Rect texRect = new Rect (0f, 0f, tex.width, tex.height);
		if (shown != null) {
			Destroy (shown.texture);
			Destroy (shown);
		}
		shown = Sprite.Create (tex, texRect, new Vector2 (0.5f, 0.5f), 100f);
		avatar.GetComponent<UnityEngine.UI.Image>().sprite = shown;

		gameObject.transform.position = initPos;


	}

	/// <summary>
	/// Writes source pixel (width-1-j, k) to (k, j), which swaps width and height; in a 4x2
	/// texture, source (3,0) lands at (0,0) of the 2x4 result.
	/// </summary>
	public Texture2D rotate(Texture2D t) {
		Texture2D rotated = new Texture2D(t.height, t.width, t.format, false);
		for( int j = 0; j < t.width; j ++) {
			for (int k = 0; k < t.height; k ++) {
				rotated.SetPixel (k, j, t.GetPixel(t.width - 1 - j, k));
			}
		}
		rotated.Apply();

		return rotated;
	}
}
