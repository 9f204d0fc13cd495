/*
 * Two coroutines drive a quit dialog. Each claims MainUI's shared canClick flag, plays a button
 * sound, waits five frames and then releases the flag. QuiteConfirm exits the application. Close
 * calls MainUI.QuiteConfirm with "0" and destroys this dialog.
 */
using System.Collections;
using UnityEngine;

public class UIQuiteGame : MonoBehaviour
{
    private IEnumerator QuiteConfirm()
    {
        // If canClick is already false, the coroutine ends at once without doing anything.
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;
            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal);
            for (var i = 0; i < 5; i++)
            {
                yield return 0;
            }
            MainUI.Instance.canClick = true;
            Application.Quit();
        }
    }

    private IEnumerator Close()
    {
        if (MainUI.Instance.canClick)
        {
            MainUI.Instance.canClick = false;
            SoundManager._SoundManager.PlaySound(SoundType.ButtonNormal);
            for (var i = 0; i < 5; i++)
            {
                yield return 0;
            }
            MainUI.Instance.canClick = true;
            MainUI.Instance.QuiteConfirm("0");
            Destroy(gameObject);
        }
    }
}
