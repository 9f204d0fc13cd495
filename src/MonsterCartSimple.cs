/*
 * Moves a pooled projectile frame by frame in the UpdateTran coroutine, which Moving starts. Once
 * delayTime has run out, the coroutine starts the speed and scale phase coroutines a single time.
 * It then moves the cart by moveType: straight along its z rotation, along a curve whose turn
 * decays, sweeping between minAngle and maxAngle, or along a circle. An optional addVelocity drift
 * is added on top. At the end of each frame, IsActive checks the collision flag and the screen
 * bounds; on failure it clears isRunning, and the cart is handed back to CartsManager, so the loop
 * ends. BeCollided only raises the flag, so a hit takes effect at the next frame's check.
 */
using System.Collections;
using UnityEngine;

public class MonsterCartSimple : MonoBehaviour
{
    public float speed;
    private bool isCollided;
    public bool isScaleChange;
    public bool isAddVelocity;
    public Vector3 addVelocity;
    public int damage;
    public CartType cartType;
    public CartSpeedPro[] speedProps;
    public CartScalePro[] scaleProps;
    public MonsCartMoveType moveType;
    public float arc;
    public float arcDamping;
    public float delayTime;
    public float returnRotateSpeed;
    public float circleAngle;
    public float maxAngle;
    public float minAngle;
    public float returnTime;
    public float cartParam;
    public tk2dSprite cartSprite;
    /// <summary>
    /// Multiplier applied to speed both in straight movement and in circle progress.
    /// </summary>
    public float speedRate = 1f;
    /// <summary>
    /// Growth per second used by ScaleChange when no scaleProps are set.
    /// </summary>
    private float scaleRecoverSpeed = 0.2f;
    /// <summary>
    /// IsActive clears this when the cart leaves play, so a reused cart must have it set to true
    /// again before Moving, or UpdateTran exits at once.
    /// </summary>
    public bool isRunning = true;
    /// <summary>
    /// Sweep direction for ArcReturn; it is not reset here, so a reused cart keeps its last
    /// direction unless the spawner resets it.
    /// </summary>
    public bool isRotatingForward = true;

