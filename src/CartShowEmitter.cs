/*
 * Fires pooled projectile objects from this emitter's position in a timed loop until stopped.
 * StartEmit derives the speed from the player speed and the emit type, then starts the EmitCart
 * coroutine, and StopEmit stops it by the same name. Each pass takes an object from
 * CartShowManager and places, scales and activates it. It then hands the speed to the object's
 * CartShowNormal and starts its motion, rotates it to follow the emitter or to face the first
 * enemy, and waits an interval derived from the speed. Fields set in the Inspector pick the type,
 * the rotation mode, the arc side and the interval mode.
 */
using UnityEngine;

/// <summary>
/// 节脚片发射器抢
/// </summary>
public class CartShowEmitter : MonoBehaviour 
{
    //当前节脚片发射速度
    public float speedRate;
    //节脚片发射速度系数控制
    public float speedRatio = 1;
    //节脚片进攻间隔时间控制
    public float timeSpan = 1;
    //节脚片变化频率控制
    public float attackRatio = 1;
    //发射节脚片类型
    public CartShowType tCartShowType;
    //主角发射节脚片大小类型：开局，波次，结束
    public float cartScal;
    //发射节脚片方式
    public CartEmitType tCartEmitType;
    //弧形发射方式
    public ArcType tArcType;

    //发射目标点
    public Vector3 tarTrans;

    //吸血和消灭节脚片当轮周期间隔时间
    public float timeRound;
    //吸血和消灭节脚片当周发射个数
    public int spanCount;
    /// <summary>
    /// Counts carts fired in the current PartnerThree burst; it is compared with spanCount and
    /// reset to zero after each pause and by StartEmit.
    /// </summary>
    private int emitAge;
    public GameObject effect;
    public CartSpanType tCartSpanType;
    /// <summary>
    /// 节脚片间隔系数
    /// </summary>
    private float spanFactor = 0;

    //开始发射
    public void StartEmit(float playerSpeed)
    {
        // Scales the player speed by type; with playerSpeed 10 and speedRatio 1, PartnerTwo and
        // PartnerThree get 5, PartnerFour gets 2 and every other type gets 10.
        switch (tCartShowType)
        {
            //木偶:发射减半
            case CartShowType.PartnerTwo:
                speedRate = playerSpeed*speedRatio * 0.5f;
                break;
            case CartShowType.PartnerThree:
                speedRate = playerSpeed * speedRatio / 2;
                break;
            case CartShowType.PartnerFour:
                speedRate = playerSpeed * speedRatio / 5;
                break;
            default:
                speedRate = playerSpeed*speedRatio;
                break;
        }
        // Restarts the burst count so a new emission never begins part way through a PartnerThree
        // burst.
        emitAge = 0;
        // Started by name so that StopEmit can stop it with the matching string overload.
        StartCoroutine("EmitCart");
    }

