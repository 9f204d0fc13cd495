/*
 * Shows a boss warning for 3 seconds, then enables the boss blood bar and destroys itself.
 */
using UnityEngine;
using System.Collections;


public class BossWarn : MonoBehaviour {


	// Use this for initialization
	void Start () {
        if (Mathf.Abs((float)Screen.height / (float)Screen.width - 1.78f) > 0.05f)
        {
            // E.g. a height/width ratio of 2.0 gives x scale 1.78 / 2.0 = 0.89, narrowing it.
            transform.localScale = new Vector3(1.78f / ((float)Screen.height / (float)Screen.width), 1, 1);
        }
        StartCoroutine("DestroyItSelf"); 
	}
    IEnumerator DestroyItSelf()
    {
        yield return new WaitForSeconds(3);
        UIBattleManager.instance.bossBloodBar.SetActive(true);
        Destroy(gameObject);
    }
}
