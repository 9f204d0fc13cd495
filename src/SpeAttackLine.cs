/*
 * Sets its range to 400 times tCanTimes and sends BeCollided to each MonsterCart it touches.
 */
using UnityEngine;

public class SpeAttackLine : MonoBehaviour
{
	public int tSpeardRange = 500;

	private void Start()
	{
		this.tSpeardRange = 400*SceneManager.instance.tCanTimes;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "MonsterCart")
		{
			other.gameObject.SendMessage("BeCollided", SendMessageOptions.DontRequireReceiver);
		}
	}
}
