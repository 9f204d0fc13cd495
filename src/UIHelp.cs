/*
 * Closes a help panel: ButtonClose takes the shared MainUI click lock, plays a button sound, waits
 * 0.1 s, then releases the lock and hides itself.
 */
using UnityEngine;
using System.Collections;

public class UIHelp : MonoBehaviour
{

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
