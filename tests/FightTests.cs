/*
 * Tests the multiplayer fight. Each test connects the room to one rival through fight(), which
 * starts the MultiplayerMode scene, and keeps that scene in s so that punch can fetch its
 * PunchDetect. The rival is played through receive and the player through touches and taps.
 * Results are read from the room's sent messages, the life totals, the bar scales and the level
 * loaded next. The numbers below start from a life of 60, which a received punch lowers by 1 and a
 * received swipe by 2.
 */
using System.Threading;
using EduUtils.Sound;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
	Scene s;

	PunchDetect punch {
		get { return s.Get<PunchDetect> ("fight"); }
	}

	[Fact]
	public void StartShowsTheNamesAndFightOnceBothFacesAreInView ()
	{
		PlayerPrefs.SetString ("playerName", "Ann");
		s = fight ();
		// At the start of the fight the looping background music plays first, and the saved name
		// is sent to the rival.
		Assert.True (SoundManager.getInstance ().playing[0].clip == punch.bg && SoundManager.getInstance ().playing[0].loop);
		Assert.Equal ("Ann", punch.myName.text);
		Assert.Equal ("username:Ann", room.sent[0]);
		receive ("username:Rival");
		s.Frame ();
		Assert.Equal ("Rival", punch.opponentName.text);
		// FIGHT stays at scale 0 until the rival reports its face and the camera sees the
		// player's. Two frames then send isDetected and show FIGHT with the start sound.
		Assert.Equal (0, s["FIGHT"].transform.localScale.x);
		receive ("isDetected");
		s.Get<FaceDetector> ("camera").faceInView = true;
		s.Frame ();
		s.Frame ();
		Assert.Equal ("isDetected", room.sent[1]);
		Assert.Equal (1, s["FIGHT"].transform.localScale.x);
		Assert.Equal (punch.startFightFX, SoundManager.getInstance ().playing[1].clip);
	}

	[Fact]
	public void TouchReleasedNearByLandsAPunch ()
	{
		s = fight ();
		// A short drag, 50 pixels each way, counts as a punch, and the touch effect appears where
		// the touched part is.
		s.Touch ("head", new Vector3 (10, 10, 0), new Vector3 (60, 60, 0));
		Assert.True (s["touchEffect0"].activeSelf);
		Assert.Equal (s["head"].transform.position, s["touchEffect0"].transform.position);
		Assert.Equal ("punch", room.sent[^1]);
	}

	[Fact]
	public void SwipesGoUpOrSidewaysAndBlocksDownForTwoSeconds ()
	{
		s = fight ();
		// An upward drag (0,0 to 50,200) and a sideways one (300,0 to 0,50) are swipes; a downward
		// drag (0,200 to 50,0) is a block.
		s.Touch ("head", new Vector3 (0, 0, 0), new Vector3 (50, 200, 0));
		Assert.Equal ("swipe", room.sent[^1]);
		Assert.True (s["slideEffect0"].activeSelf);
		s.Touch ("body", new Vector3 (300, 0, 0), new Vector3 (0, 50, 0));
		Assert.Equal ("swipe", room.sent[^1]);
		s.Touch ("head", new Vector3 (0, 200, 0), new Vector3 (50, 0, 0));
		Assert.Equal ("block", room.sent[^1]);
		Assert.True (s["blockText"].activeSelf);
		// A punch costs nothing while blocking. Two seconds later the block ends with done_block,
		// and the next punch costs 1.
		receive ("punch");
		s.Frame ();
		Assert.Equal (60, punch.totalLife);
		Time.Advance (2);
		Assert.Equal ("done_block", room.sent[^1]);
		Assert.False (s["blockText"].activeSelf);
		receive ("punch");
		s.Frame ();
		Assert.Equal (59, punch.totalLife);
	}

	[Fact]
	public void HitsCostLifeAndTheRivalsHpEndsTheMatch ()
	{
		s = fight ();
		receive ("punch");
		s.Frame ();
		receive ("swipe");
		s.Frame ();
		// 60 minus 1 for the punch and 2 for the swipe leaves 57, which is sent to the rival.
		Assert.Equal ("HP=57", room.sent[^1]);
		receive ("HP=30");
		s.Frame ();
		s.Frame ();
		// Each bar is life over 60: 57/60 = 0.95 for the player and 30/60 = 0.5 for the rival.
		Assert.Equal (0.95f, s["blueBar"].transform.localScale.x);
		Assert.Equal (0.5f, s["opponentBar"].transform.localScale.x);
		receive ("HP=0");
		s.Frame ();
		// The rival at 0 wins the match for the player, whose 57 life left become the points. The
		// player's picture is sent once, even after another frame.
		Assert.Equal ("win", GlobVals.matchResoult);
		Assert.Equal (57, GlobVals.matchPoints);
		Assert.Equal ("avatar" + GlobVals.endImage, room.sent[^1]);
		Assert.Equal ("MultiplayerEnd", Application.loadedLevelName);
		s.Frame ();
		Assert.Single (room.sent, m => m == "avatar" + GlobVals.endImage);
	}

	[Fact]
	public void OwnLifeRunningOutLosesTheMatch ()
	{
		s = fight ();
		punch.totalLife = 2;
		punch.opponentLife = 40;
		receive ("swipe");
		s.Frame ();
		// The swipe takes the last 2 life, and on a loss the points are the rival's 40.
		Assert.Equal ("lose", GlobVals.matchResoult);
		Assert.Equal (40, GlobVals.matchPoints);
	}

	[Fact]
	public void FaceOutOfTheRivalsViewCountsDownToALoss ()
	{
		s = fight ();
		receive ("opponent_not_detected");
		s.Frame ();
		Assert.True (s["live_no_face"].activeSelf);
		// While the rival has lost sight of the face, hits are blocked. Seeing the face again
		// costs nothing, but 13 seconds without it sends HP=0 as the next-to-last message and
		// loses the match.
		Assert.False (GlobVals.canHit);
		receive ("opponent_is_detected");
		s.Frame ();
		Time.Advance (13);
		Assert.False (s["live_no_face"].activeSelf);
		Assert.Equal (60, punch.totalLife);
		receive ("opponent_not_detected");
		s.Frame ();
		Time.Advance (13);
		Assert.Equal ("HP=0", room.sent[^2]);
		Assert.Equal ("lose", GlobVals.matchResoult);
	}

	[Fact]
	public void CameraTellsTheRivalWhenTheFaceIsLostAndBack ()
	{
		s = fight ();
		FaceDetector camera = s.Get<FaceDetector> ("camera");
		foreach (bool inView in new[] { true, false, true }) {
			camera.faceInView = inView;
			s.Frame ();
		}
		// Message 0 is the name, and the three face changes follow it in order.
		Assert.Equal (new[] { "isDetected", "opponent_not_detected", "opponent_is_detected" }, room.sent.GetRange (1, 3));
		Assert.True (GlobVals.opponentFaceDetected);
	}

	[Fact]
	public void RivalLeavingWinsTheFight ()
	{
		s = fight ();
		room.participants.RemoveAt (1);
		// The rival leaving wins the fight; the end screen then shows that the rival left and
		// hides the rematch button.
		listener.OnParticipantLeft (new Participant ("rival"));
		s.Frame ();
		Assert.Equal ("win", GlobVals.matchResoult);
		Scene end = start (Scenes.MultiplayerEnd ());
		Assert.True (end["opponentLeft"].activeSelf);
		Assert.False (end["rematchBtn"].activeSelf);
	}

	[Fact]
	public void BackKeySendsThePictureToTheServer ()
	{
		s = fight ();
		Input.keyDown = KeyCode.Escape;
		s.Frame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Empty (room.participants);
		// The picture reaches the server later, so the test polls for up to 100 times 50 ms.
		for (int i = 0; i < 100 && server.lastPicture != GlobVals.endImage; i++) {
			Thread.Sleep (50);
		}
		Assert.Equal (GlobVals.endImage, server.lastPicture);
	}

	[Fact]
	public void MenuLeavesTheRoom ()
	{
		s = fight ();
		s.Tap ("Menu");
		Assert.Empty (room.participants);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
