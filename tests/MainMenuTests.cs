/*
 * Tests the main menu scene that Scenes.MainMenu builds, with a fresh menu for each test. Some
 * tests call Start first, and the others use only what the scene does unstarted; the first test
 * shows that a quick game is asked for only once the menu has started. Many tests check that
 * opening a panel or dialog sets stage.canClickOnMenuBtn to false and that closing it sets it
 * back. MainMenuRuleTests holds the rules under the menu: volume limits, the settings file,
 * restored purchases and the avatar's quarter turn.
 */
using System;
using System.IO;
using EduUtils.Sound;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Nearby;
using StuckPixel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	Scene menu = Scenes.MainMenu ();

	MainStageScript stage {
		get { return menu.Get<MainStageScript> ("stage"); }
	}

	[Fact]
	public void WorldTourAsksForAQuickGameAndLoadsTheFight ()
	{
		// Before Start the button asks for no game, so the room has no listener.
		menu.Click ("worldTourBtn");
		Assert.Null (room.listener);
		menu.Start ();
		menu.Click ("worldTourBtn");
		Assert.True (menu["fade"].activeSelf && menu["waitText"].activeSelf);
		Assert.False (stage.canClickOnMenuBtn);
		// The rival is listed before the player, yet it is still picked as the opponent.
		room.participants.Add (new Participant ("rival"));
		room.participants.Add (room.GetSelf ());
		room.listener.OnRoomConnected (true);
		Assert.Equal ("rival", GlobVals.opponentId);
		Assert.Equal ("MultiplayerMode", Application.loadedLevelName);
	}

	[Fact]
	public void WorldTourWithNoOneOnlineShowsItUntilOk ()
	{
		menu.Start ();
		menu.Click ("worldTourBtn");
		// A failed room connection shows no_one_online on the next frame; OK hides it along with
		// the fade and frees the menu.
		room.listener.OnRoomConnected (false);
		menu.Frame ();
		Assert.True (menu["no_one_online"].activeSelf);
		Assert.False (menu["waitText"].activeSelf);
		menu.Click ("ok_btn");
		Assert.False (menu["no_one_online"].activeSelf || menu["fade"].activeSelf);
		Assert.True (stage.canClickOnMenuBtn);
	}

	[Fact]
	public void SingleOpensTheGameModePanel ()
	{
		menu.Tap ("singleBtn");
		Assert.True (menu["gym_select"].activeSelf);
		Assert.False (menu["worldPannel"].activeSelf || menu["aboutPannel"].activeSelf);
	}

	[Fact]
	public void LiveModeLoadsTheSingleplayerFight ()
	{
		menu.Tap ("LiveMode");
		Assert.True (GlobVals.isLive && menu["loading"].activeSelf);
		Assert.Equal ("SingleplayerMode", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialLocksTheMenuAndLoadsTheSingleplayerFight ()
	{
		menu.Tap ("TutorialBtn");
		Assert.True (GlobVals.isTutorial && GlobVals.isLive);
		Assert.False (stage.canClickOnMenuBtn || menu["worldPannel"].activeSelf);
		Assert.Equal ("SingleplayerMode", Application.loadedLevelName);
	}

	[Fact]
	public void UploadShowsTheFileUpload ()
	{
		menu.Tap ("UploadMode");
		Assert.True (menu["fileUpload"].activeSelf);
	}

	[Fact]
	public void SettingsShowTheSavedNameAndSaveTheTypedOne ()
	{
		PlayerPrefs.SetString ("playerName", "Ann");
		// With the menu locked, the settings button does nothing.
		stage.canClickOnMenuBtn = false;
		menu.Tap ("SettingsBtn");
		Assert.False (menu["settingsPannel"].activeSelf);
		stage.canClickOnMenuBtn = true;
		menu.Tap ("SettingsBtn");
		Assert.True (menu["settingsPannel"].activeSelf && menu["imgSpot"].activeSelf);
		Assert.False (stage.canClickOnMenuBtn);
		InputField username = menu.Get<InputField> ("username");
		Assert.Equal ("Ann", username.text);
		username.text = "Bob";
		// Closing the panel saves the typed name to playerName and unlocks the menu.
		menu["settingsPannel"].SendMessage ("close");
		Assert.Equal ("Bob", PlayerPrefs.GetString ("playerName"));
		Assert.False (menu["settingsPannel"].activeSelf);
		Assert.True (stage.canClickOnMenuBtn);
	}

	[Fact]
	public void AvatarPanelOpensAndCloses ()
	{
		menu.Tap ("OpenAvatarPannel");
		Assert.True (menu["avatarPannel"].activeSelf && GlobVals.avatarOpened);
		menu["CloseAvatarPannel"].SendMessage ("close");
		Assert.False (menu["avatarPannel"].activeSelf || GlobVals.avatarOpened);
	}

	[Fact]
	public void SavedAvatarIsShownAndTurnedAQuarter ()
	{
		menu.Start ();
		// With no saved avatar, a turn saves nothing.
		menu.Tap ("AvatarRotate");
		Time.Advance (1);
		Assert.False (PlayerPrefs.HasKey ("avatar"));
		PlayerPrefs.SetString ("avatar", png (4, 2));
		// A 4 by 2 avatar is shown after a frame. A turn shows it 2 wide and 4 high within 0.1 s
		// and saves the turned picture too.
		menu.Frame ();
		Image avatar = menu.Get<Image> ("avatar");
		Assert.Equal (4, avatar.sprite.texture.width);
		menu.Tap ("AvatarRotate");
		Time.Advance (0.1f);
		Assert.Equal (2, avatar.sprite.texture.width);
		Assert.Equal (4, avatar.sprite.texture.height);
		Texture2D saved = new Texture2D (1, 1);
		saved.LoadImage (Convert.FromBase64String (PlayerPrefs.GetString ("avatar")));
		Assert.Equal (4, saved.height);
	}

	[Fact]
	public void VolumesAreShownAndSavedForTheNextStart ()
	{
		start (menu);
		// The defaults are 0.6 for music and 0.8 for effects.
		Assert.Equal (0.6f, menu.Get<Slider> ("bgSlider").value);
		Assert.Equal (0.8f, menu.Get<Slider> ("sfxSlider").value);
		menu.Get<Slider> ("sfxSlider").value = 0.3f;
		Assert.Equal (0.3f, SoundManager.getInstance ().getLayerByName ("SFX").BaseVolume);
		// Clearing the static state of the two managers, while the data path stays, shows that 0.3
		// was saved to disk and read back by a new menu.
		restart (typeof (SoundManager));
		restart (typeof (SaveDataManager));
		Scene next = start (Scenes.MainMenu ());
		Assert.Equal (0.3f, next.Get<Slider> ("sfxSlider").value);
	}

	[Fact]
	public void ShopIsUnpaidUntilNoAdsIsRestored ()
	{
		start (menu);
		menu.Tap ("shopBtn");
		// One second after the tap, ads are still on. Once no_ads is owned and three more seconds
		// pass, the shop button hides and ads go off.
		Time.Advance (1);
		Assert.True (menu["shopBtn"].activeSelf && GlobVals.hasAds);
		menu.Get<Sdkbox.IAP> ("iap").owned.Add (new Sdkbox.Product { id = "no_ads" });
		Time.Advance (3);
		Assert.False (menu["shopBtn"].activeSelf || GlobVals.hasAds);
	}

	[Fact]
	public void CreateAdvertisesAndCancelRestoresTheMenu ()
	{
		start (menu);
		menu.Tap ("createScr");
		NearbyConnectionClient nearby = (NearbyConnectionClient)PlayGamesPlatform.Nearby;
		// Create advertises with the app bundle id as its only identifier. Cancel hides the wait
		// message, brings back the main buttons, frees the menu and drops the connection-request
		// callback.
		Assert.Equal (nearby.GetAppBundleId (), Assert.Single (nearby.appIdentifiers));
		Assert.True (menu["waitMsg"].activeSelf);
		Assert.False (menu["messageBox"].activeSelf);
		stage.canClickOnMenuBtn = false;
		menu.Tap ("cancelCreate");
		Assert.False (menu["waitMsg"].activeSelf);
		Assert.True (menu["mainBtns"].activeSelf && stage.canClickOnMenuBtn);
		Assert.Null (nearby.connectionRequestCallback);
	}

	[Fact]
	public void JoinListsTheNearbyPlayers ()
	{
		start (menu);
		menu.Tap ("joinScr");
		Assert.True (menu["nearbyBox"].activeSelf);
		IDiscoveryListener discovery = ((NearbyConnectionClient)PlayGamesPlatform.Nearby).discoveryListener;
		foreach (string id in new[] { "a", "b", "c" }) {
			discovery.OnEndpointFound (new EndpointDetails { EndpointId = id });
		}
		// Two frames lay out one row for each endpoint, starting at 4.34 with each row 1.18 lower
		// than the last; after b is lost, a frame leaves two rows.
		menu.Frame ();
		menu.Frame ();
		Assert.Equal (new[] { 4.34f, 3.16f, 1.98f }, menu["nearbyBox"].transform.children.ConvertAll (row => (float)Math.Round (row.position.y, 2)));
		discovery.OnEndpointLost ("b");
		menu.Frame ();
		Assert.Equal (2, menu["nearbyBox"].transform.children.Count);
	}

	[Fact]
	public void InvitationIsShownAndDeclined ()
	{
		start (menu);
		// An invitation shows its panel over the fade and locks the menu. Declining tells the
		// room, clears invitationId and unlocks the menu.
		PlayGamesPlatform.Instance.invitationDelegate (new Invitation { InvitationId = "inv" }, false);
		Assert.True (menu["invitePannel"].activeSelf && menu["fade"].activeSelf);
		Assert.False (stage.canClickOnMenuBtn);
		menu.Click ("declineInvite");
		Assert.Equal ("inv", Assert.Single (room.declined));
		Assert.Equal (string.Empty, GlobVals.invitationId);
		Assert.False (menu["invitePannel"].activeSelf);
		Assert.True (stage.canClickOnMenuBtn);
	}

	[Fact]
	public void DeclinedDialogCloses ()
	{
		menu["waitOrDecline"].SetActive (true);
		stage.canClickOnMenuBtn = false;
		menu.Click ("ok_declined_btn");
		Assert.False (menu["waitOrDecline"].activeSelf);
		Assert.True (stage.canClickOnMenuBtn);
	}

	[Fact]
	public void BackKeyAsksBeforeLeaving ()
	{
		Input.keyDown = KeyCode.Escape;
		// Escape asks the player to confirm leaving, and No closes the question.
		menu.Frame ();
		Assert.True (menu["exit_conf"].activeSelf);
		Assert.False (stage.canClickOnMenuBtn);
		menu.Tap ("NoBtn");
		Assert.False (menu["exit_conf"].activeSelf);
		Assert.True (stage.canClickOnMenuBtn);
	}

	[Fact]
	public void ShareSharesTheScreenWithTheGamesName ()
	{
		// The share has a non-empty title and a screenshot that decodes as an image.
		menu.Click ("ShareBtn");
		Assert.NotEmpty (SPAndroidShare.sharedTitle);
		Assert.True (new Texture2D (1, 1).LoadImage (SPAndroidShare.sharedScreenshot));
	}
}

public class MainMenuRuleTests : GameTest
{
	Scene menu = Scenes.MainMenu ();

	[Fact]
	public void SettingsRefuseVolumesOutside0To1 ()
	{
		SaveDataManager settings = SaveDataManager.getInstance ();
		// Assert.Throws needs exactly Exception, and a refused value leaves the default of 0.8.
		Assert.Throws<Exception> (() => settings.backgroundVolume = -0.1f);
		Assert.Throws<Exception> (() => settings.sfxVolume = 1.1f);
		Assert.Equal (0.8f, settings.sfxVolume);
	}

	[Fact]
	public void OlderSettingsFileIsUpdated ()
	{
		string file = Path.Combine (Application.persistentDataPath, SaveDataManager.PRODUCT_NAME, "settings.json");
		Directory.CreateDirectory (Path.GetDirectoryName (file));
		// A version 3 file keeps its effects volume but gets auto login turned back on, and it is
		// rewritten as version 7.
		File.WriteAllText (file, "{\"VERSION\":3,\"SFX_VOLUME\":0.5,\"GGS_AUTO_LOGIN\":false}");
		SaveDataManager settings = SaveDataManager.getInstance ();
		Assert.True (settings.GGSAutoLogin);
		Assert.Equal (0.5f, settings.sfxVolume);
		Assert.Contains ("\"VERSION\":7", File.ReadAllText (file));
	}

	[Fact]
	public void RestoredProductOtherThanNoAdsKeepsAdsAndAPurchaseHidesTheShop ()
	{
		start (menu);
		GlobVals.hasAds = false;
		// A restored product other than no_ads turns ads back on and keeps the shop button active
		// and clickable; a purchase then hides the shop and ends ads.
		menu.Get<Sdkbox.IAP> ("iap").owned.Add (new Sdkbox.Product { id = "coins" });
		Time.Advance (1);
		Assert.True (GlobVals.hasAds && menu.Get<CircleCollider2D> ("shopBtn").enabled && menu["shopBtn"].activeSelf);
		menu.Get<shopBtn> ("shopBtn").OnSuccess (new Sdkbox.Product ());
		Assert.False (menu["shopBtn"].activeSelf || GlobVals.hasAds);
	}

	[Fact]
	public void QuarterTurnMovesEachPixel ()
	{
		Texture2D picture = new Texture2D (2, 3);
		picture.SetPixel (1, 0, new Color (1, 0, 0, 1));
		picture.SetPixel (0, 2, new Color (0, 0, 1, 1));
		// Both pixels fit (x, y) on the 2 by 3 picture moving to (y, 1 - x) on the turned one:
		// (1,0) goes to (0,0) and (0,2) goes to (2,1).
		Texture2D turned = menu.Get<AvatarRotate> ("AvatarRotate").rotate (picture);
		Assert.Equal (new Color (1, 0, 0, 1), turned.GetPixel (0, 0));
		Assert.Equal (new Color (0, 0, 1, 1), turned.GetPixel (2, 1));
	}
}
