/*
 * Runs the landing screen. It starts the background music if it is enabled, and clicking the
 * screen moves on to the player-select panel after a short delay. Each action checks the shared
 * MainUI.canClick flag, clears it while it runs and sets it back when it is done, so input that
 * arrives during an action is ignored.
 */
using UnityEngine;
using System.Collections;

public class UILanding : MonoBehaviour
{
	public GameObject panel_PlayerSelect;
	public GameObject componyeInFo;

    void Start()
    {
        if (MainUI.Instance.isMusicOn)
        {
            MainUI.Instance.audio.Play();
        }
    }

    void OnMouseDown()
    {
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonReturn, 1.0f);
			// The flag stays false here and is set back only at the end of EnterGame.
			StartCoroutine("EnterGame");
		}
    }

    IEnumerator DisplayInfo()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;
            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);
            yield return new WaitForSeconds(0.1f);

            componyeInFo.SetActive(true);
            MainUI.Instance.canClick = true;
        }
    }

    IEnumerator EnterGame()
    {
		yield return new WaitForSeconds(0.1f);
		SoundManager._SoundManager.PlaySound(SoundType.UIChange, 1.0f);

		// The current panel and the panel used for going back both point at player select.
		MainUI.Instance.curPanel = panel_PlayerSelect;
		MainUI.Instance.panelForBack = panel_PlayerSelect;

		panel_PlayerSelect.SetActive(true);

        // The flag is released before this object is deactivated.
        MainUI.Instance.canClick = true;
        gameObject.SetActive(false);
    }

    void QuitGame()
    {
		if (MainUI.Instance.canClick)
		{
			MainUI.Instance.canClick = false;
			SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal, 1.0f);

			// The lock is released again right after the quit request.
			MainUI.Instance.QuitGame();
			MainUI.Instance.canClick = true;
		}
    }

}
