/*
 * Animates a pair of drills held in two hands. ZuanBeReady slides both drills from beginPos to
 * endPos. ZuanAttack detaches them under CartsManager's transform and drops them for a fixed
 * number of frames, then puts them back on the hands. isMoving makes a repeated ready call do
 * nothing until an attack finishes. isMoveDown makes a ready call wait while the drills are
 * falling. OnEnable puts both drills back at the start position.
 */
using System.Collections;
using UnityEngine;

public class ZuanContr : MonoBehaviour
{
    private Vector3 beginPos = new Vector3(0.0f, 0.65f, -0.1f);
    private Vector3 endPos = new Vector3(0.0f, -0.4f, -0.1f);
    public Transform zuan_L;
    public Transform zuan_R;
    public Transform hand_L;
    public Transform hand_R;
    public float speed;
    private bool isMoving;
    private bool isMoveDown;

    private void OnEnable()
    {
        this.zuan_L.localPosition = this.beginPos;
        this.zuan_R.localPosition = this.beginPos;
    }

    /// <summary>
    /// Reparents the drills if the object is disabled mid-fall, so the next enable starts with them
    /// on the hands; the stopped sequences no longer count as running.
    /// </summary>
    private void OnDisable()
    {
        this.isMoving = false;
        this.isMoveDown = false;
        if (this.zuan_L.parent != this.hand_L)
        {
            this.zuan_L.parent = this.hand_L;
            this.zuan_L.localRotation = Quaternion.identity;
            this.zuan_R.parent = this.hand_R;
            this.zuan_R.localRotation = Quaternion.identity;
        }
    }

    private IEnumerator ZuanBeReady()
    {
        // isMoving is cleared only when ZuanAttack finishes or on disable, so a ready call made
        // before then returns at once.
        if (this.isMoving)
            yield break;
        this.isMoving = true;
        while (this.isMoveDown)
            yield return 0;
        // step*0.1 runs 0, 0.1 … 1.0, so the eleventh step lands exactly on endPos, about 0.55 s
        // in total.
        for (int step = 0; step < 11; step++)
        {
            this.zuan_L.localPosition = Vector3.Lerp(this.beginPos, this.endPos, step * 0.1f);
            this.zuan_R.localPosition = Vector3.Lerp(this.beginPos, this.endPos, step * 0.1f);
            yield return new WaitForSeconds(0.05f);
        }
    }

    private IEnumerator ZuanAttack()
    {
        this.isMoveDown = true;
        // Moving the drills to another parent lets them fall in world space, free of hand motion;
        // the rotation is reset to match the new parent.
        this.zuan_L.parent = CartsManager.Instance.transform;
        this.zuan_L.localRotation = Quaternion.identity;
        this.zuan_R.parent = CartsManager.Instance.transform;
        this.zuan_R.localRotation = Quaternion.identity;
        // Runs for 180 frames, so the fall distance is speed times the sum of those frames'
        // deltaTime, not a fixed length.
        for (int frame = 0; frame < 180; frame++)
        {
            this.zuan_L.position += new Vector3(0f, -1f * this.speed * Time.deltaTime, 0f);
            this.zuan_R.position += new Vector3(0f, -1f * this.speed * Time.deltaTime, 0f);
            yield return 0;
        }
        // Setting parent keeps the world position, so the drills sit where they fell relative to
        // the hands until OnEnable or ZuanBeReady moves them.
        this.zuan_L.parent = this.hand_L;
        this.zuan_L.localRotation = Quaternion.identity;
        this.zuan_R.parent = this.hand_R;
        this.zuan_R.localRotation = Quaternion.identity;
        this.isMoveDown = false;
        this.isMoving = false;
    }
}
