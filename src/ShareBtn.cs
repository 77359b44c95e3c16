using UnityEngine;
using StuckPixel;
using System.Security.Cryptography;

public class ShareBtn : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{

	}
	public void OnClick()
	{

		// Shares a screenshot with a title and empty message text.
		SPAndroidShare.ShareScreenshot("K.O. King", "", false, false);

	}

	// Update is called once per frame
	void Update () 
	{

	}
}
