/*
 * Fades the shadow's current sprite by 0.005 alpha every frame and resets it to full alpha on each
 * hit. Every fifth hit moves to the next sprite, stopping at index 2; a hit after the sprite has
 * fully faded goes back to sprite 0.
 */
using UnityEngine;

using EduUtils.Visual;

public class ShadowOpacity : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	}

	public void hit(int counter)
	{
		if (this.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSprite.GetComponent<_2dxFX_ColorRGB>()._Alpha < 0.005f)
		{
			this.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex = 0;
		}
		else
		{
			// Example: hit counter 10 while at index 1 moves to index 2; counter 11 leaves the
			// index unchanged.
			if (counter%5 == 0 && this.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex != 2)
			{
				this.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex = this.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSpriteIndex + 1; 
			}
		}

		this.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSprite.GetComponent<_2dxFX_ColorRGB>()._Alpha = 1;


	}

	// Update is called once per frame
	void Update()
	{
		// The fade is per frame, so a full fade takes 200 frames, about 3.3 s at 60 fps.
		this.gameObject.GetComponent<SimpleSpriteSequence>().CurrentSprite.GetComponent<_2dxFX_ColorRGB>()._Alpha-=	0.005f;

	}
}
