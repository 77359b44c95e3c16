/*
 * Keeps the game's persistent settings in one JSON save file and exposes them as typed properties
 * through a lazily created singleton. A brand-new file is filled with defaults. An existing file
 * whose stored VERSION is older than SETTINGS_FILE_VERSION is migrated step by step. Every setter
 * writes its value, flushes the file and raises SettingsChanged with the changed setting; the
 * background, SFX and voice volume setters also push the value to the matching SoundManager layer.
 * isFullScreen is the only settable property kept in memory and never saved.
 */
using SimpleJSON;
using UnityEngine;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System;

using EduUtils.Data;
using EduUtils.Sound;
using EduUtils.GameUtils;

using Ionic.Zlib;
using EduUtils.IO;


public class SaveDataManager : ISettings
{
	private const string SETTINGS_FILE_NAME = "settings";
	/// <summary>
	/// Stored in each file and compared on load. A new setting needs a new migration step in
	/// updateSaveFile and a higher number here.
	/// </summary>
	private const int SETTINGS_FILE_VERSION = 7;
	public const string PRODUCT_NAME = "KOKing";

	private static SaveDataManager instance;
	private JSONSaveFile saveFile;
	/// <summary>
	/// Not saved, so it is true again on every run.
	/// </summary>
	private bool _isFullScreen = true;

	private SaveDataManager()
	{
		// Assigning first means a getInstance call reached during construction returns this object
		// rather than building another.
		instance = this;	// GUARD CLAUSE!! PLEASE DO NOT CALL getInstance FROM CONSTRUCTOR!!!
		this.saveFile = new JSONSaveFile(PRODUCT_NAME, SETTINGS_FILE_NAME, true);
		// Defaults are written only when the file did not exist before.
		if (this.saveFile.newSaveFile)
		{
			// The resolution defaults to the current screen size, stored in string form.
			this.saveFile[SettingsType.RESOLUTION.ToString()] = StringUtils.resolutionToString(getActualCurrentResolution());
			
			this.saveFile[SettingsType.BACKGROUND_VOLUME.ToString()].AsFloat = 0.6f;
			this.saveFile[SettingsType.SFX_VOLUME.ToString()].AsFloat = 0.8f;
			this.saveFile[SettingsType.VOICE_VOLUME.ToString()].AsFloat = 1.0f;
			this.saveFile[SettingsType.MOVIE_VOLUME.ToString()].AsFloat = 1.0f;
			this.saveFile[SettingsType.QUALITY.ToString()].AsInt = QualitySettings.GetQualityLevel();

			this.saveFile[SettingsType.PLAYED_INTRO.ToString()].AsBool = false;
			this.saveFile[SettingsType.GGS_ASK_STATE.ToString()].AsBool = true;
			this.saveFile[SettingsType.GGS_AUTO_LOGIN.ToString()].AsBool = true;
			this.saveFile[SettingsType.OWNS_FULL_VERSION.ToString()].AsBool = false;
			this.saveFile[SettingsType.USED_KEY.ToString()].AsBool = false;

			// A fresh file is stamped with the current version, so the migration check below does
			// not run for it.
			this.saveFile[SettingsType.VERSION.ToString()].AsInt = SaveDataManager.SETTINGS_FILE_VERSION;
			this.saveFile[SettingsType.PROMPT_FOR_UPDATE.ToString()].AsBool = true;
			this.saveFile[SettingsType.OFFLINE_VIDEO.ToString()].AsBool = false;

			this.saveFile.flush();
		}
		if (this.saveFile[SettingsType.VERSION.ToString()].AsInt < SaveDataManager.SETTINGS_FILE_VERSION)
		{
			updateSaveFile();
		}
	}

