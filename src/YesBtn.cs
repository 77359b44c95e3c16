/*
 * A tap ends the app at once by killing its own process.
 */
using UnityEngine;
using System.Diagnostics;

public class YesBtn : MonoBehaviour {

	void OnMouseDown() {
		Process.GetCurrentProcess().Kill();
	}
}
