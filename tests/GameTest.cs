using System;
using System.IO;
using System.Reflection;
using System.Text;
using EduUtils.Sound;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts the game afresh: the shared state of the scripts and of the stand-ins is reset.
public abstract class GameTest : IDisposable
{
	protected static GameServer server = new GameServer (0);
	protected MultiplayerListener listener = new MultiplayerListener ();

	protected GameTest ()
	{
		foreach (Type type in new[] { typeof (GlobVals), typeof (SaveDataManager), typeof (Time), typeof (PlayerPrefs), typeof (Application), typeof (Input), typeof (Social), typeof (PlayGamesPlatform), typeof (SoundManager) }) {
			restart (type);
		}
		GlobVals.hasAds = true;
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Scenes.serverPort = server.port;
	}

	// A class's static state as at the game's start: strings empty, objects new, the rest zero.
	protected static void restart (Type type)
	{
		foreach (FieldInfo field in type.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
			if (field.IsLiteral) {
				continue;
			}
			Type t = field.FieldType;
			field.SetValue (null, t == typeof (string) ? string.Empty : t.IsValueType || t.GetConstructor (Type.EmptyTypes) == null ? null : Activator.CreateInstance (t));
		}
	}

	public void Dispose ()
	{
		if (Directory.Exists (Application.persistentDataPath)) {
			Directory.Delete (Application.persistentDataPath, true);
		}
	}

	protected static RealTimeMultiplayerClient room {
		get { return PlayGamesPlatform.Instance.RealTime; }
	}

	protected static Scene start (Scene scene)
	{
		scene.Start ();
		return scene;
	}

	// The room connects with one rival, as a quick game does, and the fight starts.
	protected Scene fight ()
	{
		room.participants.Add (room.GetSelf ());
		room.participants.Add (new Participant ("rival"));
		listener.OnRoomConnected (true);
		return start (Scenes.MultiplayerMode ());
	}

	protected void receive (string message)
	{
		listener.OnRealTimeMessageReceived (true, "rival", Encoding.ASCII.GetBytes (message));
	}

	protected static string png (int width, int height)
	{
		return Convert.ToBase64String (new Texture2D (width, height).EncodeToPNG ());
	}
}
