/*
 * Plays a guide dialog. BeginGuide sets the text and starts Appear, which slides and grows the
 * frame in from the left and then slides the character in. It then reveals the text one character
 * every 0.05 s before showing the click hint. Disappear runs the same motions in reverse, sets
 * isFinish and disables the object, so callers can poll isFinish as the end signal. tButton is
 * enabled only from the character's arrival until Disappear starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIGuideLili : MonoBehaviour
{
	public Transform lili;
	public Transform s_Frame;
	private Vector3 pos1;
	private Vector3 pos2;

	public tk2dTextMesh t_Guide;

	public tk2dButton tButton;

	public bool isFinish;

	public Transform m_Lili;

	int allTextCount;

	public GameObject s_Click;

	public void BeginGuide (string text)
	{		
		isFinish = false;
		t_Guide.text = text;
		allTextCount = text.Length;
		StartCoroutine ("Appear");
	}
	

	IEnumerator Appear ()
	{
		s_Click.SetActive (false);
		m_Lili.GetComponent<Animator> ().enabled = false;
		t_Guide.gameObject.SetActive (false);
		tButton.enabled = false;
		pos1 = new Vector3 (-9.5f, s_Frame.localPosition.y, s_Frame.localPosition.z);
		pos2 = new Vector3 (-0.17f, s_Frame.localPosition.y, s_Frame.localPosition.z);
		s_Frame.gameObject.SetActive (true);
		// The frame slides in over 11 frames while its height reaches only 0.5. The next loop
		// takes the height from 0.6 to 1.
		for (int i = 0; i < 11; i++) {
			s_Frame.localPosition = Vector3.Lerp (pos1, pos2, i * 0.1f);
			s_Frame.localScale = new Vector3 (1, i * 0.05f, 1);

			yield return 0;
		}
		for (int i = 6; i < 11; i++) {
			s_Frame.localScale = new Vector3 (1, i * 0.1f, 1);

			yield return 0;
		}
		pos1 = new Vector3 (-8f, lili.localPosition.y, lili.localPosition.z);
		pos2 = new Vector3 (-3.23f, lili.localPosition.y, lili.localPosition.z);
		for (int i = 0; i < 11; i++) {
			lili.localPosition = Vector3.Lerp (pos1, pos2, i * 0.1f);
			yield return 0;
		}
		yield return new WaitForSeconds (0.2f);
		m_Lili.GetComponent<Animator> ().enabled = true;
		t_Guide.gameObject.SetActive (true);
		tButton.enabled = true;
		// maxChars caps the visible characters, giving a typewriter effect. A 20-character text
		// takes about one second.
		for (int i = 1; i <= allTextCount; i++) {
			t_Guide.maxChars = i;
			yield return new WaitForSeconds (0.05f);
		}
		s_Click.SetActive (true);
	}

	IEnumerator Disappear ()
	{
		s_Click.SetActive (false);
		tButton.enabled = false;
		pos2 = new Vector3 (-8f, lili.localPosition.y, lili.localPosition.z);
		pos1 = new Vector3 (-3.23f, lili.localPosition.y, lili.localPosition.z);
		for (int i = 0; i < 11; i++) {
			lili.localPosition = Vector3.Lerp (pos1, pos2, i * 0.1f);
			yield return 0;
		}
		pos1 = new Vector3 (-9.5f, s_Frame.localPosition.y, s_Frame.localPosition.z);
		pos2 = new Vector3 (-0.17f, s_Frame.localPosition.y, s_Frame.localPosition.z);
		s_Frame.gameObject.SetActive (true);
		// Reverses the second Appear loop and then the first, so the frame shrinks back to 0.5
		// height before sliding out.
		for (int i = 10; i >= 6; i--) {
			s_Frame.localScale = new Vector3 (1, i * 0.1f, 1);
			yield return 0;
		}
		for (int i = 10; i >= 0; i--) {
			s_Frame.localPosition = Vector3.Lerp (pos1, pos2, i * 0.1f);
			s_Frame.localScale = new Vector3 (1, i * 0.05f, 1);
			yield return 0;
		}
		isFinish = true;
		this.gameObject.SetActive (false);
	}


}
