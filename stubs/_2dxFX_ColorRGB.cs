// Stand-in for the 2DxFX colour shader effect's component: only its opacity, nothing drawn.
using UnityEngine;

public class _2dxFX_ColorRGB : MonoBehaviour
{
	public float _Alpha = 1f;
}
