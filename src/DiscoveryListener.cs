/*
 * Mirrors Nearby discovery into GlobVals.nearbyPlayers: each found endpoint is appended, even a
 * repeat, and a lost id removes every match.
 */
using GooglePlayGames.BasicApi.Nearby;

public class DiscoveryListener : IDiscoveryListener
{
	public void OnEndpointFound (EndpointDetails discoveredEndpoint)
	{
		GlobVals.nearbyPlayers.Add (discoveredEndpoint);
	}

	public void OnEndpointLost (string lostEndpointId)
	{
		GlobVals.nearbyPlayers.RemoveAll (player => player.EndpointId == lostEndpointId);
	}
}
