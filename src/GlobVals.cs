/*
 * Static state that survives each scene load, through which the room listener, the menu and the
 * fight scripts pass match data.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using GooglePlayGames.BasicApi.Nearby;

public static class GlobVals
{
	public static string opponentId = string.Empty;
	/// <summary>
	/// Holds only the latest room message; a new one replaces it whether or not it was read.
	/// </summary>
	public static string googleMessage = string.Empty;
	public static string invitationId = string.Empty;
	public static string matchResoult = string.Empty;
	public static int matchPoints = 0;
	public static bool leftGame = false;
	public static string endImage = string.Empty;
	public static string opponentEndImg = string.Empty;
	public static int currentTime = 0;
	public static bool isLive = false;
	public static bool isTutorial = false;
	public static bool isQuickMatch = false;
	public static bool quickMatchFailed = false;
	public static bool avatarOpened = false;
	public static bool canHit = false;
	public static bool hasAds = true;
	public static string opponentUsername = string.Empty;
	public static bool myFaceDetected = false;
	public static bool opponentFaceDetected = false;
	/// <summary>
	/// Kept across fights; the face detection script opens a new connection only when this is null
	/// or no longer connected.
	/// </summary>
	public static TcpClient myClient = null;
	public static List<EndpointDetails> nearbyPlayers = new List<EndpointDetails> ();

	public static void resetNearbyPlayers ()
	{
		nearbyPlayers.Clear ();
	}
}
