// Replacement for EduUtils, the maker's utility library, which can't be had: written here from
// what the game's scripts call of it (sound layers, sprite sequences, input, the JSON save file,
// resolution strings and the settings types).
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;

namespace EduUtils.Sound
{
	public class SoundLayer
	{
		public float BaseVolume = 1f;
		public float RelativeVolume = 1f;
	}

	public class SoundClip
	{
		public AudioClip clip;
		public SoundLayer layer;
	}

	public class SoundManager
	{
		private static SoundManager instance = new SoundManager ();
		private Dictionary<string, SoundLayer> layers = new Dictionary<string, SoundLayer> ();
		public List<AudioSource> playing = new List<AudioSource> ();

		public static SoundManager getInstance ()
		{
			return instance;
		}

		// Drops the sounds; the layers keep their volumes.
		public static void reset ()
		{
			instance.playing.Clear ();
		}

		public SoundClip addSound (AudioClip clip, string layerName)
		{
			return new SoundClip { clip = clip, layer = getLayerByName (layerName) };
		}

		public AudioSource Play (SoundClip sound)
		{
			AudioSource source = new AudioSource { clip = sound.clip, volume = sound.layer.BaseVolume * sound.layer.RelativeVolume };
			playing.Add (source);
			return source;
		}

		public SoundLayer getLayerByName (string name)
		{
			if (!layers.ContainsKey (name)) {
				layers[name] = new SoundLayer ();
			}
			return layers[name];
		}
	}
}

namespace EduUtils.Visual
{
	// Its frames are GameObjects; the current one alone is shown.
	public class SimpleSpriteSequence : MonoBehaviour
	{
		public GameObject[] frames;
		private int index;

		public int CurrentSpriteIndex {
			get { return index; }
			set {
				index = value;
				for (int i = 0; i < frames.Length; i++) {
					frames[i].SetActive (i == value);
				}
			}
		}

		public GameObject CurrentSprite {
			get { return frames[index]; }
		}
	}
}

namespace EduUtils.Input
{
	public static class InputDetector
	{
		public static bool IsPressed ()
		{
			return UnityEngine.Input.GetMouseButtonDown (0);
		}

		public static bool IsReleased ()
		{
			return UnityEngine.Input.GetMouseButtonUp (0);
		}
	}
}

namespace EduUtils.IO
{
	// One JSON object kept in a file under Application.persistentDataPath.
	public class JSONSaveFile
	{
		private string path;
		private JSONNode data;
		public bool newSaveFile;

		public JSONSaveFile (string productName, string fileName, bool flag)
		{
			path = Path.Combine (Application.persistentDataPath, productName, fileName + ".json");
			newSaveFile = !File.Exists (path);
			data = newSaveFile ? new JSONNode () : JSONNode.Parse (File.ReadAllText (path));
		}

		public JSONNode this[string key] {
			get { return data[key]; }
			set { data[key] = value; }
		}

		public void flush ()
		{
			Directory.CreateDirectory (Path.GetDirectoryName (path));
			File.WriteAllText (path, data.ToString ());
		}
	}
}

namespace EduUtils.GameUtils
{
	public static class StringUtils
	{
		public static string resolutionToString (Resolution resolution)
		{
			return resolution.width + "x" + resolution.height;
		}

		public static Resolution stringToResolution (string text)
		{
			string[] parts = text.Split ('x');
			return new Resolution { width = int.Parse (parts[0]), height = int.Parse (parts[1]) };
		}
	}
}

namespace EduUtils.Data
{
	public enum SettingsType
	{
		RESOLUTION,
		BACKGROUND_VOLUME,
		SFX_VOLUME,
		VOICE_VOLUME,
		MOVIE_VOLUME,
		QUALITY,
		PLAYED_INTRO,
		GGS_ASK_STATE,
		GGS_AUTO_LOGIN,
		OWNS_FULL_VERSION,
		USED_KEY,
		VERSION,
		PROMPT_FOR_UPDATE,
		OFFLINE_VIDEO
	}

	public delegate void SettingsTypeDelegate (SettingsType type);

	public interface ISettings
	{
	}
}
