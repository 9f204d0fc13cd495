/*
 * Drives one pooled obstacle: it climbs the screen each frame, takes damage from carts, special
 * attacks and bombs, switches between damage-state child objects, and on death plays effects,
 * drops a prop and hands itself back to ObstaclesManager. The manager must set isActive before
 * calling InitObstacle, because the Moving coroutine loops only while that flag is true. Current
 * health lives in hp and is bounded by the hp of the cached ObstacleProperty. The health bar
 * sprite is resized from the ratio of the two on every hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Obstacle : MonoBehaviour
{
    /// <summary>
    /// Built from type on the first init and then kept, so a reused obstacle keeps the maximum hp
    /// scaled for the level at which it was first set up.
    /// </summary>
    public ObstacleProperty obstacle;

    [SerializeField]
    private ObstacleType type;
    //障碍物信息

    public int hp;

    [SerializeField]
    private Transform sprite;
    [SerializeField]
    private float orginWidth;
    [SerializeField]
    private float orginHeight;

    /// <summary>
    /// Read and cleared by IsActive; when true, it ends movement the same way that passing recycleY
    /// does.
    /// </summary>
    private bool hasRoad = false;
    /// <summary>
    /// Gates the Moving loop; IsActive clears it once the obstacle passes recycleY.
    /// </summary>
    public bool isActive = false;

    /// <summary>
    /// Lets the death coroutine start only once per life, even when several hits land; the manager
    /// resets it on spawn.
    /// </summary>
    public bool isDead = false;

    public int attack;

    public GameObject[] itSelfs;

    public GameObject curItSelf;

    /// <summary>
    /// Marks that the half-broken model has been shown, so the switch to itSelfs[1] happens only
    /// once per life.
    /// </summary>
    public bool carBreak;

    public bool isFirePertect;
    //0、正常 1、半破 2、破坏 3、爆炸

    private float hpPercent = 1.0f;

    /// <summary>
    /// Resets a spawned or reused obstacle to full health with the intact model showing, then
    /// starts Moving. Attack grows 10% per level above the first: level 1 gives 200, and level 3
    /// gives 200 * 1.2 = 240.
    /// </summary>
    public void InitObstacle()
    {
        if (obstacle == null)
        {
            obstacle = new ObstacleProperty(type);
        }
        // Switched back on because BeCollided disables the collider when the obstacle dies.
        collider.enabled = true;
        itSelfs[0].SetActive(true);
        curItSelf = itSelfs[0];
        itSelfs[1].SetActive(false);
        itSelfs[2].SetActive(false);
        itSelfs[3].SetActive(false);

        carBreak = false;
        hp = obstacle.hp;
        attack = (int)(200 * (1 + (SceneManager.instance.iLevel - 1) * 0.1f));
        StartCoroutine("Moving");
    }

    public void StartMoving()
    {
        if (obstacle == null)
        {
            obstacle = new ObstacleProperty(type);
        }
        StartCoroutine("Moving");
    }

    void OnTriggerEnter(Collider c)
    {
        // The damage taken depends on the hitter's tag: a cart's damage field, a bomb Effect's
        // damage, or a special attack line's tSpeardRange value.
        if (c.gameObject.tag == "PlayerCart" || c.gameObject.tag == "SpeAttack" || c.gameObject.tag == "MCBomb")
        {
            int attack = 0;
            if (c.gameObject.tag == "PlayerCart")
            {
                // Lets the cart react to the crash through its own BeCollided method before the
                // obstacle takes the cart's damage.
                c.gameObject.SendMessage("BeCollided");
                attack = c.gameObject.GetComponent<CartNormal>().damage;
            }
            else if (c.gameObject.tag == "MCBomb")
            {
                attack = c.gameObject.GetComponent<Effect>().damage;
            }
            else
            {
                attack = c.gameObject.GetComponent<SpeAttackLine>().tSpeardRange;
            }
            BeAttacked(attack);
        }
    }

    public void BeAttacked(int attack)
    {
        BeAttackSound();
        // Clamped into 0..max so that an overkill hit stops at zero, which the hp == 0 death check
        // relies on.
        this.hp = Mathf.Clamp(this.hp - attack, 0, this.obstacle.hp);
        hpPercent = (float)this.hp / (float)this.obstacle.hp;
        // Example: with max 1500 and hp 600, hpPercent is 0.4. The bar moves left by 0.3 of
        // orginWidth, half of the lost 0.6, while its x scale shrinks to 0.4 of the stored size.
        this.sprite.localPosition = new Vector3(-(orginWidth * (1.0f - hpPercent) / 2), sprite.localPosition.y, sprite.localPosition.z);
        this.sprite.localScale = new Vector3(hpPercent * orginHeight, sprite.localScale.y, sprite.localScale.z);

        // Shows the half-broken model once health drops below half; the lower bound stops a
        // near-fatal hit from flashing it just before death.
        if (hpPercent < 0.5f && hpPercent > 0.01f && !carBreak)
        {
            carBreak = true;
            curItSelf.SetActive(false);
            itSelfs[1].SetActive(true);
            curItSelf = itSelfs[1];
        }

        if (this.hp == 0 && !this.isDead)
        {
            this.isDead = true;
            StartCoroutine("BeCollided");
        }
    }

    private void BeAttackSound()
    {
        switch (obstacle.type)
        {
            case ObstacleType.Cage:
            case ObstacleType.Stone:
                SoundManager._SoundManager.PlaySound(SoundType.StoneBeAttack, 0.1f);
                break;
            default:
                SoundManager._SoundManager.PlaySound(SoundType.TowerBeAttack, 0.1f);
                break;
        }
    }

    private void BeDeadSound()
    {
        switch (obstacle.type)
        {
            case ObstacleType.Cage:
                SoundManager._SoundManager.PlaySound(SoundType.ObstDestroy, 1);
                break;
            case ObstacleType.Tower:
                SoundManager._SoundManager.PlaySound(SoundType.ObstDestroy, 1);
                break;
            default:
                SoundManager._SoundManager.PlaySound(SoundType.ObstDestroy, 1);
                break;
        }
    }

    /// <summary>
    /// The death sequence runs camera shake and sound, turns the collider off so no further hits
    /// land, shows the broken and explosion models, empties the bar and stops a tower's carts.
    /// After 0.3 s a prop drops, and the explosion sprite fades out before the object returns to
    /// the pool.
    /// </summary>
    IEnumerator BeCollided()
    {
        SceneManager.instance.ShakingCamera(0.5f);

        BeDeadSound();
        collider.enabled = false;
        curItSelf.SetActive(false);
        itSelfs[2].SetActive(true);
        itSelfs[3].SetActive(true);
        curItSelf = itSelfs[2];

        this.sprite.localPosition = new Vector3(0, sprite.localPosition.y, sprite.localPosition.z);
        this.sprite.localScale = new Vector3(0, sprite.localScale.y, sprite.localScale.z);

        if (type == ObstacleType.Tower)
        {
            this.GetComponent<Tower>().StopAttack();
        }
        yield return new WaitForSeconds(0.3f);
        DropOut();
        itSelfs[2].SetActive(false);

        Uni2DSprite g = itSelfs[3].GetComponent<Uni2DSprite>();

        g.color = new Color32(0xff, 0xff, 0xff, 0xff);

        // Alpha falls by 0.02 of full per frame, so the fade takes about 50 frames at any frame
        // rate.
        float disTime = 1.0f;
        while (disTime > 0.0f)
        {
            g.color = new Color32(0xff, 0xff, 0xff, (byte)(0xff * disTime));
            disTime -= 0.02f;
            yield return 0;
        }

        // Returned under obstacle.type, which picks the pool list the object will be taken from
        // next time.
        ObstaclesManager.instance.ReturObstacle(gameObject, obstacle.type);
    }

    /// <summary>
    /// Drops a single prop whose kind comes from the type mapping in ObstacleProperty.
    /// </summary>
    private void DropOut()
    {
        List<PropProperty> propList = new List<PropProperty>();
        PropProperty prop = new PropProperty();
        prop.propType = obstacle.propType;
        propList.Add(prop);
        PropManager.Instance.DropProp(propList, transform.position, DropPropType.Obstacle);
    }

    /// <summary>
    /// 障碍物的移动运动 
    /// </summary>
    IEnumerator Moving()
    {
        while (isActive)
        {
            // Moves up at ConstManager.baseOffset units per second, scaled by frame time.
            transform.position = new Vector3(transform.position.x, transform.position.y + ConstManager.baseOffset * Time.deltaTime, transform.position.z);

            // Once the obstacle is past recycleY, the object is destroyed here and the loop ends
            // after this frame.
            if (!IsActive())
            {
                Destroy(gameObject);
            }
            yield return 0;
        }
    }

    /// <summary>
    /// 判断是否出了视野
    /// </summary>
    private bool IsActive()
    {
        if (hasRoad || transform.position.y < ConstManager.recycleY)
        {
            hasRoad = false;
            isActive = false;
            return false;
        }
        return true;
    }
}