    public void Moving()
    {
        // Started by name so that StopMoving can stop it with StopCoroutine(string), which only
        // stops coroutines started by name.
        this.StartCoroutine("UpdateTran");
        if (this.cartType == CartType.MonsCartBomb)
            this.SendMessage("StartBomb", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Freezes the cart's travel while UpdateTran keeps running its bounds check; addVelocity drift
    /// still applies, and in ArcReturn mode the cart keeps turning.
    /// </summary>
    private void DontMoving()
    {
        this.StopCoroutine("SpeedChange");
        this.StopCoroutine("ScaleChange");
        this.speed = 0f;
    }

    /// <summary>
    /// Halts all motion without clearing isRunning or returning the cart to the pool.
    /// </summary>
    public void StopMoving()
    {
        this.StopCoroutine("UpdateTran");
        this.StopCoroutine("SpeedChange");
        this.StopCoroutine("ScaleChange");
    }

    private IEnumerator UpdateTran()
    {
        bool started = false;
        float circleProgress = 0f;
        // Start position and rotation are captured once and used only by the circle mode, so the
        // circle is anchored where this coroutine began.
        Vector3 startPosition = this.transform.localPosition;
        Matrix4x4 rotationMatrix = Matrix4x4.TRS(Vector3.zero, this.transform.rotation, Vector3.one);
        float rotateSpeed = this.returnRotateSpeed;
        while (this.isRunning)
        {
            if (this.delayTime > 0f)
            {
                // Counts the field itself down, so a reused cart has no delay left unless
                // delayTime is set again.
                this.delayTime -= Time.deltaTime;
            }
            else
            {
                // Latches so that the speed and scale coroutines are launched only on the first
                // frame after the delay.
                if (!started)
                {
                    started = true;
                    if (this.speedProps != null)
                        this.StartCoroutine("SpeedChange");
                    if (this.isScaleChange)
                        this.StartCoroutine("ScaleChange");
                }
                switch (this.moveType)
                {
                    case MonsCartMoveType.Line:
                        this.MoveAlongRotation();
                        break;
                    case MonsCartMoveType.ArcChange:
                        this.MoveAlongRotation();
                        // Adds arc degrees each frame; arc then shrinks by the fraction
                        // arcDamping*deltaTime, e.g. arcDamping 2 at 0.02 s cuts it by 4% per
                        // frame, until |arc| is no more than 0.01.
                        this.transform.rotation = Quaternion.Euler(0f, 0f, this.transform.rotation.eulerAngles.z + this.arc);
                        if (Mathf.Abs(this.arc) > 0.01)
                            this.arc *= 1f - this.arcDamping * Time.deltaTime;
                        break;
                    case MonsCartMoveType.ArcReturn:
                        this.MoveAlongRotation();
                        // eulerAngles.z is read in [0, 360), so minAngle and maxAngle must lie in
                        // that range, e.g. 150 and 210 sweep around straight down; the direction
                        // flips only on crossing a bound.
                        if (this.transform.rotation.eulerAngles.z <= this.minAngle && !this.isRotatingForward)
                            this.isRotatingForward = true;
                        if (this.transform.rotation.eulerAngles.z >= this.maxAngle && this.isRotatingForward)
                            this.isRotatingForward = false;
                        if (this.isRotatingForward)
                            this.transform.rotation = Quaternion.Euler(0f, 0f, this.transform.rotation.eulerAngles.z + rotateSpeed * Time.deltaTime);
                        else
                            this.transform.rotation = Quaternion.Euler(0f, 0f, this.transform.rotation.eulerAngles.z - rotateSpeed * Time.deltaTime);
                        break;
                    // Covers every moveType other than the three above.
                    default:
                        // Progress is the angle in radians, found as distance travelled divided by
                        // the radius arc, so arc must be nonzero; the point (sin t·r, (1−cos t)·r)
                        // starts at the origin heading +x, e.g. r=2 and t=π gives (0,4), half a
                        // circle, and it is then rotated by the start rotation and offset by
                        // startPosition.
                        circleProgress = circleProgress + this.speedRate * this.speed * Time.deltaTime / this.arc;
                        this.transform.localPosition = rotationMatrix.MultiplyPoint3x4(new Vector3(Mathf.Sin(circleProgress) * this.arc, (1f - Mathf.Cos(circleProgress)) * this.arc, 0f)) + startPosition;
                        break;
                }
            }
            if (this.isAddVelocity)
            {
                // Drift applies even while the delay is still running; z is left unchanged.
                this.transform.localPosition = new Vector3(this.transform.localPosition.x + this.addVelocity.x * Time.deltaTime, this.transform.localPosition.y + this.addVelocity.y * Time.deltaTime, this.transform.localPosition.z);
            }
            // IsActive has already cleared isRunning, so the loop ends after this yield.
            if (!this.IsActive())
                CartsManager.Instance.ReturCartridge(this.gameObject, this.cartType);
            yield return 0;
        }
    }

    private void MoveAlongRotation()
    {
        // Converts degrees to radians (2π/360); a z of 0 moves the cart toward +y, 90 toward −x,
        // and 180 toward −y.
        float radian = this.transform.rotation.eulerAngles.z * 6.2831855f / 360f;
        this.transform.localPosition = new Vector3(
            this.transform.localPosition.x - Mathf.Sin(radian) * this.speed * this.speedRate * Time.deltaTime,
            this.transform.localPosition.y + Mathf.Cos(radian) * this.speed * this.speedRate * Time.deltaTime,
            this.transform.localPosition.z);
    }

    /// <summary>
    /// MonsNormal7 is checked against the edge bounds and every other type against the out/limit
    /// bounds; the collision flag is cleared on exit so a reused cart starts without a pending hit.
    /// </summary>
    private bool IsActive()
    {
        if (this.cartType != CartType.MonsNormal7)
        {
            if (this.isCollided || this.transform.position.y > ConstManager.outMaxY || this.transform.position.y < ConstManager.outMinY || this.transform.position.x < ConstManager.limitMin || this.transform.position.x > ConstManager.limitMax)
            {
                this.isCollided = false;
                this.isRunning = false;
                return false;
            }
            return true;
        }
        if (this.isCollided || this.transform.position.y > ConstManager.edgeMaxY || this.transform.position.y < ConstManager.edgeMinY || this.transform.position.x < ConstManager.edgeMinX || this.transform.position.x > ConstManager.edgeMaxX)
        {
            this.isCollided = false;
            this.isRunning = false;
            return false;
        }
        return true;
    }

    private void BeCollided()
    {
        this.isCollided = true;
        // Only MonsNormal6, MonsNormal5 and Stone spawn the death effect, placed at the cart's x,y
        // with z fixed at −5.
        if (this.cartType == CartType.MonsNormal6 || this.cartType == CartType.MonsNormal5 || this.cartType == CartType.Stone)
        {
            GameObject deadEffect = EffectsManager.tThis.GetEffect(EffectType.MonsterDead);
            deadEffect.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, -5f);
            deadEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Each phase sets speed to startSpeed, then adds speedStep after every interval until duration
    /// is used up, e.g. duration 0.2 and interval 0.05 give 4 steps; interval must be positive, and
    /// the last phase's final speed stays in place.
    /// </summary>
    private IEnumerator SpeedChange()
    {
        int count = this.speedProps.Length;
        for (int index = 0; index < count; index++)
        {
            this.speed = this.speedProps[index].startSpeed;
            float remainTime = this.speedProps[index].duration;
            while (remainTime > 0f)
            {
                yield return new WaitForSeconds(this.speedProps[index].interval);
                remainTime = remainTime - this.speedProps[index].interval;
                if (this.speedProps[index].speedStep != 0f)
                    this.speed += this.speedProps[index].speedStep;
            }
        }
    }

    /// <summary>
    /// Grows x and y together by scaleSpeed per second until x is within 0.005 of targetScale;
    /// scaleSpeed must move x toward the target, with a per-frame step small enough to land inside
    /// that window.
    /// </summary>
    private IEnumerator ScaleChange()
    {
        if (this.scaleProps != null)
        {
            int count = this.scaleProps.Length;
            for (int index = 0; index < count; index++)
            {
                while (Mathf.Abs(this.transform.localScale.x - this.scaleProps[index].targetScale) > 0.005f)
                {
                    yield return 0;
                    this.transform.localScale = new Vector3(this.transform.localScale.x + this.scaleProps[index].scaleSpeed * Time.deltaTime, this.transform.localScale.y + this.scaleProps[index].scaleSpeed * Time.deltaTime, this.transform.localScale.z);
                }
            }
        }
        else
        {
            // Without scaleProps, the cart grows back toward 1 at scaleRecoverSpeed; the step is
            // always positive, so this only converges from below 1.
            while (Mathf.Abs(this.transform.localScale.x - 1f) > 0.005f)
            {
                yield return 0;
                this.transform.localScale = new Vector3(this.transform.localScale.x + this.scaleRecoverSpeed * Time.deltaTime, this.transform.localScale.y + this.scaleRecoverSpeed * Time.deltaTime, this.transform.localScale.z);
            }
        }
    }
}
