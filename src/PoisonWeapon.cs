/*
 * Applies a damage-over-time area attack. Player or Partner objects that enter the trigger are hit
 * immediately and kept in a list until they leave. StartAttack fixes the damage and runs a timed
 * sequence. First the start effect shows for 0.3 s, then the attack effect shows while every
 * tracked target is hit every 0.3 s for about the set time. After that the object disables itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoisonWeapon : MonoBehaviour
{
    public MonsterController monsterController;
    private List<GameObject> beAttactedObjs;
    private int damageValue;
    public GameObject fireBegin;
    public GameObject fireAttack;
    public GameObject effect;
    public float time;

    private void OnEnable()
    {
        // A fresh list on each enable, so targets tracked during a previous run are not carried
        // over.
        this.beAttactedObjs = new List<GameObject>();
        this.fireBegin.SetActive(false);
        this.fireAttack.SetActive(false);
        // The extra effect is optional and may be left unassigned.
        if (!this.effect)
            return;
        this.effect.SetActive(false);
    }

    public void StartAttack()
    {
        // Damage is read once at start, so later changes to attackProperty.attack do not affect a running
        // attack.
        this.damageValue = this.monsterController.attackProperty.attack;
        this.StartCoroutine("AttackInRange");
    }

    private void OnTriggerEnter(Collider other)
    {
        // Entry hits land even before StartAttack, using whatever damageValue was last set, which
        // is 0 at first.
        if (other.gameObject.tag != "Player" && !(other.gameObject.tag == "Partner"))
            return;
        other.gameObject.SendMessage("BeAttacked", this.damageValue, SendMessageOptions.DontRequireReceiver);
        // Keeps each target in the list only once, even if it enters again.
        if (this.beAttactedObjs.Contains(other.gameObject))
            return;
        this.beAttactedObjs.Add(other.gameObject);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag != "Player" && !(other.gameObject.tag == "Partner") || !this.beAttactedObjs.Contains(other.gameObject))
            return;
        this.beAttactedObjs.Remove(other.gameObject);
    }

    private IEnumerator AttackInRange()
    {
        this.fireBegin.SetActive(true);
        this.fireAttack.SetActive(false);
        // Wind-up: only the start effect is shown.
        yield return new WaitForSeconds(0.3f);
        this.fireBegin.SetActive(false);
        this.fireAttack.SetActive(true);
        float remainTime = this.time;
        // Hits happen at remaining 1.0, 0.7, 0.4 and 0.1 when time is 1.0, so 4 hits; any positive
        // time gives at least one.
        while (remainTime > 0f)
        {
            foreach (GameObject target in this.beAttactedObjs)
            {
                // Skips destroyed targets, which stay in the list without triggering an exit.
                if (target != null)
                    target.SendMessage("BeAttacked", this.damageValue, SendMessageOptions.DontRequireReceiver);
            }
            yield return new WaitForSeconds(0.3f);
            remainTime = remainTime - 0.3f;
        }
        // Disabling the object also ends this coroutine.
        this.gameObject.SetActive(false);
    }
}
