/*
 * Records the touched part on PunchDetect and shows effects from the shared pools at this part's
 * position.
 */
using UnityEngine;

public class BodyPartDetect : MonoBehaviour
{
	public PunchDetect reference;
	private int effectIndex;

	void OnMouseDown ()
	{
		reference.firstTouched = gameObject;
	}

	public void touchAddEffect ()
	{
		showEffect (reference.touchEffect);
	}

	public void swipeAddEffect ()
	{
		showEffect (reference.slideEffect);
	}

	void showEffect (GameObject[] effects)
	{
		// Each part cycles on its own counter, so with 3 effects it uses 0, 1, 2, then 0 again.
		GameObject effect = effects[effectIndex++ % effects.Length];
		effect.transform.position = transform.position;
		effect.SetActive (true);
	}
}
