using UnityEngine;
using System.Collections;

/// <summary>
/// The settings panel: music and sound on or off, help and about, and its close button. The off
/// marks show which of the two is switched off.
/// </summary>
public class UISetting : MonoBehaviour
{
	public GameObject musicOff;
	public GameObject soundOff;
	public GameObject panel_Help;
	public GameObject panel_About;

	public void DisplaySetting()
	{
		musicOff.SetActive(!MainUI.Instance.isMusicOn);
		soundOff.SetActive(!MainUI.Instance._IsOpenSound);
	}

	/// <summary>
	/// The menu music stops or starts at once; the battle music follows the same switch.
	/// </summary>
	IEnumerator ButtonMusic()
	{
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.SetMusic(!MainUI.Instance.isMusicOn);
			DisplaySetting();
			MainUI.Instance.canClick = true;
		}
	}

	IEnumerator ButtonSound()
	{
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.SetSound(!MainUI.Instance._IsOpenSound);
			DisplaySetting();
			MainUI.Instance.canClick = true;
		}
	}

	IEnumerator ButtonHelp()
	{
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);
			yield return new WaitForSeconds(0.1f);
			panel_Help.SetActive(true);
			MainUI.Instance.canClick = true;
		}
	}

	IEnumerator ButtonAbout()
	{
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);
			yield return new WaitForSeconds(0.1f);
			panel_About.SetActive(true);
			MainUI.Instance.canClick = true;
		}
	}

	IEnumerator ButtonClose()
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