    //结束发射
    public void StopEmit()
    {
        // Stops only the firing loop; carts already launched keep moving under their own
        // CartShowNormal coroutines.
        StopCoroutine("EmitCart");
    }
    /// <summary>
    /// 发射节脚片
    /// </summary>
    /// <returns></returns>
    System.Collections.IEnumerator EmitCart()
    {
        // Short delay before the first cart, then the loop runs until StopEmit or until this
        // object is disabled.
        yield return new WaitForSeconds(0.2f);
        while (true)
        {
            //获取节脚片
            GameObject cart = CartShowManager.instance.GetCart(tCartShowType);
            //显示
            switch (tCartShowType)
            {
                case CartShowType.P_ZY_1:
                case CartShowType.P_ZY_2:
                case CartShowType.P_ZY_3:
                    // These types fire twice as often as the default; at speedRate 4 the interval
                    // is 0.125 s instead of 0.25 s.
                    timeSpan = 1f/(speedRate*2);
                    cart.transform.position = transform.position;
                    cart.transform.localScale = Vector3.one;
                    cart.SetActive(true);
                    //节脚片移动
                    cart.GetComponent<CartShowNormal>().moveSpeed = speedRate;
                    cart.GetComponent<CartShowNormal>().isCanMove = true;
                    cart.GetComponent<CartShowNormal>().Moving();
                    break;
                default:
                    // speedRate must be positive; at zero the division gives infinity and the loop
                    // waits forever after the first cart.
                    timeSpan = 1f / speedRate;
                    cart.transform.position = transform.position;
                    cart.transform.localScale = Vector3.one;
                    cart.SetActive(true);
                    //节脚片移动
                    cart.GetComponent<CartShowNormal>().moveSpeed = speedRate;
                    cart.GetComponent<CartShowNormal>().isCanMove = true;
                    cart.GetComponent<CartShowNormal>().Moving();
                    break;
                case CartShowType.PartnerTwo:
                    timeSpan = 1 / speedRate;
                    // Partner-type carts are reparented under the player or partner container that
                    // matches the current UI view, so their local coordinates follow that
                    // container.
                    if (UIMainManager.Instance.showType == ShowType.Player)
                    {
                        cart.transform.parent = CartShowManager.instance.cartsPlayer;
                    }
                    else
                    {
                        cart.transform.parent = CartShowManager.instance.cartsPartner;
                    }
                    cart.transform.localScale = Vector3.one;
                    cart.transform.position = transform.position;
                    cart.SetActive(true);
                    //节脚片移动
                    cart.GetComponent<CartShowNormal>().moveSpeed = speedRate;
                    cart.GetComponent<CartShowNormal>().isCanMove = true;
                    cart.GetComponent<CartShowNormal>().Moving();
                    if (effect != null)
                    {
                        effect.SetActive(true);
                    }
                    break;
                case CartShowType.PartnerThree:
                    // Half the default interval; at speedRate 5 carts come every 0.1 s within a
                    // burst.
                    timeSpan = 0.5f / speedRate;
                    if (UIMainManager.Instance.showType == ShowType.Player)
                    {
                        cart.transform.parent = CartShowManager.instance.cartsPlayer;
                    }
                    else
                    {
                        cart.transform.parent = CartShowManager.instance.cartsPartner;
                    }
                    cart.transform.localScale = Vector3.one;
                    cart.transform.position = transform.position;
                    cart.SetActive(true);
                    //节脚片移动
                    cart.GetComponent<CartShowNormal>().moveSpeed = speedRate;
                    cart.GetComponent<CartShowNormal>().isCanMove = true;
                    cart.GetComponent<CartShowNormal>().Moving();
                    emitAge ++;
                    if (effect != null)
                    {
                        effect.SetActive(true);
                    }
                    // After spanCount carts there is an extra pause of timeRound; with spanCount 3
                    // and timeRound 2, three carts come 0.1 s apart, then 2 s pass before the
                    // normal interval resumes.
                    if (emitAge >= spanCount)
                    {
                        yield return new WaitForSeconds(timeRound);
                        emitAge = 0;
                    }
                    break;
                case CartShowType.PartnerFour:
                    timeSpan = 1 / speedRate;
                    if (UIMainManager.Instance.showType == ShowType.Player)
                    {
                        cart.transform.parent = CartShowManager.instance.cartsPlayer;
                    }
                    else
                    {
                        cart.transform.parent = CartShowManager.instance.cartsPartner;
                    }
                    cart.transform.localScale = Vector3.one;
                    cart.transform.position = transform.position;
                    cart.SetActive(true);
                    //节脚片移动
                    cart.GetComponent<CartShowNormal>().moveSpeed = speedRate;
                    cart.GetComponent<CartShowNormal>().isCanMove = true;
                    // The arc side is passed as a sign that CartShowNormal multiplies into its
                    // sideways offset: -1 for Left, 1 otherwise.
                    if (tArcType == ArcType.Left)
                    {
                        cart.GetComponent<CartShowNormal>().direction = -1;
                    }
                    else
                    {
                        cart.GetComponent<CartShowNormal>().direction = 1;
                    }
                    cart.GetComponent<CartShowNormal>().Moving();
                    if (effect != null)
                    {
                        effect.SetActive(true);
                    }
                    break;
            } 
            //发射方式
            switch (tCartEmitType)
            {
                case CartEmitType.RotateZ:
                    //跟着角色旋转
                    cart.transform.localRotation = transform.rotation;
                    break;
                default:
                    //指向目标
                    bool isAttack = false;
                    // Aims at the first child of the first team control that has any children; the
                    // break stops the search at that first match.
                    foreach (MonsterTeamContr tControl in MonsterManager.instance.teamControls)
                    {
                        if (tControl.transform.childCount > 0)
                        {
                            tarTrans = tControl.transform.GetChild(0).position;
                            isAttack = true;
                        }
                        if(isAttack)
                            break;
                    }
                    if(!isAttack)
                        tarTrans = new Vector3(transform.position.x, 1f, -4.4f);
                    // Converts the offset to a z angle in degrees, with 0 pointing along +y; a
                    // target one unit right and one unit up gives -45, which CartShowNormal turns
                    // into up-right motion.
                    float angle = -Mathf.Atan2((tarTrans.x - transform.position.x), (tarTrans.y - transform.position.y)) *180f/Mathf.PI;
                    cart.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
                    // Also passes the chosen point to a CartNormal component, which must exist on
                    // the cart for this branch.
                    cart.GetComponent<CartNormal>().enemyTran = tarTrans;
                    break;
            }
            //节约片发射间隔
            switch (tCartSpanType)
            {
                case CartSpanType.Normal:
                    yield return new WaitForSeconds(timeSpan);
                    break;
                default:
                    // Any non-Normal span type jitters each wait between half and one and a half
                    // times the interval; at timeSpan 0.2 that is 0.1 to 0.3 s.
                    spanFactor = Random.Range(0.5f, 1.5f);
                    yield return new WaitForSeconds(timeSpan * spanFactor);
                    break;
            }
        }
    }
}
