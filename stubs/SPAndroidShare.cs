// Stand-in for the phone's share sheet (StuckPixel.SPAndroidShare): it takes the screen, which the
// stand-in renderer leaves blank, as a PNG, keeps it and logs the title.
using UnityEngine;

namespace StuckPixel
{
	public static class SPAndroidShare
	{
		public static string sharedTitle;
		public static byte[] sharedScreenshot;

		public static void ShareScreenshot (string title, string text, bool landscape, bool chooser)
		{
			Texture2D screen = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
			screen.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
			sharedTitle = title;
			sharedScreenshot = screen.EncodeToPNG ();
			Debug.Log ("Sharing the screen: " + title);
		}
	}
}
