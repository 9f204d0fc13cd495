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
		return Press(delegate
		{
			MainUI.Instance.SetMusic(!MainUI.Instance.isMusicOn);
			DisplaySetting();
		});
	}

	IEnumerator ButtonSound()
	{
		return Press(delegate
		{
			MainUI.Instance.SetSound(!MainUI.Instance._IsOpenSound);
			DisplaySetting();
		});
	}

	IEnumerator ButtonHelp()
	{
		return Press(delegate
		{
			panel_Help.SetActive(true);
		});
	}

	IEnumerator ButtonAbout()
	{
		return Press(delegate
		{
			panel_About.SetActive(true);
		});
	}

	IEnumerator ButtonClose()
	{
		return Press(delegate
		{
			gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// A button of the panel: while no other click is being handled it plays the click sound,
	/// waits 0.1 s, frees the click lock and does the button's work.
	/// </summary>
	IEnumerator Press(System.Action work)
	{
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);
			yield return new WaitForSeconds(0.1f);
			MainUI.Instance.canClick = true;
			work();
		}
	}
}
