/*
 * Paid prompt. B_Once locks canClick and requests payment for TOOL9, naming B_OnceFinish as the
 * callback. B_OnceFinish releases the lock and, on success, upgrades the skill once through
 * UIPanelSkill and destroys the prompt. B_Close dismisses the prompt after the click delay.
 */
using UnityEngine;
using System.Collections;

public class Tips_Once : MonoBehaviour
{
	public tk2dTextMesh t_Count;
	IEnumerator B_Once()
	{
		if(MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick=false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal,1.0f);
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.Pay(ToolType.TOOL9,gameObject,"B_OnceFinish");
		}
	}

	void B_OnceFinish(bool success)
	{
		MainUI.Instance.canClick=true;
		if(success)
		{
			UIPanelSkill.MySingleton.UpgradeSkillOnce();
			Destroy(gameObject);
		}
	}

    IEnumerator B_Close()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;
            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);
            yield return new WaitForSeconds(0.1f);
            MainUI.Instance.canClick = true;
            Destroy(gameObject);
        }
    }
}
