/*
 * Ties a UI slider to one sound layer, SFX or BACKGROUND depending on isSfx. The slider starts at
 * that layer's current base volume, and each later change is written both to the sound layer and
 * to the saved settings.
 */
using UnityEngine;
using EduUtils.Sound;

public class VolumeSlider : MonoBehaviour {

	public bool isSfx;


	void Start(){
		if (isSfx) {
			Debug.Log ("SFX: " + SoundManager.getInstance ().getLayerByName ("SFX").BaseVolume);
			// The value is set before the listener is added, so this first assignment does not
			// trigger a save.
			gameObject.GetComponent<UnityEngine.UI.Slider> ().value = SoundManager.getInstance ().getLayerByName ("SFX").BaseVolume;
			gameObject.GetComponent<UnityEngine.UI.Slider> ().onValueChanged.AddListener (delegate{setSfxVolume();});
		} else {
			Debug.Log ("BG: " + SoundManager.getInstance ().getLayerByName ("BACKGROUND").BaseVolume);
			gameObject.GetComponent<UnityEngine.UI.Slider> ().value = SoundManager.getInstance ().getLayerByName ("BACKGROUND").BaseVolume;
			gameObject.GetComponent<UnityEngine.UI.Slider> ().onValueChanged.AddListener (delegate{setBgVolume();});
		}
	}

	public void setBgVolume(){
		Debug.Log("Changing voluume to: " + gameObject.GetComponent<UnityEngine.UI.Slider> ().value);
		// Live playback is updated first, then the stored setting; both read the same slider
		// value.
		SoundManager.getInstance ().getLayerByName ("BACKGROUND").BaseVolume = gameObject.GetComponent<UnityEngine.UI.Slider> ().value;
		SaveDataManager.getInstance ().backgroundVolume = gameObject.GetComponent<UnityEngine.UI.Slider> ().value;
	}

	public void setSfxVolume(){
		Debug.Log("Changing voluume to: " + gameObject.GetComponent<UnityEngine.UI.Slider> ().value);
		SoundManager.getInstance ().getLayerByName ("SFX").BaseVolume = gameObject.GetComponent<UnityEngine.UI.Slider> ().value;	
		SaveDataManager.getInstance ().sfxVolume = gameObject.GetComponent<UnityEngine.UI.Slider> ().value;
	}
}
