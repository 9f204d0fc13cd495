/*
 * Fires pooled bullets from this object's position in a timed loop until the game controller goes
 * inactive. StartEmit turns a level value into a bullet speed and a shot interval, then starts the
 * EmitCart coroutine. StopEmit stops that coroutine by name. Each pass of the loop takes a cart
 * from CartsManager's pool and sets it up according to tCartType. It then aims the cart according
 * to tCartEmitType and waits according to tCartSpanType. Partner cart types take their damage from
 * a PartnerController two levels up the hierarchy, so those emitters must sit at that depth.
 */
using UnityEngine;
using System.Collections;

public class CartEmitter : MonoBehaviour {
	/// <summary>
	/// Speed handed to each cart; StartEmit sets it to half of nor times speedRatio.
	/// </summary>
	public float speedRate;
	/// <summary>
	/// Scales both bullet speed and firing rate for this emitter, since StartEmit multiplies nor by
	/// it in both formulas.
	/// </summary>
	public float speedRatio = 1.0f;
	/// <summary>
	/// Multiplies the controller's damage for the player cart types, P_GY types included.
	/// </summary>
	public float attackRatio = 1.0f;
	/// <summary>
	/// Delay in seconds before the first shot of each EmitCart run.
	/// </summary>
	public float timeWait;
	public CartType tCartType;
	public float cartScal;

	public CartEmitType tCartEmitType;
	public ArcType tArcType;
	/// <summary>
	/// Seconds between shots; the loop reads it on every pass, so a change from
	/// CartEmitterManager.ChangeLevel applies from the next wait.
	/// </summary>
	public float timeSpan = 1.0f;
	/// <summary>
	/// Holds the most recent aim point chosen by the ToTarget branch.
	/// </summary>
	public Vector3 tarTrans;
	private Transform tContainer;



	/// <summary>
	/// Extra pause after every spanCount PartnerTwo shots; count tracks the shots in the current
	/// burst.
	/// </summary>
	public float timeRound;
    public int spanCount;
    private int count;

	/// <summary>
	/// Last random factor drawn for the Quite span type.
	/// </summary>
	private float span;
    public CartSpanType tCartSpanType;

    public bool isShake;
    /// <summary>
    /// Position offsets cycled through one per shot when isShake is set.
    /// </summary>
    public Vector3[] shakeVec;
    public int shakeIndex;

    public GameObject gyAttack;
    /// <summary>
    /// Added to the emitter's y to give a P_GY cart its TopSlime value.
    /// </summary>
    public float gyLength;

    public void StartEmit(float nor) {
        // Example: nor 2 and speedRatio 1 give speedRate 1 and timeSpan 0.4, which becomes 0.2 for
        // P_ZY, about 0.267 for PartnerTwo and about 0.133 for P_GY.
        speedRate = nor * speedRatio / 2.0f ;
        timeSpan = 0.8f / (nor * speedRatio);
        if(tCartType == CartType.P_ZY_1 || tCartType == CartType.P_ZY_2 || tCartType == CartType.P_ZY_3)
            timeSpan /= 2f;
        if(tCartType == CartType.PartnerTwo)
            timeSpan /= 1.5f;
        if(tCartType == CartType.P_GY_1 || tCartType == CartType.P_GY_2)
            timeSpan /= 3f;
		// The container is looked up on every start, so CartsManager.Instance must exist before any
		// emitter starts.
		tContainer = CartsManager.Instance.transform;
		count = 0;
		// Started by name so that StopEmit can stop it with the same string.
		StartCoroutine("EmitCart");
        if (gyAttack != null)
        {
            gyAttack.SetActive(true);
        }
    }
    public void StopEmit() {
        StopCoroutine("EmitCart");
        if (gyAttack != null)
        {
            gyAttack.SetActive(false);
        }
    }

