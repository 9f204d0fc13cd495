/*
 * Plays a rising effect. Start scales it to the screen ratio, and BeAttacking resets it and
 * restarts Moving. Moving shows three lights at 0.2 s intervals, rises until y reaches 1, then
 * returns to initPos and deactivates.
 */
using System.Collections;
using UnityEngine;

public class SpeAttack : MonoBehaviour
{
	public GameObject light1 = null;

	public GameObject light2 = null;

	public GameObject light3 = null;

	public float speed = 2f;

	private void Start()
	{
		if (Mathf.Abs((float)Screen.width / Screen.height - 0.5625f) > 0.01f)
		{
			
			// A width-to-height ratio of 0.5 is more than 0.01 from 0.5625, giving a scale of
			// about 0.889.
			this.transform.localScale = new Vector3(1f * ((float)Screen.width / Screen.height) / 0.5625f, 1f * ((float)Screen.width / Screen.height) / 0.5625f, 1f);
		}
		this.speed = 3f;
		this.speed += SceneManager.instance.tPlayerInfo.fLight;
	}

	public void BeAttacking()
	{
		base.StopCoroutine("Moving");
		base.transform.position = new Vector3(0f, -0.7f, -5f);
		this.light1.SetActive(false);
		this.light2.SetActive(false);
		this.light3.SetActive(false);
		base.StartCoroutine("Moving");
		SoundManager._SoundManager.PlaySound(SoundType.SpeAttack, 1f);
	}

	private IEnumerator Moving()
	{
		yield return new WaitForSeconds(0.2f);
		this.light1.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		this.light2.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		this.light3.SetActive(true);
		while (base.transform.position.y < 1f)
		{
			// A larger speed makes the rise slower; at speed 4 it moves 0.5 units per second,
			// taking 3.4 s from -0.7.
			base.transform.Translate(0f, 2f * Time.deltaTime / this.speed, 0f);
			yield return 0;
		}
		yield return new WaitForSeconds(0.2f);
		base.transform.position = ConstManager.initPos;
		base.gameObject.SetActive(false);
		yield break;
	}
}
