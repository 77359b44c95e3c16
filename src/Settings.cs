/*
 * Settings panel: each time it is shown it loads the saved player name into the input field, and
 * close saves the field to PlayerPrefs under "playerName". close also restores main-menu clicks,
 * which SettingsBtn turned off when opening the panel.
 */
using UnityEngine;
using UnityEngine.UI;

using EduUtils.Visual;

public class Settings : MonoBehaviour
{
	public InputField username;
	public GameObject avatarPannel;
	public GameObject imgSpot;
	public GameObject imgFrame;
	public MainStageScript reference;

	void OnEnable()
	{
		imgFrame.SetActive (true);
		imgSpot.SetActive (true);
		avatarPannel.SetActive (false);
		GlobVals.avatarOpened = false;
		
		Debug.Log("$*$*$ if elott");

		if (PlayerPrefs.HasKey ("playerName")) {
			Debug.Log("$*$*$ has key");
			username.text = PlayerPrefs.GetString("playerName");
			Debug.Log ("$*$*$ playerName"+PlayerPrefs.GetString("playerName"));
		}


	}

	public void close()
	{
		PlayerPrefs.SetString ("playerName", username.text);
		gameObject.SetActive (false);
		reference.canClickOnMenuBtn = true;
	}

	void Update()
	{
	}
}