    IEnumerator EmitCart() {

        yield return new WaitForSeconds(timeWait);
        int shakeLength = 0;
        // The offset count is read once per run, so resizing shakeVec while the loop runs is not
        // picked up.
        if (isShake)
        {
            shakeLength = shakeVec.Length;
        }
        while (Controller.Instance.isActive)
        {
            // The index moves before the shot is placed, so with three offsets and shakeIndex 0
            // the shots use offsets 1, 2, 0, 1 and so on.
            if (isShake) {
                shakeIndex++;
                shakeIndex %= shakeLength;
            }
            GameObject go = CartsManager.Instance.GetCart(tCartType);
            switch (tCartType) {
                case CartType.PlayerNormal:
                case CartType.PlayerCrazy:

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
                    // Player and P_ZF/P_MC/P_ZY/P_HZ carts go under the shared container at the
                    // emitter's world position, are scaled by cartScal and may be offset by the
                    // current shake vector.
                    go.transform.parent = tContainer;
				    go.transform.localScale = new Vector3(1f*cartScal, 1f*cartScal,1);
				    go.transform.localPosition = this.transform.position;
                    if (isShake) 
                    {
                        go.transform.localPosition += shakeVec[shakeIndex];
                    }
				    go.SetActive(true);
				    CartNormal cartNormal = go.GetComponent<CartNormal> ();
				    cartNormal.bulletSpeed = speedRate;
				    cartNormal.isActive = true;
				    // Example: tDamage 10 and attackRatio 1.3 give 13 damage.
				    cartNormal.damage = Mathf.RoundToInt(Controller.Instance.tDamage * attackRatio);
				    cartNormal.Moving ();
				    break;

                case CartType.P_GY_1:
                case CartType.P_GY_2:
                    go.transform.parent = tContainer;
				    go.transform.localScale = new Vector3(1f*cartScal, 1f*cartScal,1);
				    go.transform.localPosition = this.transform.position;
                    if (isShake) 
                    {
                        go.transform.localPosition += shakeVec[shakeIndex];
                    }
				    go.SetActive(true);
				    CartNormal cartNormalgy = go.GetComponent<CartNormal> ();
				    cartNormalgy.bulletSpeed = speedRate;
				    cartNormalgy.isActive = true;
				    cartNormalgy.damage = Mathf.RoundToInt(Controller.Instance.tDamage * attackRatio);
                    // TopSlime is fixed at the moment of firing from the emitter's current height,
                    // so it does not follow the emitter afterwards.
                    cartNormalgy.TopSlime = this.transform.position.y + gyLength;
				    cartNormalgy.Moving ();
				    break; 

                case CartType.PartnerOne:
				    go.transform.parent = tContainer;
				    go.transform.localScale = Vector3.one;
				    go.transform.localPosition = this.transform.position;
				    go.SetActive(true);
				    CartNormal cartNormal1 = go.GetComponent<CartNormal> ();
				    cartNormal1.bulletSpeed = speedRate;
				    cartNormal1.isActive = true;
				    // Damage comes from the PartnerController on the grandparent, and its
				    // emitEffect is switched on with each shot.
				    cartNormal1.damage = transform.parent.parent.GetComponent<PartnerController> ().tDamage;;
				    transform.parent.parent.GetComponent<PartnerController> ().emitEffect.SetActive (true);
				    cartNormal1.Moving ();
				    break;
                case CartType.PartnerTwo:
				    go.transform.parent = tContainer;
				    go.transform.localScale = Vector3.one;
				    go.transform.localPosition = this.transform.position;
				    go.SetActive(true);
				    go.GetComponent<CartNormal> ().bulletSpeed = speedRate;
				    go.GetComponent<CartNormal> ().isActive = true;
				    go.GetComponent<CartNormal> ().damage = transform.parent.parent.GetComponent<PartnerController> ().tDamage;
				    transform.parent.parent.GetComponent<PartnerController> ().emitEffect.SetActive (true);
				    go.GetComponent<CartNormal> ().Moving ();
				    // After spanCount shots the loop pauses timeRound and then still waits the
				    // normal span below. Example: spanCount 3 gives three shots, then timeRound
				    // plus timeSpan.
				    count++;
				    if (count >= spanCount) {
					    yield return new WaitForSeconds (timeRound);
					    count = 0;

				    }
				    break;
                case CartType.PartnerFour:
				    
				    go.transform.parent = tContainer;
				    go.transform.localScale = Vector3.one;
				    go.transform.localPosition = this.transform.position;
				    go.SetActive(true);
				    CartNormal cartnormal = go.GetComponent<CartNormal> ();
				    // This type uses a fixed speed of 3 instead of speedRate.
				    cartnormal.bulletSpeed = 3;
				    cartnormal.isActive = true;
				    // mspeed1 is -1 when tArcType is the enum's zero value and 1 for any other
				    // value.
				    if (tArcType == default(ArcType))
                    {
					    cartnormal.mspeed1 = - 1.0f;
				    } else {
					    cartnormal.mspeed1 = 1.0f;
				    }
				    cartnormal.damage = transform.parent.parent.GetComponent<PartnerController> ().tDamage;;
				    transform.parent.parent.GetComponent<PartnerController> ().emitEffect.SetActive (true);
				    cartnormal.Moving ();
				    break;
                case CartType.PlayerLasThin:
				    go.transform.parent = tContainer;
				    // The laser starts with zero height and is placed at the emitter's world
				    // position under the container.
				    go.transform.localScale = new Vector3 (1, 0, 1);
				    go.transform.position = this.transform.position;
				    go.SetActive(true);
				    go.GetComponent<CartNormal> ().bulletSpeed = speedRate;
				    go.GetComponent<CartNormal> ().isActive = true;
				    go.GetComponent<CartNormal> ().damage = Controller.Instance.tDamage;
				    go.GetComponent<CartNormal> ().Moving ();
				    break;

                case CartType.PlayerLasWide:
				    // Parented to the emitter itself at its local origin, so this laser moves with
				    // the emitter.
				    go.transform.parent = transform;
				    go.transform.localScale = new Vector3 (3, 0, 1);
				    go.transform.localPosition = Vector3.zero;
				    go.SetActive(true);
				    go.GetComponent<CartNormal> ().bulletSpeed = speedRate;
				    go.GetComponent<CartNormal> ().isActive = true;
				    go.GetComponent<CartNormal> ().damage = Controller.Instance.tDamage;
				    go.GetComponent<CartNormal> ().Moving ();
				    break;
                case CartType.PartnerNormal:
                go.transform.parent = tContainer;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = this.transform.position;
				    go.SetActive(true);
				CartNormal cartPartner2 = go.GetComponent<CartNormal> ();
				cartPartner2.bulletSpeed = speedRate;
				cartPartner2.isActive = true;
				cartPartner2.damage = transform.parent.parent.GetComponent<PartnerController> ().tDamage;
				cartPartner2.Moving ();
                transform.parent.parent.GetComponent<PartnerController> ().emitEffect.SetActive (true);
                    break;
                case CartType.PartnerLasThin:
				    go.transform.parent = transform;
				    go.transform.localScale = new Vector3 (1, 0, 1);
				    go.transform.localPosition = Vector3.zero;
				    go.SetActive(true);
				    go.GetComponent<CartNormal> ().bulletSpeed = speedRate;
				    go.GetComponent<CartNormal> ().isActive = true;
				    go.GetComponent<CartNormal> ().damage = transform.parent.parent.GetComponent<PartnerController> ().tDamage;
				    go.GetComponent<CartNormal> ().Moving ();
				    transform.parent.parent.GetComponent<PartnerController> ().emitEffect.SetActive (true);
                    break;
                default:
				    // Any other type is parented to the emitter and started without speed or
				    // damage being set here, and without being activated.
				    go.transform.parent = transform;
				    go.transform.localScale = new Vector3 (3, 0, 1);
				    go.transform.localPosition = Vector3.zero;
				    CartNormal cartpartner22 = go.GetComponent<CartNormal> ();
				    cartpartner22.isActive = true;
				    cartpartner22.Moving ();
                    break;
		    }
		
		    switch (tCartEmitType) {
		    case CartEmitType.StraightUp:

			    // Copies the emitter's world rotation as the cart's local rotation.
			    go.transform.localRotation = this.transform.rotation;
			    break;
		    case CartEmitType.ToTarget:
			    bool found = false;
                // Aims at the first child of the first team that has any children; the break stops
                // the search there.
                foreach (MonsterTeamContr team in MonsterManager.instance.teamControls)
                {
				    if (team.transform.childCount > 0) {
					    tarTrans = team.transform.GetChild (0).position;
					    found = true;
				    }
				    if (found)
					    break;
			    }
			    if (!found) {
				    // With no monsters present, aims at a fixed point at the emitter's x.
				    tarTrans = new Vector3 (this.transform.position.x, 1.0f, -4.4f);
			    }
                // Tilts by the angle from vertical, in degrees. Example: a target 1 to the right
                // and 1 above gives 45, so z is -45; a target below turns the shot past 90.
                float ziTheta = -Mathf.Atan2((tarTrans.x - this.transform.position.x), (tarTrans.y - this.transform.position.y)) *180.0f/ Mathf.PI;
			    go.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, ziTheta));
			    // The cart also receives the aim point itself, along with the rotation.
			    go.GetComponent<CartNormal> ().enemyTran = tarTrans;
			    break;
		    }
		switch (tCartSpanType)
        {
		case CartSpanType.Normal:
			yield return new WaitForSeconds (timeSpan);
			break;
		case CartSpanType.Quite:
			// Example: timeSpan 0.4 gives a wait anywhere from 0.2 to 0.6 seconds.
			span = Random.Range (0.5f, 1.5f);
			yield return new WaitForSeconds (timeSpan * span);
			break;
		}

            
        }
        // Reached only once Controller.Instance.isActive is false.
        yield return 0;
    }


}
