using System.Collections;
using UnityEngine;

/// <summary>
/// Stands for the events of an attack animation clip, which the host does not have (art): each time
/// the animator's bool turns on (the clip starts), sends each event name to this object at its time
/// into the clip, as Unity's animation events would.
/// </summary>
public class ClipEvents : MonoBehaviour
{
	public Animator animator;
	public string boolName = "attack";
	public string[] events;
	public float[] times;
	bool wasOn;

	void Update()
	{
		bool on = animator.GetBool(boolName);
		if (on && !wasOn)
		{
			for (int i = 0; i < events.Length; i++)
			{
				StartCoroutine(Fire(events[i], times[i]));
			}
		}
		wasOn = on;
	}

	IEnumerator Fire(string name, float time)
	{
		yield return new WaitForSeconds(time);
		SendMessage(name, SendMessageOptions.DontRequireReceiver);
	}
}
