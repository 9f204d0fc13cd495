using UnityEngine;
using System.Collections;

/// <summary>
/// A tip popup of the menu. As tips_General it shows t_General; as tips_Unlock it offers to unlock
/// the heroes when the picked hero is locked, and on success resumes the battle that asked for it:
/// the level of curItem, or the endless run of parentObj.
/// </summary>
public class UITipsFrame : MonoBehaviour
{
	public tk2dTextMesh t_General;
	public BattleType battleType;
	public LevelItem curItem;
	public EndlessBattle parentObj;

	/// <summary>
	/// Shows the price of the hero package, which unlocks the heroes.
	/// </summary>
	public void InitPlayerTips()
	{
		t_General.text = MainUI.Instance.ToolPrice(ToolType.TOOL11);
	}

	/// <summary>
	/// The click lock stays held until UnlockFinish runs.
	/// </summary>
	IEnumerator ConfirmUnlock()
	{
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonBuy, 1.0f);
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.Pay(ToolType.TOOL11, gameObject, "UnlockFinish");
		}
	}

	void UnlockFinish(bool success)
	{
		MainUI.Instance.canClick = true;
		if (success)
		{
			MainUI.Instance.BuyThings(ShopItemType.PackageFour);
			switch (battleType)
			{
			case BattleType.Normal:
				curItem.EnterLevel();
				break;
			default:
				parentObj.Entering();
				break;
			}
		}
	}

	IEnumerator Close()
	{
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.canClick = true;
			gameObject.SetActive(false);
		}
	}
}
