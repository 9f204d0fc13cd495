/*
 * Fires enemy projectiles from pooled objects, in rounds, while the owning monster, boss or
 * obstacle still has HP. InitParent builds a one-pattern default when cartsTrans is null and finds
 * the owner three transforms up. EmitCart then loops: it plays the attack animation, optionally
 * computes a rotation sweep, fires cartCountOfRound shots and waits roundTimeSpan. Each shot
 * spawns every CartTrans of the current pattern, stepping through the patterns by emitIndex. Each
 * spawned cart gets damage, speed, a rotation mode, optional extra velocity and a movement mode
 * before Moving() starts it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Monster cart emitter.
/// </summary>
public class MonsterCartEmitter : MonoBehaviour
{
	public float speedRate;

	public float cartTimeSpan = 1;
	public float roundTimeSpan = 1;

	public int cartCountOfRound = 1;

	public float delay;
	public float bossDelay;

	/// <summary>
	/// Angle step in degrees between shots of one round in Change mode. For example, origin z 0,
	/// final z 90 and 4 shots give a step of 30, so the shots go out at 0, 30, 60 and 90.
	/// </summary>
	public float cha;

	public CartType tCartType;
	public CartEmitType tCartEmitType;
	public MonsCartMoveType tMonsCartMoveType;

	public float arcRadius;
	public float increRadius;

	public bool isOffset = false;
	public Vector3 offsetSpeed;

	public MonsCartAngleType angleType;

	public Vector3 origiAngle;
	public Vector3 finalAngle;

	/// <summary>
	/// Current sweep rotation about z. It is added to each cart's rotation and used to build
	/// matriChange. EmitCart resets it to zero at every start.
	/// </summary>
	public Vector3 changeAngel = Vector3.zero;
	/// <summary>
	/// origiAngles and finalAngles are paired by index. indexCount picks the pair for each round
	/// and wraps to 0 after the last pair.
	/// </summary>
	public Vector3[] origiAngles;
	public Vector3[] finalAngles;
	public int indexCount;

	/// <summary>
	/// beginCall and endCall are method names sent to the owner three levels up at the start and
	/// end of each round. An empty string skips the call.
	/// </summary>
	public string beginCall = string.Empty;
	public string endCall = string.Empty;

	public CartEmitParentType tParentType;

	public MonsterController monsterController;
	Obstacle obstacle;

	public Vector3 tarTrans;

	Transform parentTra;

	MonsterCartSimple monsterCartR;

	public GameObject emitEffect;

	public CartSpeedPro[] speedProps;

	/// <summary>
	/// Each element is one pattern: all the carts spawned together by a single shot. emitIndex
	/// picks the pattern and wraps around the list.
	/// </summary>
	public List<CartTrans[]> cartsTrans;

	public Vector3 transPos;
	public Vector3 transRot;
	public Vector3 transSca;

	/// <summary>
	/// The next pattern to fire. Only EmitCart resets it, so EmitCartOnce carries on from wherever
	/// the index was left.
	/// </summary>
	private int emitIndex = 0;
	/// <summary>
	/// A rotation-only matrix built from changeAngel. It turns each pattern offset around the
	/// emitter before the cart is placed.
	/// </summary>
	public Matrix4x4 matriChange;

	public float returnArc;
	public float returnTime;
	public float maxArc;
	public float minArc;
	public bool isInc;

	// Use this for initialization
	void Start ()
	{
		parentTra = CartsManager.Instance.transform;
	}

	/// <summary>
	/// launch cart
	/// </summary>
	public void BeginEmitCart ()
	{
		StartCoroutine ("EmitCart");
	}

	void InitParent ()
	{
		// A default pattern is built only when no patterns are set: one cart at transPos and
		// transRot with unit scale.
		if (cartsTrans == null) {
			cartsTrans = new List<CartTrans[]> ();
			CartTrans[] pattern = new CartTrans[1];
			CartTrans cartTrans = new CartTrans ();
			cartTrans.position = transPos;
			cartTrans.rotation = transRot;
			cartTrans.scale = new Vector3 (1, 1, 1);
			pattern [0] = cartTrans;

			cartsTrans.Add (pattern);
		}

		// The owner must sit exactly three levels above this emitter. The Boss type assigns
		// monsterController; every other type assigns obstacle.
		switch (tParentType) {
		case CartEmitParentType.Boss:
			monsterController = transform.parent.parent.parent.GetComponent<MonsterController> ();
			break;
		default :
			obstacle = transform.parent.parent.parent.GetComponent<Obstacle> ();
			break;
		}
	}

	bool IsActive ()
	{

		// Monster and Boss types check monsterController.currentHP; other types check obstacle.hp.
		// EmitCart only tests this between rounds, so a round in progress finishes.
		switch (tParentType) {
		case CartEmitParentType.Monster:
		case CartEmitParentType.Boss:
			return monsterController.currentHP > 0;
		default:
			return obstacle.hp > 0;
		}
	}

	public void ShowCarts ()
	{
		// Resolves the patterns and the owner without emitting anything.
		InitParent ();
	}

	public void StopEmitCart ()
	{
		StopCoroutine ("EmitCart");
	}

	IEnumerator EmitCart ()
	{

		// Resetting these makes each start begin at the first pattern and the first angle pair
		// with no sweep.
		emitIndex = 0;
		indexCount = 0;

		cha = 0;

		changeAngel = Vector3.zero;

		InitParent ();

		// The pattern count is taken once, after InitParent has made sure the list exists.
		int count = cartsTrans.Count;

		// The initial delay runs once, before the first round only.
		yield return new WaitForSeconds (delay);//延时

		while (IsActive()) {
			//发射炮弹时，开炮动画
			if (monsterController != null && monsterController.mController != null) {
				monsterController.mController.SetBool ("attack", true);

				while (!monsterController.monsterBehavi.isAttack) {
					yield return 0;
				}
				monsterController.mController.speed = 0.5f / cartTimeSpan;
			}
			
			if (angleType == MonsCartAngleType.Change) {
				if (origiAngles.Length > 0) {
					// Wrapping indexCount makes the rounds cycle through the angle pairs.
					indexCount = indexCount % origiAngles.Length;
					// With a single shot per round the step is 0, so that shot uses the origin
					// angle.
					cha = cartCountOfRound > 1 ? (finalAngles [indexCount].z - origiAngles [indexCount].z) / (cartCountOfRound - 1) : 0;
				}
			}

			if (beginCall != string.Empty) {
				transform.parent.parent.parent.SendMessage (beginCall, SendMessageOptions.DontRequireReceiver);
			}

			// bossDelay waits after beginCall and before the round's first shot.
			if (bossDelay != 0) {
				yield return new WaitForSeconds (bossDelay);
			}


			for (int i = 0; i < cartCountOfRound; i++) {
				//发射炮弹之间的间隔
				if (emitIndex >= count) {
					emitIndex = emitIndex % count;
				}

				if (angleType == MonsCartAngleType.Change) {
					if (origiAngles.Length > 0) {//还有角度
						// Shot i points at origin z + i × step.
						changeAngel = new Vector3 (0, 0, origiAngles [indexCount].z + i * cha);
						matriChange = Matrix4x4.TRS (Vector3.zero, Quaternion.Euler (changeAngel), Vector3.one);
					}
				}


				if (emitEffect != null) {
					emitEffect.SetActive (true);
				}

				CartTrans[] carTranss = cartsTrans [emitIndex];
				int length = carTranss.Length;

				for (int a = 0; a < length; a++) {
					CartTrans carTrans = carTranss [a];

					GameObject obj = CartsManager.Instance.GetCart (tCartType);
			
					switch (tCartType) {
					case CartType.MonsNormal:
					case CartType.MonsterFire:
					case CartType.MonsNormal1:
					case CartType.MonsNormal2:
					case CartType.MonsNormal3:
					case CartType.MonsNormal4:
					case CartType.MonsNormal5:
					case CartType.MonsNormal6:
                    case CartType.MonsNormal7:
					case CartType.DZ_Weapon_L:
					case CartType.DZ_Weapon_R:
						obj.transform.localScale = carTrans.scale;
						if (angleType == MonsCartAngleType.Change) {
							// Position is the emitter's world position plus the pattern offset,
							// rotated by the sweep matrix in Change mode or added unrotated
							// otherwise.
							obj.transform.localPosition = transform.position + matriChange.MultiplyPoint3x4 (carTrans.position);
						} else {
							obj.transform.localPosition = transform.position + carTrans.position;
						}
						obj.SetActive (true);
						monsterCartR = obj.GetComponent<MonsterCartSimple> ();
						monsterCartR.cartType = tCartType;
						// Damage comes from the owning monster's attack value.
						monsterCartR.damage = monsterController.attackProperty.attack;
						monsterCartR.speedRate = speedRate;
						monsterCartR.speedProps = speedProps;
						monsterCartR.scaleProps = carTrans.scaleProps;
						monsterCartR.isScaleChange = false;
						monsterCartR.isRunning = true;
						monsterCartR.cartParam = carTrans.cartParam;
						break;
					case CartType.Tower:
						obj.transform.localScale = carTrans.scale;
						if (angleType == MonsCartAngleType.Change) {
							obj.transform.localPosition = transform.position + matriChange.MultiplyPoint3x4 (carTrans.position);
						} else {
							obj.transform.localPosition = transform.position + carTrans.position;
						}
						obj.SetActive (true);
						monsterCartR = obj.GetComponent<MonsterCartSimple> ();
						monsterCartR.cartType = CartType.Tower;
						// Tower damage comes from the Obstacle three levels up. Tower carts get no
						// speedProps or scaleProps.
						monsterCartR.damage = transform.parent.parent.parent.GetComponent<Obstacle> ().attack;
						monsterCartR.speedRate = speedRate;
						monsterCartR.isScaleChange = false;
						monsterCartR.isRunning = true;
						monsterCartR.cartParam = carTrans.cartParam;
						break;
					default:
						obj.transform.localScale = carTrans.scale;
			
						if (angleType == MonsCartAngleType.Change) {
							obj.transform.localPosition = transform.position + matriChange.MultiplyPoint3x4 (carTrans.position);
						} else {
							obj.transform.localPosition = transform.position + carTrans.position;
						}
			
						obj.SetActive (true);
						monsterCartR = obj.GetComponent<MonsterCartSimple> ();
						monsterCartR.cartType = tCartType;
						monsterCartR.damage = monsterController.attackProperty.attack;
						monsterCartR.speedRate = speedRate;
						monsterCartR.speedProps = speedProps;
						monsterCartR.scaleProps = carTrans.scaleProps;
						monsterCartR.isScaleChange = false;
						monsterCartR.isRunning = true;
						monsterCartR.cartParam = carTrans.cartParam;
						break;
					}
			
					// Normal and Grow use the pattern rotation plus the sweep, and Grow also turns
					// on scale change. Any other emit type aims the cart at the Controller
					// instance's position.
					switch (tCartEmitType) {
					case CartEmitType.Normal:
						obj.transform.localRotation = Quaternion.Euler (carTrans.rotation + changeAngel);
					
						break;
					case CartEmitType.Grow:
						obj.transform.localRotation = Quaternion.Euler (carTrans.rotation + changeAngel);
						monsterCartR.isScaleChange = true;
					
						break;
					default:
						tarTrans = Controller.Instance.transform.position;
						float angle;
					
						if (tarTrans.y < obj.transform.localPosition.y) {
							// The angle comes from atan(dx/dy) in degrees. A target straight below
							// (dx 0) gives 180. A target down and to the right (dx 1, dy -1) gives
							// atan -45, so 180 + 45 = 225.
							angle = 180 - Mathf.Atan ((tarTrans.x - obj.transform.localPosition.x) / (tarTrans.y - obj.transform.localPosition.y)) * 180 / Mathf.PI;
						} else {
							angle = 360 - Mathf.Atan ((tarTrans.x - obj.transform.localPosition.x) / (tarTrans.y - obj.transform.localPosition.y)) * 180 / Mathf.PI;
						}
						obj.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, angle));
					
						break;
					}
			
					// When isOffset is set, each cart's own offset is applied as extra velocity.
					if (isOffset) {
						monsterCartR.isAddVelocity = true;
						monsterCartR.addVelocity = carTrans.offset;
					} else {
						monsterCartR.isAddVelocity = false;
					}
			
					// ArcChange passes radius and damping, and ArcReturn passes the return speed
					// and time. Any unlisted move type falls back to Arc.
					switch (tMonsCartMoveType) {
					case MonsCartMoveType.Line:
						monsterCartR.moveType = MonsCartMoveType.Line;
						monsterCartR.Moving ();
						break;
					case MonsCartMoveType.ArcChange:
						monsterCartR.moveType = MonsCartMoveType.ArcChange;
						monsterCartR.arc = arcRadius;
						monsterCartR.arcDamping = increRadius;
						monsterCartR.Moving ();
						break;
					case MonsCartMoveType.ArcReturn:
						monsterCartR.moveType = MonsCartMoveType.ArcReturn;
						monsterCartR.returnRotateSpeed = returnArc;
						monsterCartR.returnTime = returnTime;
						monsterCartR.Moving ();
						break;
					default:
						monsterCartR.moveType = MonsCartMoveType.Arc;
						monsterCartR.arc = arcRadius;
						monsterCartR.Moving ();
						break;
					}
				}
				//调用发射子弹的速度
				yield return new WaitForSeconds (cartTimeSpan);
				// The wait of cartTimeSpan also follows the last shot of the round, before endCall
				// is sent.
				emitIndex++;
			}

			if (endCall != string.Empty) {
				transform.parent.parent.parent.SendMessage (endCall, SendMessageOptions.DontRequireReceiver);
			}


			indexCount++;
	
			if (monsterController != null && monsterController.mController != null) {
				monsterController.mController.SetBool ("attack", false);
				monsterController.mController.speed = 1f;
			}
	
			// In Change mode, roundTimeSpan is waited only after the last angle pair. With 3
			// pairs, rounds one and two follow each other at once and the wait comes after round
			// three. indexCount then wraps back to 0 at the next round's modulo step.
			if (angleType == MonsCartAngleType.Change) {
				if (origiAngles.Length > 0 && indexCount == origiAngles.Length) {
					yield return new WaitForSeconds (roundTimeSpan);
				}
			} else {
				yield return new WaitForSeconds (roundTimeSpan);
			}
		}
	}

	/// <summary>
	/// Fires a single shot of the current pattern after delay and bossDelay. It skips the HP check
	/// and the animation and uses the existing changeAngel, then advances emitIndex so repeated
	/// calls step through the patterns.
	/// </summary>
	IEnumerator EmitCartOnce ()
	{
		int count = cartsTrans.Count;
		yield return new WaitForSeconds (delay);

		if (beginCall != string.Empty) {
			transform.parent.parent.parent.SendMessage (beginCall, SendMessageOptions.DontRequireReceiver);
		}

		if (bossDelay != 0) {
			yield return new WaitForSeconds (bossDelay);
		}

		if (emitIndex >= count) {
			emitIndex = emitIndex % count;
		}

		if (emitEffect != null) {
			emitEffect.SetActive (true);
		}

		CartTrans[] carTranss = cartsTrans [emitIndex];
		int length = carTranss.Length;

		for (int a = 0; a < length; a++) {
			CartTrans carTrans = carTranss [a];

			GameObject obj = CartsManager.Instance.GetCart (tCartType);
			
			switch (tCartType) {
			case CartType.MonsNormal:
			case CartType.MonsterFire:
			case CartType.MonsNormal1:
			case CartType.MonsNormal2:
			case CartType.MonsNormal3:
			case CartType.MonsNormal4:
			case CartType.MonsNormal5:
			case CartType.MonsNormal6:
			case CartType.MonsNormal7:
			case CartType.DZ_Weapon_L:
			case CartType.DZ_Weapon_R:
				obj.transform.localScale = carTrans.scale;

				if (angleType == MonsCartAngleType.Change) {
					// The matrix is rebuilt from the current changeAngel. The Tower branch instead
					// uses whatever matriChange was left from before.
					matriChange = Matrix4x4.TRS (Vector3.zero, Quaternion.Euler (changeAngel), Vector3.one);
					obj.transform.localPosition = transform.position + matriChange.MultiplyPoint3x4 (carTrans.position);
				} else {
					obj.transform.localPosition = transform.position + carTrans.position;
				}
				obj.SetActive (true);
				monsterCartR = obj.GetComponent<MonsterCartSimple> ();
				monsterCartR.cartType = tCartType;
				monsterCartR.damage = monsterController.attackProperty.attack;
				monsterCartR.speedRate = speedRate;
				monsterCartR.speedProps = speedProps;
				monsterCartR.scaleProps = carTrans.scaleProps;
				monsterCartR.isScaleChange = false;
				monsterCartR.isRunning = true;
				monsterCartR.cartParam = carTrans.cartParam;
				break;
			case CartType.Tower:
				obj.transform.localScale = carTrans.scale;

				if (angleType == MonsCartAngleType.Change) {
					obj.transform.localPosition = transform.position + matriChange.MultiplyPoint3x4 (carTrans.position);
				} else {
					obj.transform.localPosition = transform.position + carTrans.position;
				}

				obj.SetActive (true);
				monsterCartR = obj.GetComponent<MonsterCartSimple> ();
				monsterCartR.cartType = CartType.Tower;
				monsterCartR.damage = transform.parent.parent.parent.GetComponent<Obstacle> ().attack;
				monsterCartR.speedRate = speedRate;
				monsterCartR.isScaleChange = false;
				monsterCartR.isRunning = true;
				break;
			default:
				obj.transform.localScale = carTrans.scale;

				if (angleType == MonsCartAngleType.Change) {
					matriChange = Matrix4x4.TRS (Vector3.zero, Quaternion.Euler (changeAngel), Vector3.one);
					obj.transform.localPosition = transform.position + matriChange.MultiplyPoint3x4 (carTrans.position);
				} else {
					obj.transform.localPosition = transform.position + carTrans.position;
				}

				obj.SetActive (true);
				monsterCartR = obj.GetComponent<MonsterCartSimple> ();
				monsterCartR.cartType = tCartType;
				monsterCartR.damage = monsterController.attackProperty.attack;
				monsterCartR.speedRate = speedRate;
				monsterCartR.speedProps = speedProps;
				monsterCartR.scaleProps = carTrans.scaleProps;
				monsterCartR.isScaleChange = false;
				monsterCartR.isRunning = true;
				monsterCartR.cartParam = carTrans.cartParam;
				break;
			}
			
			switch (tCartEmitType) {
			case CartEmitType.Normal:
				obj.transform.localRotation = Quaternion.Euler (carTrans.rotation + changeAngel);
				break;
			case CartEmitType.Grow:
				obj.transform.localRotation = Quaternion.Euler (carTrans.rotation + changeAngel);
				monsterCartR.isScaleChange = true;
				break;
			default:
				tarTrans = Controller.Instance.transform.position;
				float angle;
				
				if (tarTrans.y < obj.transform.localPosition.y) {
					angle = 180 - Mathf.Atan ((tarTrans.x - obj.transform.localPosition.x) / (tarTrans.y - obj.transform.localPosition.y)) * 180 / Mathf.PI;
				} else {
					angle = 360 - Mathf.Atan ((tarTrans.x - obj.transform.localPosition.x) / (tarTrans.y - obj.transform.localPosition.y)) * 180 / Mathf.PI;
				}
				obj.transform.localRotation = Quaternion.Euler (new Vector3 (0, 0, angle));
				
				break;
			}
			
			if (isOffset) {
				monsterCartR.isAddVelocity = true;
				monsterCartR.addVelocity = carTrans.offset;
			} else {
				monsterCartR.isAddVelocity = false;
			}
			
			switch (tMonsCartMoveType) {
			case MonsCartMoveType.Line:
				monsterCartR.moveType = MonsCartMoveType.Line;
				monsterCartR.Moving ();
				break;
			case MonsCartMoveType.ArcChange:
				monsterCartR.moveType = MonsCartMoveType.ArcChange;
				monsterCartR.arc = arcRadius;
				monsterCartR.arcDamping = increRadius;
				monsterCartR.Moving ();
				break;
			case MonsCartMoveType.ArcReturn:
				monsterCartR.moveType = MonsCartMoveType.ArcReturn;
				monsterCartR.returnRotateSpeed = returnArc;
				monsterCartR.returnTime = returnTime;
				// Unlike EmitCart, ArcReturn here also passes the angle limits and the starting
				// rotation direction.
				monsterCartR.minAngle = minArc;
				monsterCartR.maxAngle = maxArc;
				monsterCartR.isRotatingForward = isInc;
				monsterCartR.Moving ();
				break;
			default:
				monsterCartR.moveType = MonsCartMoveType.Arc;
				monsterCartR.arc = arcRadius;
				monsterCartR.Moving ();
				break;
			}
		}

		// Moves to the next pattern, so the next call fires a different pattern when there is more
		// than one.
		emitIndex++;

		if (endCall != string.Empty) {
			transform.parent.parent.parent.SendMessage (endCall, SendMessageOptions.DontRequireReceiver);
		}
	}
}
