/*
 * Moves a pooled shot each frame inside a coroutine and hands it back to CartsManager once it
 * expires. Moving starts UpdateTran and StopMoving stops it. Inside the loop, tCartType picks the
 * motion: straight travel along the object's z angle for most types, a curving homing path for
 * PartnerFour, a beam stretched between the parent and enemyTran for the thin lasers, and a strip
 * that grows and then fades for the wide laser. After each step IsActive decides expiry from
 * bounds, a frame count or the isCollided flag, which BeCollided sets for single-hit shots. On
 * expiry IsActive clears isCollided and sets isActive false, which ends the loop.
 */
using UnityEngine;
using System.Collections;

public class CartNormal : MonoBehaviour
{   
	/// <summary>
	/// Travel speed in units per second for the straight-flying types, scaled by scaleRate; the
	/// wide laser ignores it.
	/// </summary>
	public float bulletSpeed;
	private bool isCollided = false;
	/// <summary>
	/// Only read in BeCollided, where it is copied onto the MC hit effects.
	/// </summary>
	public int damage; //弹药伤害
	/// <summary>
	/// Only BodyHarmOnce is checked: such shots are retired by their first hit, while other attack
	/// types keep flying after one.
	/// </summary>
	public CartAttType tCartAttType;
    /// <summary>
    /// Set in the Inspector; it picks the motion in UpdateTran, the expiry test in IsActive and the
    /// hit effect in BeCollided.
    /// </summary>
    [SerializeField]
    private CartType tCartType;

    /// <summary>
    /// Bend factor for the PartnerFour homing path; 0 gives a straight approach, and its sign picks
    /// which side the path bows to.
    /// </summary>
    public float mspeed1;
	/// <summary>
	/// Target point; PartnerFour rewrites it every frame, while the thin lasers only read it, so
	/// for them it has to be set before Moving.
	/// </summary>
	public Vector3 enemyTran;
	/// <summary>
	/// Scratch values for the PartnerFour step, kept as fields but rewritten every frame.
	/// </summary>
	float frameStep;
	float lerpValue;
	float distance;
	Vector3 lerpPos;
	/// <summary>
	/// Frames a thin laser has stayed alive; reset at the start of each UpdateTran run.
	/// </summary>
	private int laserChecks;
	/// <summary>
	/// Upper y limit used instead of ConstManager.outMaxY for the GY types, reached at or above it.
	/// </summary>
	public float TopSlime;
	/// <summary>
	/// Multiplies straight-flight speed and, for the wide laser, both its travel and its growth;
	/// nothing here changes it from 1.
	/// </summary>
	private float scaleRate = 1f;
	/// <summary>
	/// Loop guard for UpdateTran; IsActive sets it false on expiry and nothing here sets it back,
	/// so a reused shot needs it true again before Moving or the loop exits at once.
	/// </summary>
	public bool isActive = true;
	/// <summary>
	/// Pause in seconds before the spent wide laser starts narrowing.
	/// </summary>
	private float fadeDelay = 0.1f;
	/// <summary>
	/// Seconds the wide laser takes to grow its y scale by scaleRate; with both at 1 it gains 1
	/// unit of scale per second.
	/// </summary>
	private float scaleTime = 1f;
	/// <summary>
	/// Uses the string form so StopMoving can stop it by the same name; Unity stops by name only
	/// coroutines that were started by name.
	/// </summary>
	public void Moving()
	{
		StartCoroutine ("UpdateTran");
	}

