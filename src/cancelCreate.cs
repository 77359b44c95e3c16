using UnityEngine;
using GooglePlayGames.BasicApi.Nearby;
using GooglePlayGames;

public class cancelCreate : MonoBehaviour {

	public GameObject waitMsg;
	public GameObject mainBtns;
	public GameObject fade;

	public MainStageScript reference;
	void Start () {
	
	}
	
	/// <summary>
	/// Leaves the room, stops advertising and brings back the main buttons and the menu-click flag.
	/// </summary>
	void OnMouseDown () {
		PlayGamesPlatform.Instance.RealTime.LeaveRoom();
		PlayGamesPlatform.Nearby.StopAdvertising();
	waitMsg.SetActive (false);
		fade.SetActive (false);
		mainBtns.SetActive (true);
		reference.canClickOnMenuBtn = true;
	}
	void Update () {
	
	}
}
