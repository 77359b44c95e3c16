/*
 * On mouse release, shows the fileUpload object.
 */
using UnityEngine;

public class UploadMode : MonoBehaviour {
	public GameObject fileUpload;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseUp () {
		fileUpload.SetActive (true);
	}
	void Update () {
	
	}
}
