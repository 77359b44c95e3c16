// Stand-in for the Google Play Games plugin (GooglePlayGames): real-time rooms, invitations and
// Nearby connections. No server is reached: what the game sends and starts is kept, and the host
// plays the server's side, filling the room and calling the listeners that the game handed in.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames.BasicApi.Nearby;

namespace GooglePlayGames
{
	public delegate void InvitationReceivedDelegate (Invitation invitation, bool shouldAutoAccept);

	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform ();
		public static INearbyConnectionClient Nearby;

		public RealTimeMultiplayerClient RealTime = new RealTimeMultiplayerClient ();
		public InvitationReceivedDelegate invitationDelegate;

		public string GetUserDisplayName ()
		{
			return Social.localUser.userName;
		}

		public void RegisterInvitationDelegate (InvitationReceivedDelegate invitationDelegate)
		{
			this.invitationDelegate = invitationDelegate;
		}

		public static void InitializeNearby (Action<INearbyConnectionClient> callback)
		{
			Nearby = new NearbyConnectionClient ();
			callback (Nearby);
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Participant
	{
		public string ParticipantId;

		public Participant (string participantId)
		{
			ParticipantId = participantId;
		}
	}

	public class Invitation
	{
		public string InvitationId;
	}

	public interface RealTimeMultiplayerListener
	{
		void OnRoomConnected (bool success);
		void OnLeftRoom ();
		void OnParticipantLeft (Participant participant);
		void OnRealTimeMessageReceived (bool isReliable, string senderId, byte[] data);
	}

	public class RealTimeMultiplayerClient
	{
		public Participant self = new Participant ("self");
		public List<Participant> participants = new List<Participant> ();
		public RealTimeMultiplayerListener listener;
		public List<string> sent = new List<string> ();
		public List<string> declined = new List<string> ();

		/// <summary>
		/// Here only the listener is kept and nothing calls it unless the host does; the plugin
		/// itself matches players and then reports through the listener.
		/// </summary>
		public void CreateQuickGame (uint minOpponents, uint maxOpponents, uint variant, RealTimeMultiplayerListener listener)
		{
			this.listener = listener;
		}

		/// <summary>
		/// Nothing is delivered here: the payload is decoded as ASCII and appended to sent, whereas
		/// the plugin sends it to the participant.
		/// </summary>
		public void SendMessage (bool reliable, string participantId, byte[] data)
		{
			sent.Add (Encoding.ASCII.GetString (data));
		}

		public void LeaveRoom ()
		{
			participants.Clear ();
			if (listener != null) {
				listener.OnLeftRoom ();
			}
		}

		public void DeclineInvitation (string invitationId)
		{
			declined.Add (invitationId);
		}

		public Participant GetSelf ()
		{
			return self;
		}

		public List<Participant> GetConnectedParticipants ()
		{
			return new List<Participant> (participants);
		}
	}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public class EndpointDetails
	{
		public string DeviceId, EndpointId, Name;
	}

	public class ConnectionRequest
	{
		public EndpointDetails RemoteEndpoint;
	}

	public class AdvertisingResult
	{
	}

	public interface IDiscoveryListener
	{
		void OnEndpointFound (EndpointDetails discoveredEndpoint);
		void OnEndpointLost (string lostEndpointId);
	}

	public interface INearbyConnectionClient
	{
		string GetAppBundleId ();
		string GetServiceId ();
		void StartAdvertising (string name, List<string> appIdentifiers, TimeSpan advertisingDuration, Action<AdvertisingResult> resultCallback, Action<ConnectionRequest> connectionRequestCallback);
		void StartDiscovery (string serviceId, TimeSpan advertisingTimeout, IDiscoveryListener listener);
		void StopAdvertising ();
	}

	public class NearbyConnectionClient : INearbyConnectionClient
	{
		public List<string> appIdentifiers;
		public Action<AdvertisingResult> resultCallback;
		public Action<ConnectionRequest> connectionRequestCallback;
		public IDiscoveryListener discoveryListener;

		public string GetAppBundleId ()
		{
			// This stub returns a fixed id, while the plugin returns the running app's own bundle
			// id.
			return "com.game.boxing";
		}

		public string GetServiceId ()
		{
			return "com.game.boxing.service";
		}

		public void StartAdvertising (string name, List<string> appIdentifiers, TimeSpan advertisingDuration, Action<AdvertisingResult> resultCallback, Action<ConnectionRequest> connectionRequestCallback)
		{
			this.appIdentifiers = appIdentifiers;
			this.resultCallback = resultCallback;
			this.connectionRequestCallback = connectionRequestCallback;
		}

		public void StartDiscovery (string serviceId, TimeSpan advertisingTimeout, IDiscoveryListener listener)
		{
			discoveryListener = listener;
		}

		public void StopAdvertising ()
		{
			resultCallback = null;
			connectionRequestCallback = null;
		}
	}
}