	public void StopMoving()
	{
		StopCoroutine ("UpdateTran");
	}
	IEnumerator UpdateTran()
	{
        // Each run starts the thin-laser frame count fresh, giving the beam a new lifetime.
        laserChecks = 0;
        while (isActive)
		{   
			// Waits before each step, so the first move comes one frame after Moving and every
			// step uses that frame's Time.deltaTime.
			yield return 0;
			// The default label placed among the cases does not capture the laser cases below it;
			// C# matches every explicit label first.
			switch (tCartType)
            {
                case CartType.PlayerNormal:
                    // Advances along the object's facing: with z angle θ in degrees (converted by
                    // 2π/360), x drops by sin θ and y grows by cos θ, so 0 goes straight up.
                    // Example: θ 90, bulletSpeed 10, scaleRate 1, deltaTime 0.02 moves x by −0.2
                    // and y by 0. The angle is read from the world rotation while the change goes
                    // to localPosition.
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI*2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI*2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    // Tested after the move, so the bounds check sees this frame's new position.
                    if (IsActive()==false)
                        CartsManager.Instance.ReturCartridge(gameObject, CartType.PlayerNormal);
                    break;
                case CartType.PlayerCrazy:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, CartType.PlayerCrazy);
                    break;
                case CartType.PartnerOne:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    //增加子弹速度
                    bulletSpeed += 0.01f;
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.PartnerTwo:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.PartnerThree:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.PartnerFour:
                    // Homes on the current target only while it exists and is active; otherwise it
                    // heads for a fixed point at y 1.2 straight above its own x.
                    if (MonsterManager.instance.targetM != null&&MonsterManager.instance.targetM.isActive) { 
                        enemyTran = MonsterManager.instance.targetM.transform.position;
                    }
                    else
                    {
                        enemyTran= new Vector3(transform.position.x, 1.2f, -4.4f);
                    }
                    frameStep = Time.deltaTime;
                    distance = Vector2.Distance(new Vector2(enemyTran.x, enemyTran.y), 
                                                new Vector2(transform.position.x, transform.position.y));
                    // The Lerp fraction frameStep/distance moves the point exactly deltaTime units
                    // toward the target in x and y, which is 1 unit per second. Once that step
                    // would reach or pass the target, the else branch snaps onto it instead.
                    if (frameStep < distance)
                    {
                        lerpValue = frameStep / distance;
                        lerpPos = Vector3.Lerp(transform.position, enemyTran, lerpValue);
                        // Adds the step turned 90° clockwise, (dy, −dx), scaled by mspeed1 ×
                        // distance/3, so the path bends more while far away and straightens near
                        // the target. Example: target 3 units up, deltaTime 0.02, mspeed1 1: step
                        // (0, 0.02), factor 1, so the shot moves by (0.02, 0.02).
                        transform.localPosition = new Vector3(lerpPos.x + mspeed1 * (distance / 3) * (lerpPos.y - transform.position.y),
                                                                    lerpPos.y - mspeed1 * (distance / 3) * (lerpPos.x - transform.position.x), transform.position.z);
                    }
                    else
                    {
                        // Keeps its own z while taking the target's x and y.
                        transform.localPosition = new Vector3(enemyTran.x, enemyTran.y, transform.position.z);
                    }
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, CartType.PartnerFour);
                    break;
                case CartType.P_ZF_1:
                case CartType.P_ZF_2:
                case CartType.P_ZF_3:
                case CartType.P_ZF_4:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.P_MC_1:
                case CartType.P_MC_2:
                case CartType.P_MC_4:
                case CartType.P_MC_5:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
        
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.P_MC_3:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.P_ZY_1:
                case CartType.P_ZY_2:
                case CartType.P_ZY_3:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.P_HZ_1:
                case CartType.P_HZ_2:
                case CartType.P_HZ_3:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.P_GY_1:
                case CartType.P_GY_2:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.P_ZF_5:
                case CartType.P_ZY_4:
                // P_ZF_5 and P_ZY_4 share the default branch, as does PartnerNormal, which has no
                // case of its own here.
                default:
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * bulletSpeed * scaleRate * Time.deltaTime, transform.localPosition.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, tCartType);
                    break;
                case CartType.PlayerLasThin:
                    //当线拉长的时候再 // 计算角度 
                    float angle = (-Mathf.Atan((enemyTran.x - transform.parent.position.x) / (enemyTran.y - transform.parent.position.y))) * 180 / Mathf.PI;
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
                    // The y scale is half the parent-to-target distance and the beam sits at their
                    // midpoint, so a sprite two units tall at scale 1 spans the gap. Example:
                    // parent (0,0), target (0,4) gives angle 0, y scale 2, position (0,2).
                    transform.localScale = new Vector3(transform.localScale.x, Vector3.Distance(enemyTran, transform.parent.position) / 2, transform.localScale.z);
                    transform.position = new Vector3(((enemyTran.x + transform.parent.position.x) / 2), ((enemyTran.y + transform.parent.position.y) / 2), transform.position.z);
                    // The beam is rebuilt every frame from the parent's current position, so it
                    // follows the parent until IsActive retires it.
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, CartType.PlayerLasThin);
                    break;
                case CartType.PartnerLasThin:
                    //当线拉长的时候再 // 计算角度 
                    angle = (-Mathf.Atan((enemyTran.x - transform.parent.position.x) / (enemyTran.y - transform.parent.position.y))) * 180 / Mathf.PI;
                    transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
                    transform.localScale = new Vector3(transform.localScale.x, Vector3.Distance(enemyTran, transform.parent.position) / 2, transform.localScale.z);
                    transform.position = new Vector3(((enemyTran.x + transform.parent.position.x) / 2), ((enemyTran.y + transform.parent.position.y) / 2), transform.position.z);
                    if (IsActive() == false)
                        CartsManager.Instance.ReturCartridge(gameObject, CartType.PartnerLasThin);
                    break;
                case CartType.PlayerLasWide:
                    // Moves along its facing at scaleRate units per second, without bulletSpeed,
                    // while growing in y.
                    transform.localPosition = new Vector3(transform.localPosition.x - (Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * scaleRate * Time.deltaTime,
                                                                transform.localPosition.y + (Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.PI * 2 / 360)) * scaleRate * Time.deltaTime, transform.localPosition.z);
                    transform.localScale = new Vector3(transform.localScale.x,transform.localScale.y+scaleRate*Time.deltaTime/scaleTime, transform.localScale.z);
                    if (IsActive() == false)
                    {
                        float fadeTime = 1f;
                        // Once spent, it pauses fadeDelay and then narrows in x for about 0.2 seconds
                        // before being pooled. The width is multiplied by a shrinking factor every
                        // frame, so it collapses quickly, not linearly.
                        yield return new WaitForSeconds(fadeDelay);
                        // The fade runs inside UpdateTran, so the outer loop is held until it
                        // ends; isActive is already false, so the loop stops right after the
                        // return.
                        while(fadeTime>0.8f)
                        {
                            fadeTime -= Time.deltaTime;
                            // Example at deltaTime 0.02: the width is multiplied by 0.98, then
                            // 0.96, then 0.94, and so on.
                            transform.localScale = new Vector3(transform.localScale.x*fadeTime, transform.localScale.y, transform.localScale.z);
                            yield return 0;
                        }
                        CartsManager.Instance.ReturCartridge(gameObject, CartType.PlayerLasWide);
                    }
                    break;
            }
		}
	}

    /// <summary>
    /// Returns false once on expiry; in that call it clears isCollided, so the pooled shot starts
    /// unhit, and sets isActive false to end the UpdateTran loop. It runs once per frame after the
    /// move.
    /// </summary>
    bool IsActive()
    {
		switch (tCartType)
		{
			//处理子弹，移动弹药都是一样的，只是销毁时取不同的处理（播放对应效果）
            case CartType.PlayerNormal:
			case CartType.PartnerNormal:
			case CartType.PartnerOne:
			case CartType.PlayerCrazy:
			case CartType.PartnerTwo:
			case CartType.PartnerThree:
			case CartType.PartnerFour:
			case CartType.P_ZF_1:
			case CartType.P_ZF_2:
			case CartType.P_ZF_3:
			case CartType.P_ZF_4:
			case CartType.P_MC_1:
			case CartType.P_MC_2:
			case CartType.P_MC_3:
			case CartType.P_ZY_1:
			case CartType.P_ZY_2:
			case CartType.P_MC_4:
			case CartType.P_MC_5:
			case CartType.P_ZF_5:
			case CartType.P_ZY_3:
			case CartType.P_HZ_1:
			case CartType.P_HZ_2:
			case CartType.P_HZ_3:
			case CartType.P_ZY_4:
				// Expires on a hit or once the world position leaves the ConstManager box, with
				// outMinY/outMaxY in y and limitMin/limitMax in x.
				if (isCollided || transform.position.y > ConstManager.outMaxY || transform.position.y < ConstManager.outMinY || transform.position.x < ConstManager.limitMin || transform.position.x > ConstManager.limitMax)
                {
                    isCollided = false;
                    isActive = false;
                    return false;
                }
                return true;
			case CartType.P_GY_1:
			case CartType.P_GY_2:
				// Same box, but capped at TopSlime, inclusive, instead of outMaxY.
				if (isCollided || transform.position.y >=TopSlime || transform.position.y < ConstManager.outMinY || transform.position.x < ConstManager.limitMin || transform.position.x > ConstManager.limitMax)
				{
					isCollided = false;
					isActive = false;
					return false;
				}
				return true;
            case CartType.PlayerLasThin:
            case CartType.PartnerLasThin:
                // Counts calls rather than time: laserChecks 0 through 5 pass, each adding one, so
                // the seventh call, at 6, expires the beam unless a hit ends it sooner.
                if(isCollided || laserChecks>5)
                {
                    isCollided = false;
                    isActive = false;
                    return false;
                }
                laserChecks++;
                return true;
			case CartType.PlayerLasWide:
				// Tests the sum of world and local position against the edge limits rather than
				// the world position alone.
				if (isCollided || transform.position.y + transform.localPosition.y > ConstManager.edgeMaxY || transform.position.y + transform.localPosition.y < ConstManager.edgeMinY || transform.position.x + transform.localPosition.x < ConstManager.edgeMinX || transform.position.x + transform.localPosition.x > ConstManager.edgeMaxX)
				{
					isCollided = false;
					isActive = false;
					return false;
				}
				return true;
			// Types not listed never expire here, so only StopMoving halts them.
			default:
				return true;
		}
		
	}

	/// <summary>
	/// Spawns the hit effect that matches the shot type at z -5, so it draws in front. The MC
	/// effects carry the shot's damage so the explosion itself can deal damage.
	/// </summary>
	void BeCollided()
	{   
		//碰撞检测
		switch (tCartType)
		{
			case CartType.PlayerCrazy:
			case CartType.P_ZF_1:
			case CartType.P_ZF_2:
			case CartType.P_ZF_3:
			case CartType.P_ZF_4:
			case CartType.P_ZY_1:
			case CartType.P_ZY_2:
			case CartType.P_MC_4:
			case CartType.P_MC_5:
			case CartType.P_ZF_5:
			case CartType.P_ZY_3:
			case CartType.P_HZ_1:
			case CartType.P_HZ_2:
			case CartType.P_HZ_3:
			case CartType.P_GY_1:
			case CartType.P_GY_2:
				GameObject go = EffectsManager.tThis.GetEffect(EffectType.Bomb);
				go.transform.position = new Vector3(transform.position.x, transform.position.y, -5f);
				go.SetActive(true);
				break;
            case CartType.PartnerOne:
			case CartType.PartnerTwo:
			case CartType.PartnerThree:
			case CartType.PartnerFour:
				go = EffectsManager.tThis.GetEffect(EffectType.BombPartner);
				go.transform.position = new Vector3(transform.position.x, transform.position.y, -5f);
				go.SetActive(true);
				break;
			case CartType.P_MC_1:
			case CartType.P_MC_2:
				go = EffectsManager.tThis.GetEffect(EffectType.MCBomb_1);
				go.transform.position = new Vector3(transform.position.x, transform.position.y, -5f);
				go.GetComponent<Effect>().damage = damage;
				go.SetActive(true);
				break;
			case CartType.P_MC_3:
				go = EffectsManager.tThis.GetEffect(EffectType.MCBomb_2);
				go.transform.position = new Vector3(transform.position.x, transform.position.y, -5f);
				go.GetComponent<Effect>().damage = damage;
				go.SetActive(true);
				break;
			default:
				break;

		}

		// Only single-hit shots are flagged, and the flag is read by the next IsActive call, so
		// the shot is retired at its next UpdateTran step; other attack types pass through and end
		// by bounds or frame count.
		if (tCartAttType == CartAttType.BodyHarmOnce)
		{
			isCollided = true;
		}
	}
}
