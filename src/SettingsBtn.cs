/*
 * Opens the settings panel on mouse-up, but only while the main menu allows clicks. It then turns
 * off further menu clicks and hides the other menu panels; Settings.close turns clicks back on.
 */
using UnityEngine;

using EduUtils.Visual;

public class SettingsBtn : MonoBehaviour
{
	public MainStageScript reference;
	public  GameObject settingsPannel;

	void Start()
	{
	}

	void OnMouseUp()
	{

		
		if (reference.canClickOnMenuBtn) {
			settingsPannel.SetActive(true);
			reference.imgSpot.SetActive (true);
			reference.imgFrame.SetActive (true);
			reference.canClickOnMenuBtn = false;
			reference.gym_select.SetActive(false);
			reference.aboutPannel.SetActive(false);
			reference.worldPannel.SetActive (false);
		}
	}

	void Update()
	{


	}


}
