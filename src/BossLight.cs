/*
 * Damage zone that lives for a set time: on enable it reads the boss attack and hits any Player or
 * Partner entering the trigger, tracks those still inside, and a coroutine hits each tracked one
 * every 0.5 seconds until duringTime runs out, then deactivates the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class BossLight : MonoBehaviour
{
    public MonsterController monsterController;
    public float duringTime = 2f;

    private List<GameObject> characterList;
    private int bossAtk;

    void OnEnable()
    {
        characterList = new List<GameObject>();
        // Attack is read once per enable, so later changes to the boss attack only apply after
        // re-enabling.
        bossAtk = monsterController.attackProperty.attack;
        StartCoroutine("AttackInRange");
    }

    void OnTriggerEnter(Collider collider)
    {
        //造成伤害
        if (collider.gameObject.tag == "Player" || collider.gameObject.tag == "Partner")
        {
            collider.gameObject.SendMessage("BeAttacked", bossAtk, SendMessageOptions.DontRequireReceiver);
            if (!characterList.Contains(collider.gameObject))
            {
                characterList.Add(collider.gameObject);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Partner")
        {
            if (characterList.Contains(other.gameObject))
            {
                characterList.Remove(other.gameObject);
            }
        }
    }

    IEnumerator AttackInRange()
    {
        float timeCounter = duringTime;
        // With duringTime 2 the loop hits 4 times, at 0, 0.5, 1 and 1.5 seconds, then the counter
        // reaches 0 and stops.
        while (timeCounter > 0)
        {
            foreach (GameObject character in characterList)
            {
                if (character != null)
                {
                    character.SendMessage("BeAttacked", bossAtk, SendMessageOptions.DontRequireReceiver);
                }
            }
            yield return new WaitForSeconds(0.5f);
            timeCounter -= 0.5f;
        }
        gameObject.SetActive(false);
    }
}
