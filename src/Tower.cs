/*
 * Makes an obstacle act as a tower: activation starts every cart emitter, and Obstacle's death
 * sequence calls StopAttack to end emission. The attack animation switches Obstacle.curItSelf
 * between the normal and attack models only when one of those is current, so a damaged or
 * destroyed model is left as it is.
 */
using UnityEngine;

public class Tower : MonoBehaviour
{
    public MonsterCartEmitter[] carts;

    public GameObject normalStatus;

    public GameObject attackStatus;

    public GameObject hurtStatus;

    public GameObject destroyStatus;

    private GameObject curStatus;
    void OnEnable()
    {
        foreach (MonsterCartEmitter cart in carts)
        {
            cart.BeginEmitCart();
        }
        // Hidden on every activation because a pooled tower may have been returned in the middle
        // of an attack.
        attackStatus.SetActive(false);
    }

    public void StopAttack()
    {
        EndAttackAni();
        foreach (MonsterCartEmitter cart in carts)
        {
            cart.StopEmitCart();
        }
    }

    public void PlayAttackAni()
    {
        if (GetComponent<Obstacle>().curItSelf == normalStatus)
        {
            GetComponent<Obstacle>().curItSelf.SetActive(false);
            attackStatus.SetActive(true);
            GetComponent<Obstacle>().curItSelf = attackStatus;
        }
    }

    public void EndAttackAni()
    {
        if (GetComponent<Obstacle>().curItSelf == attackStatus)
        {
            attackStatus.SetActive(false);
            normalStatus.SetActive(true);
            GetComponent<Obstacle>().curItSelf = normalStatus;
        }
    }
}
