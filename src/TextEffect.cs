/*
 * Each time it is enabled, resets to a fixed local position and plays a 62-frame float. The sprite
 * fades in over 11 frames while rising 0.01 per frame, drifts 0.001 per frame for 40 frames, then
 * fades out over 11 frames while rising again.
 */
using System.Collections;
using UnityEngine;

public class TextEffect : MonoBehaviour
{
	private void OnEnable()
	{
		base.transform.localPosition = this.m_startPos;
		base.StartCoroutine("TransColor");
	}

	private IEnumerator TransColor()
	{
		tk2dSprite sprite = base.GetComponent<tk2dSprite>();
		for (int i = 0; i < 11; i++)
		{
			float alpha = Mathf.Lerp(0f, 1f, i * 0.1f);
			sprite.color = new Color(1f, 1f, 1f, alpha);
			base.transform.Translate(0f, 0.01f, 0f);
			yield return 0;
		}
		for (int j = 0; j < 40; j++)
		{
			base.transform.Translate(0f, 0.001f, 0f);
			yield return 0;
		}
		for (int k = 10; k > -1; k--)
		{
			float alpha = Mathf.Lerp(0f, 1f, k * 0.1f);
			sprite.color = new Color(1f, 1f, 1f, alpha);
			base.transform.Translate(0f, 0.01f, 0f);
			yield return 0;
		}
		yield break;
	}

	private Vector3 m_startPos = new Vector3(0f, 0.14f, -0.3f);
}
