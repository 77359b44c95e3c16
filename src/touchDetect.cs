using UnityEngine;

public class touchDetect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Public so a UI event can call it; it only logs.
	/// </summary>
	public void OnClickDown(){
		Debug.Log ("****//// TOUCH");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
