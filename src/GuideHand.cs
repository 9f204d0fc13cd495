/*
 * Animates a guide hand that taps up and down, with effect re-enabled at the top of each tap.
 * Guide uses 0.05 s steps and GuideBattle uses three-frame steps.
 */
using UnityEngine;
using System.Collections;

public class GuideHand : MonoBehaviour {

	public Transform s_Hand;
	public GameObject effect;
	private Vector3 raisedPos;
	
	public void Guide()
	{
		StartCoroutine("GuidingUp");
	}
	
	public void GuideBattle()
	{
		StartCoroutine("GuidBattleUp");
	}
	
	/// <summary>
	/// Stops only the GuidingUp loop, then hides effect and returns the hand to zero. A loop
	/// started by GuideBattle keeps running.
	/// </summary>
	public void StopGuide()
	{
		StopCoroutine("GuidingUp");
		effect.SetActive(false);
		s_Hand.transform.localPosition=Vector3.zero;
	}
	
	IEnumerator Guiding()
	{
		yield return 0;
	}
	
	IEnumerator GuidingUp()
	{
		// The hand rises from y 0 to 0.5 at t = 0, 0.2 … 1.0. After a one-frame off, effect is
		// turned on again and the hand descends the same way.
		raisedPos=new Vector3(0,0.5f,0);
		while(true)
		{
			for(int i=0;i<6;i++)
			{
				s_Hand.transform.localPosition=Vector3.Lerp(Vector3.zero,raisedPos,i*0.2f);
				yield return new WaitForSeconds(0.05f);
			}
			effect.SetActive(false);
			yield return 0;
			effect.SetActive(true);
			for(int i=0;i<6;i++)
			{
				s_Hand.transform.localPosition=Vector3.Lerp(raisedPos,Vector3.zero,i*0.2f);
				yield return new WaitForSeconds(0.05f);
			}
		}
	}
	
	IEnumerator GuidBattleUp()
	{
		raisedPos=new Vector3(0,0.5f,0);
		while(true)
		{
			for(int i=0;i<6;i++)
			{
				s_Hand.transform.localPosition=Vector3.Lerp(Vector3.zero,raisedPos,i*0.2f);
				// Three frames per step gives 18 frames per rise and 18 per fall, plus the
				// one-frame effect toggle.
				yield return 0;
				yield return 0;
				yield return 0;
			}
			effect.SetActive(false);
			yield return 0;
			effect.SetActive(true);
			for(int i=0;i<6;i++)
			{
				s_Hand.transform.localPosition=Vector3.Lerp(raisedPos,Vector3.zero,i*0.2f);
				yield return 0;
				yield return 0;
				yield return 0;
			}
		}
	}
}
