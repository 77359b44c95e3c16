/*
 * Builds each level the game loads as a Scene of named GameObjects, linking the components by
 * setting their public fields. Program calls Build after each LoadLevel. The order of the Add
 * calls is the order in which Scene sends Start and Update, and an object added inactive gets
 * neither until something switches it on. serverPort is the one value taken from outside, and it
 * must be set before MultiplayerMode is built.
 */
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using EduUtils.Visual;

// The scenes that the game loads, built as the editor joins them: only the objects, components
// and fields that the scripts use.
public static class Scenes
{
	/// <summary>
	/// This is the port of Program's GameServer. MultiplayerMode copies it into the face detection
	/// script, whose Start opens the TCP connection with it.
	/// </summary>
	public static int serverPort;

	/// <summary>
	/// Any name other than the three cases gives null.
	/// </summary>
	public static Scene Build (string name)
	{
		switch (name) {
		case "MainMenu":
			return MainMenu ();
		case "MultiplayerMode":
			return MultiplayerMode ();
		case "MultiplayerEnd":
			return MultiplayerEnd ();
		}
		return null;
	}

	public static Scene MainMenu ()
	{
		Scene s = new Scene ("MainMenu");
		// The stage is added first, so its Start runs before any other script in the menu, hiding
		// loading and registering the invitation handler.
		MainStageScript stage = s.Add<MainStageScript> ("stage");
		stage.loading = s.Add ("loading");
		stage.gym_select = s.Add ("gym_select", false);
		stage.aboutPannel = s.Add ("aboutPannel");
		stage.worldPannel = s.Add ("worldPannel");
		stage.imgSpot = s.Add ("imgSpot", false);
		stage.imgFrame = s.Add ("imgFrame", false);
		// The panels added inactive include the ones MainStageScript switches on: an invitation
		// shows invitePannel and the fade, and a failed quick match shows no_one_online.
		stage.invitePannel = s.Add ("invitePannel", false);
		stage.inviteFade = s.Add ("fade", false);
		stage.exit_conf = s.Add ("exit_conf", false);
		stage.waitText = s.Add ("waitText", false);
		stage.no_one_online = s.Add ("no_one_online", false);
		// fade is the same object as stage.inviteFade, shared by the world tour, ok, cancel and
		// both decline buttons.
		GameObject fade = stage.inviteFade, mainBtns = s.Add ("mainBtns"), messageBox = s.Add ("messageBox");
		GameObject waitMsg = s.Add ("waitMsg", false), avatarPannel = s.Add ("avatarPannel", false);

		worldTourBtn worldTour = s.Add<worldTourBtn> ("worldTourBtn");
		worldTour.reference = stage;
		worldTour.fadeScreen = fade;
		worldTour.waitText = stage.waitText;
		worldTour.WTPannel = stage.worldPannel;
		ok_btn ok = s.Add<ok_btn> ("ok_btn");
		ok.reference = stage;
		ok.fade = fade;
		ok.no_one_online = stage.no_one_online;
		singleBtn single = s.Add<singleBtn> ("singleBtn");
		single.reference = stage;
		single.selectGamemodePannel = stage.gym_select;
		s.Add<LiveMode> ("LiveMode").reference = stage;
		s.Add<TutorialBtn> ("TutorialBtn").reference = stage;
		s.Add<UploadMode> ("UploadMode").fileUpload = s.Add ("fileUpload", false);

		// The settings panel starts inactive, so Scene skips its Start and Update until it is
		// switched on.
		Settings settings = s.Add<Settings> ("settingsPannel", false);
		settings.reference = stage;
		settings.username = s.Add<InputField> ("username");
		settings.avatarPannel = avatarPannel;
		settings.imgSpot = stage.imgSpot;
		settings.imgFrame = stage.imgFrame;
		SettingsBtn settingsBtn = s.Add<SettingsBtn> ("SettingsBtn");
		settingsBtn.reference = stage;
		settingsBtn.settingsPannel = settings.gameObject;
		s.Add<OpenAvatarPannel> ("OpenAvatarPannel").avatarPannel = avatarPannel;
		s.Add<CloseAvatarPannel> ("CloseAvatarPannel").avatarPannel = avatarPannel;
		s.Add<InsertImg> ("avatar").gameObject.AddComponent<Image> ();
		// s["avatar"] finds the object by name, so this line must come after the one that adds it;
		// any earlier, it would give null.
		s.Add<AvatarRotate> ("AvatarRotate").avatar = s["avatar"];
		s.Add<Slider> ("bgSlider").gameObject.AddComponent<VolumeSlider> ();
		s.Add<Slider> ("sfxSlider").gameObject.AddComponent<VolumeSlider> ().isSfx = true;

		shopBtn shop = s.Add<shopBtn> ("shopBtn");
		shop.gameObject.AddComponent<CircleCollider2D> ().enabled = false;
		shop.reference = stage;
		Sdkbox.IAP iap = s.Add<Sdkbox.IAP> ("iap");
		shop.iAP = iap.gameObject;
		// The IAP callbacks are the shop button's handlers. purchase and restore call them without
		// checking for null, so they must be set before either is used.
		iap.onFailure = shop.OnFailure;
		iap.onRestored = shop.OnRestored;
		iap.onRestoreComplete = shop.onRestoreComplete;

		createScr create = s.Add<createScr> ("createScr");
		create.waitMsg = waitMsg;
		create.messageBox = messageBox;
		cancelCreate cancel = s.Add<cancelCreate> ("cancelCreate");
		cancel.reference = stage;
		cancel.waitMsg = waitMsg;
		cancel.mainBtns = mainBtns;
		cancel.fade = fade;
		showListOfNearby nearby = s.Add<showListOfNearby> ("nearbyBox", false);
		// nearbyPlayerBox is created outside the scene's list, so it gets no Start or Update and
		// no lookup by name finds it.
		nearby.nearbyPlayerBox = new GameObject ("nearbyPlayerBox");
		nearby.boxParent = nearby.gameObject;
		joinScr join = s.Add<joinScr> ("joinScr");
		join.nearbyBox = nearby.gameObject;
		join.mainBtn = mainBtns;
		join.messageBox = messageBox;

		declineInvite decline = s.Add<declineInvite> ("declineInvite");
		decline.reference = stage;
		decline.fade = fade;
		decline.invitePannel = stage.invitePannel;
		ok_declined_btn declined = s.Add<ok_declined_btn> ("ok_declined_btn");
		declined.reference = stage;
		declined.fade = fade;
		declined.waitOrDecline = s.Add ("waitOrDecline", false);
		NoBtn no = s.Add<NoBtn> ("NoBtn");
		no.reference = stage;
		no.exit_conf = stage.exit_conf;
		s.Add<YesBtn> ("YesBtn");
		s.Add<ShareBtn> ("ShareBtn");
		return s;
	}

