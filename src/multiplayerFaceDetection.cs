/*
 * Opens a TCP connection at Start and keeps it in GlobVals. Each frame, it sends the opponent a
 * room message when this device's face detection changes. lastPicTaken sends a screenshot as the
 * player's picture and loads the end screen.
 */
using UnityEngine;
using System.Text;
using System.Net.Sockets;
using GooglePlayGames;

public class multiplayerFaceDetection : MonoBehaviour
{
	public GameObject live_no_face;
	public FaceDetector faceDetector;
	public string serverHost;
	public int serverPort;
	bool faceInView;
	bool detectedBefore;

	void Start ()
	{
		if (GlobVals.myClient == null || !GlobVals.myClient.Connected) {
			GlobVals.myClient = new TcpClient (serverHost, serverPort);
		}
	}

	void Update ()
	{
		if (faceDetector.faceInView == faceInView) {
			return;
		}
		faceInView = faceDetector.faceInView;
		GlobVals.opponentFaceDetected = faceInView;
		string message = "opponent_not_detected";
		if (faceInView) {
			// A first detection sends isDetected and later ones send opponent_is_detected. For
			// example, the changes true, false, true send isDetected, opponent_not_detected,
			// opponent_is_detected.
			message = detectedBefore ? "opponent_is_detected" : "isDetected";
			detectedBefore = true;
		}
		PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, Encoding.ASCII.GetBytes (message));
	}

	public void lastPicTaken ()
	{
		Texture2D tex = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply ();
		GlobVals.endImage = System.Convert.ToBase64String (tex.EncodeToPNG ());
		// The avatar prefix is what MultiplayerListener strips off to store the picture.
		PlayGamesPlatform.Instance.RealTime.SendMessage (false, GlobVals.opponentId, Encoding.ASCII.GetBytes ("avatar" + GlobVals.endImage));
		Application.LoadLevel ("MultiplayerEnd");
	}
}
