using UnityEngine;
using System.Collections;

public class Tips_Once : MonoBehaviour
{
	public tk2dTextMesh t_Count;
	IEnumerator B_Once()
	{
		if(MainUI._MainUI._MainButtonClicked)
		{
			MainUI._MainUI._MainButtonClicked=false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal,1.0f);
			yield return new WaitForSeconds(0.1f);
			MainUI._MainUI.Pay(ToolType.TOOL9,gameObject,"B_OnceFinish");
		}
	}

	/// <summary>
	/// The click flag comes back before the success check, so a failed payment still frees the
	/// buttons and keeps the offer open.
	/// </summary>
	void B_OnceFinish(bool success)
	{
		MainUI._MainUI._MainButtonClicked=true;
		if(success)
		{
			// Succeeds only once because this offer is destroyed right after.
			UIPanelSkill._UIPanelSkill.UpgradeSkillOnce();
			Destroy(gameObject);
		}
	}

    IEnumerator B_Close()
    {
        if (MainUI._MainUI._MainButtonClicked)
        {
            MainUI._MainUI._MainButtonClicked = false;
            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);
            yield return new WaitForSeconds(0.1f);
            MainUI._MainUI._MainButtonClicked = true;
            Destroy(gameObject);
        }
    }
}