	public static Scene MultiplayerMode ()
	{
		Scene s = new Scene ("MultiplayerMode");
		// The camera object carries the face detection script, the FaceDetector that Program
		// switches, and, added below, the Camera for PunchDetect. Because it is added first, its
		// Start connects before the fight script starts.
		multiplayerFaceDetection faces = s.Add<multiplayerFaceDetection> ("camera");
		faces.faceDetector = faces.gameObject.AddComponent<FaceDetector> ();
		faces.live_no_face = s.Add ("live_no_face");
		faces.serverHost = IPAddress.Loopback.ToString ();
		faces.serverPort = serverPort;

		PunchDetect punch = s.Add<PunchDetect> ("fight");
		punch.myCam = faces.gameObject.AddComponent<Camera> ();
		punch.reference = faces;
		punch.live_no_face = faces.live_no_face;
		// These loops fill every slot of the effect arrays whose sizes PunchDetect sets. All the
		// effects start inactive, and BodyPartDetect switches them on in turn.
		for (int i = 0; i < punch.touchEffect.Length; i++) {
			punch.touchEffect[i] = s.Add ("touchEffect" + i, false);
		}
		for (int i = 0; i < punch.slideEffect.Length; i++) {
			punch.slideEffect[i] = s.Add ("slideEffect" + i, false);
		}
		punch.blueBar = s.Add ("blueBar");
		punch.opponentBar = s.Add ("opponentBar");
		punch.blockText = s.Add ("blockText");
		punch.opponentName = s.Add<Text> ("opponentName");
		punch.myName = s.Add<Text> ("myName");
		punch.loadingP = s.Add ("loadingP");
		punch.bg = new AudioClip ();
		punch.startFightFX = new AudioClip ();
		// Program reads this object's scale to tell whether the fight banner was shown.
		punch.fight = s.Add ("FIGHT");
		punch.waitText = s.Add ("waitText");
		// The countdown gets the sequence's object, which holds 11 frames named countdownNr0 to
		// countdownNr10.
		punch.countdownNr = Sequence (s, "countdownNr", 11).gameObject;
		punch.opponent_not_detected = s.Add ("opponent_not_detected");

		s.Add<BodyPartDetect> ("head").reference = punch;
		// Effects shown for the head are moved to this position; the body is left where it was
		// created.
		s["head"].transform.position = new Vector3 (0, 3, 0);
		s.Add<BodyPartDetect> ("body").reference = punch;
		s.Add<Menu> ("Menu");
		return s;
	}

