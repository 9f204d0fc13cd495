/*
 * Drives one boss's animation and timing from the Animator that animatorManager points to, which
 * defaults to animator_A whenever the object is enabled. Short attack actions set an Animator bool
 * and clear it again 0.2 seconds later through Invoke. Each elite type has a phase-one coroutine
 * and a phase-two coroutine. The phase-two coroutine stops phase one by name, clears the shared
 * bools and then loops its own timed pattern. Some phase-two patterns also send named messages to
 * the bossAttack component. Animator speed is a shared value, so a speed set by one coroutine
 * carries over into later steps and later coroutines until something sets it again.
 */
using UnityEngine;
using System.Collections;

public class BossControl : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Awake, so with several BossControl objects it points at whichever one woke
    /// last.
    /// </summary>
    public static BossControl instance;
    public GameObject boss1, boss2, bossTrans;                          // Boss1、Boss2和变身动画预制体

    public Animator animatorManager;
    /// <summary>
    /// Filled in OnEnable but not read anywhere in this class.
    /// </summary>
    private AnimatorStateInfo animatorInfo;
    public Animator animator_A, animator_B;                              // 精英对应的动画控制器
    public BossAttack bossAttack;                                       // Boss攻击控制脚本

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // animator_A must be assigned in the Inspector, because its method is called here without
        // a check.
        animatorInfo = animator_A.GetCurrentAnimatorStateInfo(0);                 // 获得当前状态
        // Resets on every enable, so any earlier switch of controller does not survive a disable
        // and re-enable.
        animatorManager = animator_A;                                              // 默认动画控制器
        if (boss2 != null)                                                           // 隐藏Boss2
        {
            boss2.SetActive(false);
        }
        if (bossTrans != null)
        {
            bossTrans.SetActive(false);
        }
    }

    /// <summary>
    /// Ping-pongs the local x between roughly -0.3 and 0.3 at 0.2 units per second, so one full
    /// sweep takes about 3 seconds. The direction flips only after x has crossed a bound, so x can
    /// overshoot by up to one frame's step.
    /// </summary>
    IEnumerator MovePath()
    {                                   // Boss通用移动方法
        bool isMovingRight = true;
        while (true)
        {
            if (transform.localPosition.x < -0.3f && !isMovingRight)
            {
                isMovingRight = true;
            }
            if (transform.localPosition.x > 0.3f && isMovingRight)
            {
                isMovingRight = false;
            }
            if (isMovingRight)
            {
                transform.localPosition += new Vector3(0.2f * Time.deltaTime, 0, 0);
            }
            else
            {
                transform.localPosition += new Vector3(-0.2f * Time.deltaTime, 0, 0);
            }
            // Yielding 0 resumes on the next frame, which makes the step frame-rate independent
            // through Time.deltaTime.
            yield return 0;

        }
    }
    #region 攻击动画管理
    /// <summary>
    /// Every start/return pair below works the same way. It sets a bool, then clears it 0.2 seconds
    /// later, so the Animator sees a short pulse rather than a held flag. Invoke looks the clearing
    /// method up by its string name, so renaming that method silently stops the reset.
    /// </summary>
    public void NormalAttack() // 普通攻击开始
    {
        // The implicit bool check on a Unity object skips the whole pulse when no controller is
        // set or it has been destroyed.
        if (animatorManager)
        {
            animatorManager.SetBool("NorStart", true);
            Invoke("SetBackNorAttack", 0.2f);
        }
    }

    public void SetBackNorAttack()
    {
        // This check runs again at reset time, because the controller can change or be destroyed
        // during the 0.2 second delay.
        if (animatorManager)
        {
            animatorManager.SetBool("NorStart", false);
        }
    }

    public void NormalAttackBack() // 普通攻击返回
    {
        if (animatorManager)
        {
            animatorManager.SetBool("NorFinish", true);
            Invoke("NorAttackReturn", 0.2f);
        }
    }

    public void NorAttackReturn()
    {
        if (animatorManager)
        {
            animatorManager.SetBool("NorFinish", false);
        }
    }

    public void AbdomenAttack() // 腹部攻击开始
    {
        if (animatorManager)
        {
            animatorManager.SetBool("AbdStart", true);
            Invoke("SetBackAbdAttack", 0.2f);
        }
    }

    public void SetBackAbdAttack()
    {
        if (animatorManager)
        {
            animatorManager.SetBool("AbdStart", false);
        }
    }

    public void AbdomenAttackBack() // 腹部攻击返回
    {
        if (animatorManager)
        {
            animatorManager.SetBool("AbdFinish", true);
            Invoke("AbdAttackReturn", 0.2f);
        }
    }

    public void AbdAttackReturn()
    {
        if (animatorManager)
        {
            animatorManager.SetBool("AbdFinish", false);
        }
    }

    public void StandAttack() // 站立攻击开始
    {
        if (animatorManager)
        {
            animatorManager.SetBool("StandStart", true);
            Invoke("SetBackStaAttack", 0.2f);
        }
    }

    public void SetBackStaAttack()
    {
        if (animatorManager)
        {
            animatorManager.SetBool("StandStart", false);
        }
    }

    public void StandAttackBack() // 站立攻击返回
    {
        if (animatorManager)
        {
            animatorManager.SetBool("StandFinish", true);
            Invoke("StaAttackReturn", 0.2f);
        }
    }

    public void StaAttackReturn()
    {
        if (animatorManager)
        {
            animatorManager.SetBool("StandFinish", false);
        }
    }
    #endregion 攻击动画管理

    /// <summary>
    /// ==========================================【 以下为精英1-6攻击方式】==========================================
    /// </summary>

    #region ======精英1===================

    IEnumerator ZJ_AttacksOne()
    {
        while (true)
        {
            // Pauses all iTween motion on the parent object, so the boss must have a parent here.
            // Motion resumes after attackOne ends, so only attackOne is performed standing still.
            iTween.Pause(gameObject.transform.parent.gameObject);                        // 让整个Boss停止移动
            // This resets the counter on animator_A's own BossAttack component, which is looked up
            // each time, not on the bossAttack field.
            animator_A.GetComponent<BossAttack>().attackCount = 0;

            // One loop lasts 29.6 s. It runs 6 + 4 for attackOne and 6 + 4 for attackTwo. After
            // that come five pulses of 0.1 + 1 s each, giving 5.5 s, and a last pulse of 0.1 + 4
            // s.
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackOne", false);
            iTween.Resume(gameObject.transform.parent.gameObject);                          // 恢复Boss移动
            yield return new WaitForSeconds(4);

            animator_A.GetComponent<BossAttack>().attackCount = 0;
            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", false);
            yield return new WaitForSeconds(4);

            // attackThree and attackFour alternate as 0.1-second pulses, three times each, with
            // one second between pulses.
            animatorManager.SetBool("attackThree", true);
            yield return new WaitForSeconds(0.1f);

            animatorManager.SetBool("attackThree", false);
            yield return new WaitForSeconds(1);

            animatorManager.SetBool("attackFour", true);
            yield return new WaitForSeconds(0.1f);

            animatorManager.SetBool("attackFour", false);
            yield return new WaitForSeconds(1);


            animatorManager.SetBool("attackThree", true);
            yield return new WaitForSeconds(0.1f);

            animatorManager.SetBool("attackThree", false);
            yield return new WaitForSeconds(1);

            animatorManager.SetBool("attackFour", true);
            yield return new WaitForSeconds(0.1f);

            animatorManager.SetBool("attackFour", false);
            yield return new WaitForSeconds(1);


            animatorManager.SetBool("attackThree", true);
            yield return new WaitForSeconds(0.1f);

            animatorManager.SetBool("attackThree", false);
            yield return new WaitForSeconds(1);

            animatorManager.SetBool("attackFour", true);
            yield return new WaitForSeconds(0.1f);

            animatorManager.SetBool("attackFour", false);
            yield return new WaitForSeconds(4);
        }
    }

    IEnumerator ZJ_AttacksTwo()
    {

        // Stopping by name only affects a coroutine that was started with the string overload of
        // StartCoroutine.
        StopCoroutine("ZJ_AttacksOne");

        animatorManager.SetBool("attackOne", false);                        // 清空一阶段攻击
        animatorManager.SetBool("attackTwo", false);
        // The one-second wait gives the Animator time to react to the cleared bools before
        // attackOne is set again.
        yield return new WaitForSeconds(1);

        while (true)
        {
            // The first attackOne plays at whatever speed was last set, since speed is only set
            // after it.
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(8);

            animatorManager.SetBool("attackOne", false);
            animatorManager.speed = 1;
            yield return new WaitForSeconds(6);

            animatorManager.speed = 0.8f;
            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(10);

            animatorManager.SetBool("attackTwo", false);
            animatorManager.speed = 1;
            yield return new WaitForSeconds(6);
            // The loop sends three times, at runTime 12, 8 and 4, four seconds apart. That makes
            // 12 seconds in all before the final 6-second rest. One full loop is 8 + 6 + 10 + 6 +
            // 12 + 6 = 48 s.
            float runTime = 12;
            while (runTime > 0)
            {
                // DontRequireReceiver keeps SendMessage from logging an error when no method of
                // that name exists on the target.
                bossAttack.SendMessage("ZJ_Attack_Eight", SendMessageOptions.DontRequireReceiver);
                runTime -= 4;
                yield return new WaitForSeconds(4);
            }
            yield return new WaitForSeconds(6);
        }
    }
    #endregion ======精英1===================

    #region ======精英2===================

    IEnumerator DZ_AttacksOne()
    {
        while (true)
        {
            // Speed is set again at the top of each loop, so every pass starts at 0.7. One loop is
            // 8 + 4 + 6 + 4 = 22 s.
            animatorManager.speed = 0.7f;
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(8);


            animatorManager.SetBool("attackOne", false);                     // 待机4秒
            yield return new WaitForSeconds(4);

            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);


            animatorManager.SetBool("attackTwo", false);                  // 待机4秒
            yield return new WaitForSeconds(4);
        }
    }

    IEnumerator DZ_AttacksTwo()
    {

        StopCoroutine("DZ_AttacksOne");

        animatorManager.SetBool("attackOne", false);                        // 清空一阶段攻击
        animatorManager.SetBool("attackTwo", false);
        yield return new WaitForSeconds(1);

        while (true)
        {
            // Speed changes within the loop: 0.5 during attackOne, 0.3 during attackThree, then
            // back to 1 for the attackTwo pulse. One loop is 8 + 3 + 6 + 4 + 0.1 + 4 = 25.1 s.
            animatorManager.speed = 0.5f;
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(8);


            animatorManager.SetBool("attackOne", false);                     // 待机3秒
            yield return new WaitForSeconds(3);

            animatorManager.SetBool("attackThree", true);
            animatorManager.speed = 0.3f;
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackThree", false);
            animatorManager.speed = 1;
            yield return new WaitForSeconds(4);
            animatorManager.SetBool("attackTwo", true);
            // In this phase attackTwo is held for only 0.1 s, as a pulse, instead of the 6 s hold
            // used in phase one.
            yield return new WaitForSeconds(0.1f);
            animatorManager.SetBool("attackTwo", false);
            yield return new WaitForSeconds(4);
        }
    }
    #endregion ======精英2===================

    #region ======精英3===================

    IEnumerator DC_AttacksOne()
    {
        while (true)
        {
            // Animator speed is not set here, so it keeps whatever value it already had. One loop
            // is 6 + 6 + 6 + 4 = 22 s.
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackOne", false);                        // 待机6秒
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", false);                        // 待机4秒
            yield return new WaitForSeconds(4);
        }
    }

    IEnumerator DC_AttacksTwo()
    {

        StopCoroutine("DC_AttacksOne");

        animatorManager.SetBool("attackOne", false);                        // 清空一阶段攻击
        animatorManager.SetBool("attackTwo", false);
        yield return new WaitForSeconds(1);

        while (true)
        {
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackOne", false);
            yield return new WaitForSeconds(3);

            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", false);
            yield return new WaitForSeconds(5);
            // Subtracting 0.7 from 8 stays above zero for 12 passes, ending near 0.3. So
            // DC_Attack_Five is sent 12 times, about 8.4 s in total. A different step or start
            // value changes the count, for example a start of 7 gives 10 sends.
            float runTime = 8;
            while (runTime > 0)
            {
                bossAttack.SendMessage("DC_Attack_Five", SendMessageOptions.DontRequireReceiver);
                runTime -= 0.7f;
                yield return new WaitForSeconds(0.7f);
            }
            yield return new WaitForSeconds(4);
        }
    }
    #endregion ======精英3===================

    #region ======精英4===================

    IEnumerator CWJ_AttacksOne()
    {
        // Speed is set once before the loop, so 0.3 lasts for the whole phase. It is not restored
        // when the phase ends.
        animatorManager.speed = 0.3f;
        while (true)
        {
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackOne", false);                        // 待机4秒
            yield return new WaitForSeconds(4);

            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", false);                        // 待机4秒
            yield return new WaitForSeconds(4);
        }
    }

    IEnumerator CWJ_AttacksTwo()
    {

        StopCoroutine("CWJ_AttacksOne");

        animatorManager.SetBool("attackOne", false);                            // 清空一阶段攻击
        animatorManager.SetBool("attackTwo", false);
        // Unlike the other phase-two coroutines, this one does not wait before restarting.
        // attackOne is cleared and then set again within the same frame, so the clear has no
        // visible effect. One loop is 30 s.
        animatorManager.speed = 0.3f;

        while (true)
        {
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackOne", false);                        // 待机4秒
            yield return new WaitForSeconds(4);

            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", false);
            yield return new WaitForSeconds(4);

            animatorManager.SetBool("attackThree", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackThree", false);                        // 待机4秒
            yield return new WaitForSeconds(4);
        }
    }
    #endregion ======精英4===================

    #region ======精英5===================

    IEnumerator YS_AttacksOne()
    {
        while (true)
        {
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackOne", false);
            yield return new WaitForSeconds(4);

            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", false);
            yield return new WaitForSeconds(4);
        }
    }

    /// <summary>
    /// Phase two has no pause after the clear and reuses phase one's 20-second pattern, then adds
    /// two volleys.
    /// </summary>
    IEnumerator YS_AttacksTwo()
    {
        StopCoroutine("YS_AttacksOne");

        animatorManager.SetBool("attackOne", false);                            // 清空一阶段攻击
        animatorManager.SetBool("attackTwo", false);

        while (true)
        {
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackOne", false);
            yield return new WaitForSeconds(4);

            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", false);
            yield return new WaitForSeconds(4);

            int runTime = 0;
            // Each volley sends YS_Attack_Six five times, 0.3 s apart, which takes 1.5 s. The two
            // volleys are separated by 3 s.
            while (runTime < 5)                                                    // 播放五次火球
            {
                bossAttack.SendMessage("YS_Attack_Six", SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(0.3f);
                runTime++;
            }
            yield return new WaitForSeconds(3);

            int addTime = 0;
            while (addTime < 5)                                                    // 播放五次火球
            {
                bossAttack.SendMessage("YS_Attack_Six", SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(0.3f);
                addTime++;
            }
            yield return new WaitForSeconds(4);
        }
    }

    #endregion ======精英5===================

    #region ======精英6===================

    /// <summary>
    /// Same 6/4/6/4-second pattern as the other elites, leaving Animator speed unchanged.
    /// </summary>
    IEnumerator SSX_AttacksOne()
    {
        while (true)
        {
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackOne", false);
            yield return new WaitForSeconds(4);

            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", false);
            yield return new WaitForSeconds(4);
        }
    }

    IEnumerator SSX_AttacksTwo()
    {
        StopCoroutine("SSX_AttacksOne");

        animatorManager.SetBool("attackOne", false);                            // 清空一阶段攻击
        animatorManager.SetBool("attackTwo", false);

        while (true)
        {
            animatorManager.SetBool("attackOne", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackOne", false);
            yield return new WaitForSeconds(4);

            animatorManager.SetBool("attackTwo", true);
            yield return new WaitForSeconds(6);

            animatorManager.SetBool("attackTwo", false);
            yield return new WaitForSeconds(4);

            // Counting down from 9 in steps of 3 gives three sends, at 9, 6 and 3. They are 3
            // seconds apart and take 9 seconds in total, followed by a 4-second rest.
            float runTime = 9;
            while (runTime > 0)
            {
                bossAttack.SendMessage("SSX_Attack_Three", SendMessageOptions.DontRequireReceiver);
                yield return new WaitForSeconds(3);
                runTime = runTime - 3;
            }

            yield return new WaitForSeconds(4);
        }
    }
    #endregion ======精英6===================
}
