/*
 * Each time the tip is enabled, it grows its bottom panel, shows the reward and then hides itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIRewardTip : MonoBehaviour
{
    public Transform bottom;
    public GameObject t_Reward;

    private void OnEnable()
    {
        StartCoroutine("Display");
    }

    private IEnumerator Display()
    {
        t_Reward.SetActive(false);
        for (var i = 0; i < 3; i++)
        {
            // Over i = 0, 1, 2 the y scale steps through 0, 0.5 and 1, with 0.05 s between steps.
            bottom.localScale = new Vector3(1, i * 0.5f, 1);
            yield return new WaitForSeconds(0.05f);
        }
        t_Reward.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        gameObject.SetActive(false);
    }
}
