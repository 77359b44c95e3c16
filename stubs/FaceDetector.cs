// Stand-in for the phone camera's face detector, a device: the host sets whether a face is in view.
using UnityEngine;

public class FaceDetector : Behaviour
{
	public bool faceInView;
}