	/// <summary>
	/// The end screen's buttons share its overlays and its loading object, so each button works on
	/// the same objects the end script holds.
	/// </summary>
	public static Scene MultiplayerEnd ()
	{
		Scene s = new Scene ("MultiplayerEnd");
		Multi_end_New end = s.Add<Multi_end_New> ("end");
		end.w_Score = s.Add<Text> ("w_Score");
		end.w_field = s.Add<Image> ("w_field");
		end.l_field = s.Add<Image> ("l_field");
		end.playerLeftOverlay = s.Add ("playerLeftOverlay");
		end.waitingForPlayerOverlay = s.Add ("waitingForPlayerOverlay");
		end.rematchAcceptOrDeclineOverlay = s.Add ("rematchAcceptOrDeclineOverlay");
		end.waitingText = s.Add ("waitingText");
		end.declinedText = s.Add ("declinedText");
		end.opponentLeft = s.Add ("opponentLeft");
		end.loading = s.Add ("loading");

		Rematch rematch = s.Add<Rematch> ("rematchBtn");
		end.rematchBtn = rematch.gameObject;
		rematch.reference = end;
		rematch.playerLeftOverlay = end.playerLeftOverlay;
		rematch.waitingForPlayerOverlay = end.waitingForPlayerOverlay;
		rematch.waitingText = end.waitingText;
		rematch.declinedText = end.declinedText;
		s.Add<AcceptBtn> ("AcceptBtn").loading = end.loading;
		DeclineBtn decline = s.Add<DeclineBtn> ("DeclineBtn");
		decline.loading = end.loading;
		decline.rematchAcceptOrDeclineOverlay = end.rematchAcceptOrDeclineOverlay;
		// The back button is named menu_btn, which is the name Program taps to leave the end
		// screen.
		BackBtn back = s.Add<BackBtn> ("menu_btn");
		back.loading = end.loading;
		back.reference = end;
		return s;
	}

	// A sprite sequence whose frames are objects of the scene.
	public static SimpleSpriteSequence Sequence (Scene s, string name, int count)
	{
		SimpleSpriteSequence sequence = s.Add<SimpleSpriteSequence> (name);
		sequence.frames = new GameObject[count];
		for (int i = 0; i < count; i++) {
			// Every frame is added active; only setting CurrentSpriteIndex leaves a single one
			// shown.
			sequence.frames[i] = s.Add (name + i);
		}
		return sequence;
	}
}
