/*
 * Start and Update are empty, so the component has no behaviour of its own.
 */
using UnityEngine;
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

public class WaitingForPlayerAnswer : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
