/*
 * Moves one pooled projectile each frame after Moving is called, and deactivates it when it leaves
 * its area or reaches its end point. Deactivation triggers OnDisable, which returns the object to
 * CartShowManager's pool under its serialized type. Straight types travel along their z rotation.
 * PartnerFour and the remaining types curve toward a point a fixed distance above where Moving
 * found them, bowing to one side by the sign in direction. The emitter sets moveSpeed, isCanMove
 * and direction before calling Moving. IsActive clears isCanMove to end the loop.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 正常屏蔽
/// </summary>
public class CartShowNormal : MonoBehaviour 
{
    //移动速度
    public float moveSpeed;
    //是否可移动
    public bool isCanMove = true;
    private bool isCollider;
    //屏幕外发射次数
    public int countOutside;
    //屏蔽节脚片类型
    [SerializeField]
    private CartShowType tCartShowType;
    //方向
    public float direction;
    //移动目标现点
    public Vector3 tarPosition;
    /// <summary>
    /// A constant multiplier of 1 on straight-line speed.
    /// </summary>
    private float speedFrame = 1;
    private float lenFrame;
    private float lenDistance;
    private float ratio = 0.1f;
    private float stepFraction = 1;
    /// <summary>
    /// 移动速度
    /// </summary>
    private float frameSpeed;
    //移动
    private Vector3 nearPositon;
    /// <summary>
    /// 屏幕外
    /// </summary>
    private int outSreenAge;
    /// <summary>
    /// 是否镜像
    /// </summary>
    private bool hasArrived;
    
    /// <summary>
    /// 移动
    /// </summary>
    public void Moving()
    {
        // Cleared on every launch because pooled objects are reused and would otherwise still
        // report arrival from their last flight.
        hasArrived = false;
        if (UIMainManager.Instance.showType == ShowType.Partner)
        {
            // The end point is 0.35 above the start in the Partner view and 0.6 above in other
            // views, in local units.
            tarPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.35f, transform.localPosition.z);
        }
        else
        {
            tarPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.6f, transform.localPosition.z);
        }
        
        // Relies on isCanMove having been set to true again by the emitter, since IsActive leaves
        // it false after the previous flight.
        StartCoroutine("UpdateTran");
    }
    /// <summary>
    /// Any deactivation, including the ones in UpdateTran, hands the object back to the pool;
    /// deactivating the GameObject also stops its running coroutine.
    /// </summary>
    void OnDisable()
    {
        //回收节脚片
        CartShowManager.instance.ReturCartridge(gameObject,tCartShowType);
    }

    /// <summary>
    /// 更新位置信息
    /// </summary>
    /// <returns></returns>
    IEnumerator UpdateTran()
    {
        // The loop checks isCanMove once per frame, and IsActive sets it to false.
        outSreenAge = 0;
        while (isCanMove)
        {
            switch (tCartShowType)
            {
                case CartShowType.PlayerZF:
                case CartShowType.PartnerTwo:
                case CartShowType.PartnerThree:
                case CartShowType.P_ZF_1:
                case CartShowType.P_ZF_2:
                case CartShowType.P_ZF_3:
                case CartShowType.P_ZF_4:
                case CartShowType.P_MC_1:
                case CartShowType.P_MC_2:
                case CartShowType.P_MC_3:
                case CartShowType.P_MC_4:
                case CartShowType.P_MC_5:
                case CartShowType.P_ZY_1:
                case CartShowType.P_ZY_2:
                case CartShowType.P_ZF_5:
                case CartShowType.P_ZY_3:
                case CartShowType.P_HZ_1:
                case CartShowType.P_HZ_2:
                case CartShowType.P_HZ_3:
                    // Moves along the rotation's local up: for degree angle z, the step is (-sin
                    // z, cos z) times speed times deltaTime, so z = 0 goes straight up and z = -45
                    // goes up and to the right.
                    transform.localPosition = new Vector3(transform.localPosition.x - Mathf.Sin(transform.rotation.eulerAngles.z*Mathf.PI*2/360)*moveSpeed*speedFrame*Time.deltaTime,
                        transform.localPosition.y + Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360) * moveSpeed * speedFrame * Time.deltaTime,
                        transform.localPosition.z);
                    //出屏幕回收
                    if (!IsActive())
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                case CartShowType.PartnerFour:
                    // Curved motion: the straight step toward the target is first found as a
                    // fraction of the remaining distance.
                    lenFrame = Time.deltaTime*moveSpeed;
                    lenDistance = Vector2.Distance(new Vector2(tarPosition.x, tarPosition.y), new Vector2(transform.localPosition.x, transform.localPosition.y));
                    if (lenFrame < lenDistance)
                    {
                        // With moveSpeed 1, deltaTime 0.02 and 0.6 left to go, the fraction is
                        // about 0.033, a step of 0.02 straight up.
                        stepFraction = lenFrame / lenDistance;
                        nearPositon = Vector3.Lerp(transform.localPosition, tarPosition, stepFraction);
                        if (UIMainManager.Instance.showType == ShowType.Partner)
                        {
                            // Adds an offset perpendicular to that step, scaled by the remaining
                            // distance (five times more in the Partner view). In the example
                            // above, with direction 1, x grows by 0.6 × 0.02 = 0.012, so the bow
                            // shrinks as the target nears.
                            transform.localPosition = new Vector3(nearPositon.x + direction*(lenDistance*5)*(nearPositon.y - transform.localPosition.y),
                            nearPositon.y - direction * (lenDistance*5) * (nearPositon.x - transform.localPosition.x), transform.localPosition.z);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(nearPositon.x + direction * (lenDistance) * (nearPositon.y - transform.localPosition.y),
                                nearPositon.y - direction * (lenDistance) * (nearPositon.x - transform.localPosition.x), transform.localPosition.z);
                        }
                    }
                    else
                    {
                        // When a frame's step would reach or pass the target, it snaps there and
                        // flags arrival.
                        transform.localPosition = new Vector3(tarPosition.x, tarPosition.y, transform.localPosition.z);
                        hasArrived = true;
                    }
                    //出屏幕回收
                    if (!IsActive())
                    {
                        gameObject.SetActive(false);
                    }
                    break;
                default:
                    lenFrame = Time.deltaTime*moveSpeed;
                    lenDistance = Vector2.Distance(new Vector2(tarPosition.x, tarPosition.y), new Vector2(transform.localPosition.x, transform.localPosition.y));
                    if (lenFrame < lenDistance)
                    {
                        stepFraction = lenFrame/lenDistance;
                        nearPositon = Vector3.Lerp(transform.localPosition, tarPosition, stepFraction);
                        if (UIMainManager.Instance.showType == ShowType.Partner)
                        {
                            transform.localPosition = new Vector3(nearPositon.x + direction*(lenDistance*5)*(nearPositon.y - transform.localPosition.y),
                            nearPositon.y - direction * (lenDistance*5) * (nearPositon.x - transform.localPosition.x), transform.localPosition.z);
                        }
                        else
                        {
                            transform.localPosition = new Vector3(nearPositon.x + direction * (lenDistance) * (nearPositon.y - transform.localPosition.y),
                                nearPositon.y - direction * (lenDistance) * (nearPositon.x - transform.localPosition.x), transform.localPosition.z);
                        }
                    }
                    else
                    {
                        // Arrival ends PartnerFour through IsActive, but other types reaching here
                        // are stopped only by the bounds check, so they stay at the target while
                        // inside bounds.
                        transform.localPosition = new Vector3(tarPosition.x, tarPosition.y, transform.localPosition.z);
                        hasArrived = true;
                    }
                    //出屏幕回收
                    if (!IsActive())
                    {
                        gameObject.SetActive(false);
                    }
                    break;
            }
            // Yields once per frame, so each step is scaled by that frame's deltaTime.
            yield return 0;
        }
    }
    /// <summary>
    /// 计算超出屏幕
    /// </summary>
    /// <returns></returns>
    bool IsActive()
    {
        // Returns false and clears isCanMove when the cart should stop; the caller then
        // deactivates it.
        switch (tCartShowType)
        {
            //被动进出一致
            case CartShowType.PlayerZF:
            case CartShowType.P_ZF_1:
            case CartShowType.P_ZF_2:
            case CartShowType.P_ZF_3:
            case CartShowType.P_ZF_4:
            case CartShowType.P_MC_1:
            case CartShowType.P_MC_2:
            case CartShowType.P_MC_3:
            case CartShowType.P_MC_4:
            case CartShowType.P_MC_5:
            case CartShowType.P_ZY_1:
            case CartShowType.P_ZY_2:
            case CartShowType.P_ZF_5:
            case CartShowType.P_ZY_3:
            case CartShowType.P_HZ_1:
            case CartShowType.P_HZ_2:
            case CartShowType.P_HZ_3:
                // Straight types stop once they leave the square from -1 to 1 on both local axes.
                if (transform.localPosition.y > 1 || transform.localPosition.y < -1 ||
                    transform.localPosition.x < -1 || transform.localPosition.x > 1)
                {
                    isCanMove = false;
                    return false;
                }
                return true;
            //镜像一次
            case CartShowType.PartnerFour :
                // PartnerFour ignores bounds and stops on the frame it reaches its target.
                if (hasArrived)
                {
                    isCanMove = false;
                    return false;
                }
                return true;
            default:
                // The default bound has a lower top edge of 0.8. PartnerTwo and PartnerThree also
                // fall here: they move straight in UpdateTran but use this bound.
                if (transform.localPosition.y > 0.8f || transform.localPosition.y < -1 ||
                    transform.localPosition.x < -1 || transform.localPosition.x > 1)
                {
                    isCanMove = false;
                    return false;
                }
                return true;
            
        }
    }
}