	/// <summary>
	/// Each step fills in keys added after that version. Every step reads the stored VERSION, which
	/// stays unchanged until the end, so all steps above the old version run. Example: a version-3
	/// file gets GGS_AUTO_LOGIN true, OWNS_FULL_VERSION true, USED_KEY false and PROMPT_FOR_UPDATE
	/// true, then VERSION 7. A version-6 file only gets the new stamp.
	/// </summary>
	private void updateSaveFile()
	{
		if (this.saveFile[SettingsType.VERSION.ToString()].AsInt < 2)
		{
			this.saveFile[SettingsType.OFFLINE_VIDEO.ToString()].AsBool = false;
		}
		if (this.saveFile[SettingsType.VERSION.ToString()].AsInt < 3)
		{
			this.saveFile[SettingsType.GGS_ASK_STATE.ToString()].AsBool = true;
		}
		if (this.saveFile[SettingsType.VERSION.ToString()].AsInt < 4)
		{
			this.saveFile[SettingsType.GGS_AUTO_LOGIN.ToString()].AsBool = true;
		}
		if (this.saveFile[SettingsType.VERSION.ToString()].AsInt < 4)
		{
			// Files older than version 4 get true here, while a fresh file defaults to false.
			this.saveFile[SettingsType.OWNS_FULL_VERSION.ToString()].AsBool = true;
		}
		if (this.saveFile[SettingsType.VERSION.ToString()].AsInt < 5)
		{
			this.saveFile[SettingsType.USED_KEY.ToString()].AsBool = false;
		}
		if (this.saveFile[SettingsType.VERSION.ToString()].AsInt < 6)
		{
			this.saveFile[SettingsType.PROMPT_FOR_UPDATE.ToString()].AsBool = true;
		}
		// Stamped only after all steps, so the comparisons above all see the old version.
		this.saveFile[SettingsType.VERSION.ToString()].AsInt = SaveDataManager.SETTINGS_FILE_VERSION;
		
		this.saveFile.flush();
		Debug.Log("Performed SaveFileUpdate");
	}
	
	
	/*
	 * SETTERS AND GETTERS
	 */

	public event SettingsTypeDelegate SettingsChanged;
	
	public bool UsedKeyToActivate
	{
		get {
			return this.saveFile[SettingsType.USED_KEY.ToString()].AsBool;
		}
		set {
			this.saveFile[SettingsType.USED_KEY.ToString()].AsBool = value;
			applySettingsChange(SettingsType.USED_KEY);
		}
	}
	public bool OwnsFullVersion
	{
		get {
			return this.saveFile[SettingsType.OWNS_FULL_VERSION.ToString()].AsBool;
		}
		set {
			this.saveFile[SettingsType.OWNS_FULL_VERSION.ToString()].AsBool = value;
			applySettingsChange(SettingsType.OWNS_FULL_VERSION);
		}
	}
	public bool GGSAutoLogin
	{
		get { return this.saveFile[SettingsType.GGS_AUTO_LOGIN.ToString()].AsBool; }
		set { 
			this.saveFile[SettingsType.GGS_AUTO_LOGIN.ToString()].AsBool = value; 
			applySettingsChange(SettingsType.GGS_AUTO_LOGIN);
		}
	}
	
	/// <summary>
	/// Accepts 0 to 1 inclusive; a value outside that range throws before anything is saved or any
	/// event is raised.
	/// </summary>
	public float backgroundVolume
	{
		get { return this.saveFile[SettingsType.BACKGROUND_VOLUME.ToString()].AsFloat; }
		set {
			if (value < 0.0f || value > 1.0f)
			{
				throw new System.Exception("Invalid value, must be between 0f and 1f!");
			}
			this.saveFile[SettingsType.BACKGROUND_VOLUME.ToString()].AsFloat = value;
			applySettingsChange(SettingsType.BACKGROUND_VOLUME);
			SoundManager.getInstance().getLayerByName("BACKGROUND").BaseVolume = value;
		}
	}
	public float sfxVolume
	{
		get { return this.saveFile[SettingsType.SFX_VOLUME.ToString()].AsFloat; }
		set {
			if (value < 0.0f || value > 1.0f)
			{
				throw new System.Exception("Invalid value, must be between 0f and 1f!");
			}
			this.saveFile[SettingsType.SFX_VOLUME.ToString()].AsFloat = value;
			applySettingsChange(SettingsType.SFX_VOLUME);
			SoundManager.getInstance().getLayerByName("SFX").BaseVolume = value;
		}
	}
	public float voiceVolume
	{
		get { return this.saveFile[SettingsType.VOICE_VOLUME.ToString()].AsFloat; }
		set {
			if (value < 0.0f || value > 1.0f)
			{
				throw new System.Exception("Invalid value, must be between 0f and 1f!");
			}
			this.saveFile[SettingsType.VOICE_VOLUME.ToString()].AsFloat = value;
			applySettingsChange(SettingsType.VOICE_VOLUME);
			SoundManager.getInstance().getLayerByName("VOICE").BaseVolume = value;
		}
	}
	
