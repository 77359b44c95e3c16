/*
 * Tests the screens after a match: the multiplayer end screen that Scenes.MultiplayerEnd builds,
 * and two scenes wired by hand here, the match score and the single-player end. The constructor
 * stores a 2 by 2 PNG in GlobVals.endImage as the player's own picture and fills the room with the
 * player and one rival, so each test starts with a rival present. Tests play the rival through
 * receive, run frames and tap named objects. They then read the loaded level name, the room's sent
 * messages and participants, and the saved preferences.
 */
using EduUtils.Visual;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EndTests : GameTest
{
	public EndTests ()
	{
		GlobVals.endImage = png (2, 2);
		room.participants.Add (room.GetSelf ());
		room.participants.Add (new Participant ("rival"));
	}

	/// <summary>
	/// Builds the match score scene: each named object is created and put in the Main field that
	/// holds it, and winOrLose is a two-frame sprite sequence.
	/// </summary>
	static Scene matchScore ()
	{
		Scene s = new Scene ("MatchScore");
		Main main = s.Add<Main> ("main");
		main.winOrLose = Scenes.Sequence (s, "winOrLose", 2).gameObject;
		main.previousScore = s.Add<Text> ("previousScore");
		main.matchScore = s.Add<Text> ("matchScore");
		main.totalScore = s.Add<Text> ("totalScore");
		main.playerLeftOverlay = s.Add ("playerLeftOverlay");
		main.waitingForPlayerOverlay = s.Add ("waitingForPlayerOverlay");
		main.rematchAcceptOrDeclineOverlay = s.Add ("rematchAcceptOrDeclineOverlay");
		main.waitingText = s.Add ("waitingText");
		main.declinedText = s.Add ("declinedText");
		main.opponentLeft = s.Add ("opponentLeft");
		main.rematchBtn = s.Add ("rematchBtn");
		main.loading = s.Add ("loading");
		return s;
	}

	/// <summary>
	/// The two buttons get the same loading object as the menu.
	/// </summary>
	static Scene singleEnd ()
	{
		Scene s = new Scene ("SingleEnd");
		SingleEndMenu menu = s.Add<SingleEndMenu> ("menu");
		menu.congratulationsText = s.Add ("congratulationsText");
		menu.bestTimeText = s.Add<Text> ("bestTime");
		menu.currentTimeText = s.Add<Text> ("currentTime");
		menu.img_field = s.Add<Image> ("img_field");
		menu.loading = s.Add ("loading");
		s.Add<BackToGame> ("BackToGame").loading = menu.loading;
		s.Add<BackToMenuBtn> ("BackToMenuBtn").loading = menu.loading;
		return s;
	}

	[Fact]
	public void MultiplayerEndShowsThePicturesAndAnswersTheRival ()
	{
		GlobVals.opponentEndImg = png (3, 3);
		GlobVals.matchResoult = "lose";
		GlobVals.matchPoints = 25;
		Scene s = start (Scenes.MultiplayerEnd ());
		Multi_end_New end = s.Get<Multi_end_New> ("end");
		// On a loss the winner's field shows the rival's 3-wide picture and the loser's field
		// shows the player's own 2-wide one.
		Assert.Equal (3, end.w_field.sprite.texture.width);
		Assert.Equal (2, end.l_field.sprite.texture.width);
		Assert.Equal ("25", end.w_Score.text);
		// A rematch request from the rival shows the accept-or-decline overlay and blocks clicks,
		// yet a decline and then an accept are still handled, and the accept loads the fight
		// again.
		receive ("rematch");
		s.Frame ();
		Assert.True (end.rematchAcceptOrDeclineOverlay.activeSelf);
		Assert.False (end.canClick);
		receive ("declined");
		s.Frame ();
		Assert.True (end.declinedText.activeSelf);
		receive ("accepted");
		s.Frame ();
		Assert.Equal ("MultiplayerMode", Application.loadedLevelName);
		// Escape on the end screen leaves the room and goes to the main menu.
		Input.keyDown = KeyCode.Escape;
		s.Frame ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Empty (room.participants);
	}

	[Fact]
	public void MatchScoreAddsAWinToTheTotalAndNothingForALoss ()
	{
		PlayerPrefs.SetInt ("score", 10);
		GlobVals.matchResoult = "lose";
		GlobVals.matchPoints = 40;
		Main main = start (matchScore ()).Get<Main> ("main");
		// On a loss, a previous total of 10 and a match score of 0 leave both the total and the
		// saved score at 10.
		Assert.Equal (new[] { "10", "0", "10" }, new[] { main.previousScore.text, main.matchScore.text, main.totalScore.text });
		Assert.Equal (10, PlayerPrefs.GetInt ("score"));
		GlobVals.matchResoult = "win";
		GlobVals.matchPoints = 40;
		Scene s = start (matchScore ());
		main = s.Get<Main> ("main");
		// On a win of 40 points, 10 + 40 gives 50, which is saved and reported to the leaderboard,
		// and the win-or-lose sequence shows its first frame.
		Assert.Equal (new[] { "10", "40", "50" }, new[] { main.previousScore.text, main.matchScore.text, main.totalScore.text });
		Assert.Equal (50, Social.reportedScore);
		Assert.Equal (0, s.Get<SimpleSpriteSequence> ("winOrLose").CurrentSpriteIndex);
		receive ("rematch");
		s.Frame ();
		Assert.True (main.rematchAcceptOrDeclineOverlay.activeSelf);
		Input.keyDown = KeyCode.Escape;
		s.Frame ();
		Assert.Empty (room.participants);
	}

	[Fact]
	public void RematchAsksTheRivalOnce ()
	{
		Scene s = start (Scenes.MultiplayerEnd ());
		// The second tap sends nothing more, and the waiting text stays.
		s.Tap ("rematchBtn");
		s.Tap ("rematchBtn");
		Assert.Equal ("rematch", Assert.Single (room.sent));
		Assert.True (s["waitingText"].activeSelf);
	}

	[Fact]
	public void RematchWithTheRivalGoneShowsPlayerLeft ()
	{
		// Only the player is left, so no rematch is sent and the player-left overlay shows.
		room.participants.RemoveAt (1);
		Scene s = start (Scenes.MultiplayerEnd ());
		s.Tap ("rematchBtn");
		Assert.Empty (room.sent);
		Assert.True (s["playerLeftOverlay"].activeSelf);
	}

	[Fact]
	public void AcceptStartsTheRematchOnceAndDeclineGoesToTheMenu ()
	{
		Scene s = start (Scenes.MultiplayerEnd ());
		s.Tap ("AcceptBtn");
		s.Tap ("AcceptBtn");
		Assert.Equal ("accepted", Assert.Single (room.sent));
		Assert.Equal ("MultiplayerMode", Application.loadedLevelName);
		// The overlay is shown again so that the decline can be seen to hide it.
		s["rematchAcceptOrDeclineOverlay"].SetActive (true);
		s.Tap ("DeclineBtn");
		Assert.Equal ("declined", room.sent[1]);
		Assert.False (s["rematchAcceptOrDeclineOverlay"].activeSelf);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MenuButtonsGoBackToTheMenu ()
	{
		Scene s = start (Scenes.MultiplayerEnd ());
		// With clicks blocked, the menu button neither leaves the room nor loads a level.
		s.Get<Multi_end_New> ("end").canClick = false;
		s.Tap ("menu_btn");
		Assert.Equal (2, room.participants.Count);
		Assert.Equal (string.Empty, Application.loadedLevelName);
		s.Get<Multi_end_New> ("end").canClick = true;
		s.Tap ("menu_btn");
		Assert.Empty (room.participants);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		s = start (singleEnd ());
		s.Tap ("BackToMenuBtn");
		// A different level is loaded between the taps, so the second tap is shown to load
		// nothing; the same is done for BackToGame below.
		Application.LoadLevel ("SingleEnd");
		s.Tap ("BackToMenuBtn");
		Assert.Equal ("SingleEnd", Application.loadedLevelName);
	}

	[Fact]
	public void SingleEndShowsTheTimesAndPlaysAgainOnce ()
	{
		PlayerPrefs.SetInt ("bestTime", 130);
		GlobVals.currentTime = 125;
		Scene s = start (singleEnd ());
		Assert.Equal (2, s.Get<Image> ("img_field").sprite.texture.width);
		// 130 seconds shows as 0:02:10 and 125 as 0:02:05, and the faster 125 becomes the saved
		// best.
		Assert.Equal ("0:02:10", s.Get<Text> ("bestTime").text);
		Assert.Equal ("0:02:05", s.Get<Text> ("currentTime").text);
		Assert.Equal (125, PlayerPrefs.GetInt ("bestTime"));
		s.Tap ("BackToGame");
		Application.LoadLevel ("SingleEnd");
		s.Tap ("BackToGame");
		Assert.Equal ("SingleEnd", Application.loadedLevelName);
	}

	[Fact]
	public void SlowerTimeKeepsTheBestAndMinutesWrapAtAHundred ()
	{
		// With no best time saved, 6000 becomes the best. 6000 seconds is 100 minutes and shows as
		// 0:00:00, because the minutes wrap at a hundred instead of carrying over. 6001 then shows
		// as 0:00:01 and, being slower, leaves the best at 6000.
		GlobVals.currentTime = 6000;
		Scene s = start (singleEnd ());
		Assert.Equal ("0:00:00", s.Get<Text> ("bestTime").text);
		GlobVals.currentTime = 6001;
		s = start (singleEnd ());
		Assert.Equal ("0:00:01", s.Get<Text> ("currentTime").text);
		Assert.Equal (6000, PlayerPrefs.GetInt ("bestTime"));
	}

	[Fact]
	public void ShadowDarkensEveryFifthHitAndStartsOverOnceFaded ()
	{
		// A three-frame shadow sequence whose frames all start half transparent.
		Scene s = new Scene ("SingleplayerMode");
		SimpleSpriteSequence shadow = Scenes.Sequence (s, "shadow", 3);
		foreach (GameObject frame in shadow.frames) {
			frame.AddComponent<_2dxFX_ColorRGB> ()._Alpha = 0.5f;
		}
		ShadowOpacity opacity = shadow.gameObject.AddComponent<ShadowOpacity> ();
		// After these four hits the test expects the third and last frame, at full opacity.
		foreach (int hit in new[] { 1, 5, 10, 15 }) {
			opacity.hit (hit);
		}
		Assert.Equal (2, shadow.CurrentSpriteIndex);
		Assert.Equal (1, shadow.CurrentSprite.GetComponent<_2dxFX_ColorRGB> ()._Alpha);
		// Two hundred frames pass before hit 20, which brings back frame 0 at full opacity.
		for (int i = 0; i < 200; i++) {
			s.Frame ();
		}
		opacity.hit (20);
		Assert.Equal (0, shadow.CurrentSpriteIndex);
		Assert.Equal (1, shadow.frames[0].GetComponent<_2dxFX_ColorRGB> ()._Alpha);
	}
}
