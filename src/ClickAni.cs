/*
 * Bobs s_Button up and down in a loop while enabled. The inspector-set tClickAniType picks either
 * a timed coroutine or a frame-counted one, and each moves the button between local y 0.2 and y
 * 0.05.
 */
using UnityEngine;
using System.Collections;

public class ClickAni : MonoBehaviour {

	public ClickAniType tClickAniType;
	public Transform s_Button;
	
	void OnEnable()
	{
		if(tClickAniType == ClickAniType.Time)
		{
			StartCoroutine("DisPlayByTime");
		}
		else
		{
			StartCoroutine("DisPlayByFrame");
		}
	}
	
	IEnumerator DisPlayByTime()
	{
		Vector3 raseDis=new Vector3(0,0.2f,0);
		Vector3 reduceDis=new Vector3(0,0.05f,0);
		while(true)
		{
			for(int i=0;i<3;i++)
			{
				// i = 0, 1, 2 gives t = 0, 0.5, 1, so y goes 0.2, 0.125, 0.05 and the button first
				// moves down. The second loop walks the same points back up.
				s_Button.localPosition=Vector3.Lerp(raseDis,reduceDis,i*0.5f);
				yield return new WaitForSeconds(0.1f);
			}
			
			for(int i=2;i>=0;i--)
			{
				s_Button.localPosition=Vector3.Lerp(raseDis,reduceDis,i*0.5f);
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
	IEnumerator DisPlayByFrame()
	{
		Vector3 raseDis=new Vector3(0,0.2f,0);
		Vector3 reduceDis=new Vector3(0,0.05f,0);
		while(true)
		{
			for(int i=0;i<6;i++)
			{
				// t steps 0, 0.2 … 1.0 over six positions, and each position is held for three
				// frames. One full down-and-up cycle therefore lasts 36 frames.
				s_Button.localPosition=Vector3.Lerp(raseDis,reduceDis,i*0.2f);
				yield return 0;
				yield return 0;
				yield return 0;
			}
			
			for(int i=5;i>=0;i--)
			{
				s_Button.localPosition=Vector3.Lerp(raseDis,reduceDis,i*0.2f);
				yield return 0;
				yield return 0;
				yield return 0;
			}
		}
	}
}
