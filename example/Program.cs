/*
 * Plays one World Tour match without a device: it starts a loopback GameServer, hands its port to
 * Scenes, then runs the built scenes frame by frame while acting as the rival through the room's
 * listener. Everything the game sends ends up in room.sent, and sent() prints it from the index
 * read onward, so each message appears once. A scene changes only inside step(), which compares
 * the built scene with Application.loadedLevelName after each frame.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

// The start: plays the engine's part, and the side of the server and of the other player, for one
// World Tour match from the main menu to the end screen and back.
public static class Program
{
	static Scene scene;
	static int read;

	static RealTimeMultiplayerClient room {
		get { return PlayGamesPlatform.Instance.RealTime; }
	}

	public static void Main ()
	{
		GameServer server = new GameServer (0);
		Scenes.serverPort = server.port;
		Application.LoadLevel ("MainMenu");
		step ();
		Console.WriteLine ("> signed in: " + Social.localUser.authenticated);

		scene.Click ("worldTourBtn");
		// Both participants must be in the room before OnRoomConnected, because the listener takes
		// as its opponent the last connected participant whose id differs from GetSelf, which is
		// rival here.
		room.participants.Add (room.GetSelf ());
		room.participants.Add (new Participant ("rival"));
		room.listener.OnRoomConnected (true);
		step ();
		receive ("username:Rival");
		receive ("isDetected");
		scene.Get<FaceDetector> ("camera").faceInView = true;
		step ();
		step ();
		Console.WriteLine ("> FIGHT shown: " + (scene["FIGHT"].transform.localScale.x == 1) + ", sent: " + sent ());

		PunchDetect fight = scene.Get<PunchDetect> ("fight");
		// The rival loses 2 per swipe, so starting from 60 it reports HP=0 on the 30th round, the
		// same round that also sends its picture.
		int rivalLife = 60;
		// The loop ends only when a step builds another scene, since scene is assigned nowhere
		// else.
		while (scene.name == "MultiplayerMode") {
			scene.Touch ("head", new Vector3 (100, 100, 0), new Vector3 (100, 300, 0));
			string swipe = sent ();
			rivalLife -= 2;
			receive ("HP=" + rivalLife);
			if (rivalLife < 1) {
				Texture2D picture = new Texture2D (8, 8);
				receive ("avatar" + Convert.ToBase64String (picture.EncodeToPNG ()));
			} else {
				step ();
				receive ("punch");
			}
			step ();
			Console.WriteLine ("> sent " + swipe + "; my life " + fight.totalLife + ", the rival's " + fight.opponentLife + "; sent " + sent ());
		}

		Multi_end_New end = scene.Get<Multi_end_New> ("end");
		Console.WriteLine ("> " + GlobVals.matchResoult + ", score " + end.w_Score.text + ", winner's picture " + end.w_field.sprite.texture.width + "x" + end.w_field.sprite.texture.height + ", loser's " + end.l_field.sprite.texture.width + "x" + end.l_field.sprite.texture.height);
		scene.Tap ("menu_btn");
		step ();
	}

	static void receive (string message)
	{
		room.listener.OnRealTimeMessageReceived (true, "rival", Encoding.ASCII.GetBytes (message));
	}

	static string sent ()
	{
		string text = string.Empty;
		for (; read < room.sent.Count; read++) {
			// A picture message carries a long Base64 PNG, so it prints as a short marker instead.
			text += (room.sent[read].StartsWith ("avatar") ? "avatar<picture>" : room.sent[read]) + " ";
		}
		return text;
	}

	// One frame and half a second; a scene that was loaded is built and started.
	static void step ()
	{
		if (scene != null) {
			scene.Frame ();
			Time.Advance (0.5f);
		}
		// The old scene runs its last frame before this check, so a LoadLevel made during that
		// frame is picked up here; the new scene's first frame adds no time.
		if (scene == null || scene.name != Application.loadedLevelName) {
			scene = Scenes.Build (Application.loadedLevelName);
			Console.WriteLine ("> scene " + scene.name);
			scene.Start ();
			scene.Frame ();
		}
	}
}