	/// <summary>
	/// Saved and announced like the other volumes, but no sound layer is updated here.
	/// </summary>
	public float MovieVolume
	{
		get { return this.saveFile[SettingsType.MOVIE_VOLUME.ToString()].AsFloat; }
		set {
			if (value < 0.0f || value > 1.0f)
			{
				throw new System.Exception("Invalid value, must be between 0f and 1f!");
			}
			this.saveFile[SettingsType.MOVIE_VOLUME.ToString()].AsFloat = value;
			applySettingsChange(SettingsType.MOVIE_VOLUME);
		}
	}
	/// <summary>
	/// Valid values are 0 to names.Length - 1, so with 6 levels, 6 is rejected. The setter only
	/// stores the index and does not change the active quality level.
	/// </summary>
	public int QualityLevel
	{
		get { return this.saveFile[SettingsType.QUALITY.ToString()].AsInt; }
		set {
			if (value < 0 || value >= QualitySettings.names.Length)
			{
				throw new System.Exception("Invalid value, must be between 0 and "+QualitySettings.names.Length+"!");
			}
			this.saveFile[SettingsType.QUALITY.ToString()].AsInt = value;
			applySettingsChange(SettingsType.QUALITY);
		}
	}
	public string QualityLevelName
	{
		get { return QualitySettings.names[this.QualityLevel]; }
	}
	public bool playedIntro
	{
		get { return this.saveFile[SettingsType.PLAYED_INTRO.ToString()].AsBool; }
		set {
			this.saveFile[SettingsType.PLAYED_INTRO.ToString()].AsBool = value;
			applySettingsChange(SettingsType.PLAYED_INTRO);
		}
	}
	
	/// <summary>
	/// Stored as a string and converted back through StringUtils on every read.
	/// </summary>
	public Resolution resolution
	{
		get { return StringUtils.stringToResolution(this.saveFile[SettingsType.RESOLUTION.ToString()]); }
		set {
			this.saveFile[SettingsType.RESOLUTION.ToString()] = StringUtils.resolutionToString(value);
			applySettingsChange(SettingsType.RESOLUTION);
		}
	}
	
	public string URL_BASE { get { return "http://bralelor.ro/uploads/video/aiurel3/"; } }
	
	public bool OfflineVideoStorage
	{
		get { return this.saveFile[SettingsType.OFFLINE_VIDEO.ToString()].AsBool; }
		set {
			this.saveFile[SettingsType.OFFLINE_VIDEO.ToString()].AsBool = value;
			applySettingsChange(SettingsType.OFFLINE_VIDEO);
		}
	}
	
	public bool GGSAskState
	{
		get { return this.saveFile[SettingsType.GGS_ASK_STATE.ToString()].AsBool; }
		set { 
			this.saveFile[SettingsType.GGS_ASK_STATE.ToString()].AsBool = value; 
			applySettingsChange(SettingsType.GGS_ASK_STATE);
		}
	}
	
	public bool isFullScreen
	{
		get { 
			return this._isFullScreen;
		}
		set { this._isFullScreen = value; }
	}

	/*
	 * FUNCTIONS
	 */
	
	public Resolution getActualCurrentResolution()
	{
		return new Resolution () { width = Screen.width, height = Screen.height };
	}
	
	/// <summary>
	/// Flushes before notifying, so handlers that read the file see the value already saved.
	/// </summary>
	private void applySettingsChange(SettingsType type)
	{
		this.saveFile.flush ();
		if (this.SettingsChanged != null)
		{
			this.SettingsChanged.Invoke(type);
		}
	}
	
	//Do not use unless you really MUST
	public void resetSettingsChangedEvent()
	{
		// Drops every subscriber at once, not just one.
		this.SettingsChanged = null;
	}
	
	/// <summary>
	/// The constructor stores itself in instance, so the object returned by new is not needed here.
	/// </summary>
	public static SaveDataManager getInstance()
	{
		if (instance == null)
		{
			new SaveDataManager();
		}
		return instance;
	}
}
