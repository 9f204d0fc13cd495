/*
 * Blinks the sprite between full and half alpha, with each state lasting spanTime seconds, while
 * the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class Twinkle : MonoBehaviour
{
	public Uni2DSprite sprite;
	public float spanTime;
	void OnEnable()
	{
		StartCoroutine ("ItemTwinkle");
	}

	IEnumerator ItemTwinkle()
	{
		while(true)
		{
			sprite.Color = new Color(1.0f,1.0f,1.0f,1.0f);
			yield return new WaitForSeconds (spanTime);
			sprite.Color = new Color(1.0f,1.0f,1.0f,0.5f);
			yield return new WaitForSeconds (spanTime);
		}
	}
}
