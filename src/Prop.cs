/*
 * Runs the life of one pooled pickup. InitPorp picks a movement coroutine from propType and
 * dropPropType. Trigger contacts with colliders tagged "Absorb" or "PorpAbsorb" set isAbsorb,
 * which switches movement to homing on Controller.Instance. Once within 0.2 units, BeCollided
 * grants the reward, plays a sound and hands the object back to PropManager. Gold and coins fall
 * under gravity and are pooled as lost gold below recycleY; score props rise; other pickups bounce
 * inside the inner bounds. m_bPropActive gates both the triggers and the gold and score loops.
 */
using System;
using System.Collections;
using UnityEngine;

public class Prop : MonoBehaviour
{
	private void OnTriggerEnter(Collider other)
	{
		// Contacts are ignored once IsActive has cleared m_bPropActive after the prop dropped
		// below recycleY.
		if (!this.m_bPropActive)
		{
			return;
		}
		string tag = other.gameObject.tag;
		switch (tag)
		{
		// The two tags split the types: "Absorb" pulls only Gold, Coin and Score, while
		// "PorpAbsorb" pulls every other type, including BossGold and BossCoin.
		case "Absorb":
			if (this.propType == PropType.Gold || this.propType == PropType.Coin || this.propType == PropType.Score)
			{
				this.isAbsorb = true;
			}
			break;
		case "PorpAbsorb":
			if (this.propType != PropType.Gold && this.propType != PropType.Coin && this.propType != PropType.Score)
			{
				this.isAbsorb = true;
			}
			break;
		}
	}

	public void InitPorp(float direction)
	{
		switch (this.propType)
		{
		case PropType.Gold:
		case PropType.Coin:
			if (this.dropPropType == DropPropType.beAbsorbedDirectlyType)
			{
				this.isAbsorb = false;
				this.isCollided = false;
				this.m_bPropActive = true;
				this.speed = 2f;
				// direction becomes an angle of direction*3.1/50 radians, with sine on x, so 0
				// launches straight up and 25 gives 1.55 rad, nearly due right; spdDir is that
				// unit vector times speed 2.
				this.dir = new Vector3(Mathf.Sin(direction * 3.1f / 50f), Mathf.Cos(direction * 3.1f / 50f), 0f);
				this.spdDir = this.dir * this.speed;
				base.StartCoroutine("Moving");
			}
			else
			{
				this.isAbsorb = false;
				this.isCollided = false;
				this.m_bPropActive = true;
				// These props glide to m_vecInitPos and then home on the player through BeAbsorb,
				// without waiting for a trigger.
				base.StartCoroutine("MoveToDirection");
			}
			break;
		case PropType.bombTarget:
			// Bomb targets are destroyed after 3 seconds rather than returned to the pool.
			base.StartCoroutine("BombDisplay");
			break;
		case PropType.Score:
			if (this.dropPropType == DropPropType.beAbsorbedDirectlyType)
			{
				this.isAbsorb = false;
				this.isCollided = false;
				this.m_bPropActive = true;
				base.StartCoroutine("Moving");
			}
			else
			{
				this.isAbsorb = false;
				this.isCollided = false;
				this.m_bPropActive = true;
				base.StartCoroutine("ScoreMoveToDirection");
			}
			break;
		// Power-ups' Moving loop runs on isAbsorb; boss gold and coins fall while m_bPropActive holds.
		default:
			this.isAbsorb = false;
			this.isCollided = false;
			this.m_bPropActive = true;
			// Moving's default branch reads angel as radians with cosine on x and sine on y,
			// unlike the sine-on-x mapping used for gold above.
			this.angel = direction;
			base.StartCoroutine("Moving");
			break;
		}
	}

	private IEnumerator BombDisplay()
	{
		yield return new WaitForSeconds(3f);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	private IEnumerator Droping()
	{
		// Lowers speed by 0.2 per frame over 25 frames (5 in total), then points dir up and starts
		// Moving.
		for (int ii = 25; ii > 0; ii--)
		{
			this.speed -= 0.2f;
			yield return 0;
		}
		this.dir = Vector3.up;
		base.StartCoroutine("Moving");
		yield break;
	}

	private IEnumerator MoveToDirection()
	{
		float step = 0.025f;
		Vector3 startPos = base.transform.position;
		// t = 0.025*i reaches exactly 1 at i = 40, so the glide lands on m_vecInitPos after 40
		// frames, whatever the frame rate.
		for (int i = 1; i < 41; i++)
		{
			base.transform.position = Vector3.Lerp(startPos, this.m_vecInitPos, step * i);
			yield return 0;
		}
		// The half-second pause leaves the prop visible at its spot before it is pulled in.
		yield return new WaitForSeconds(0.5f);
		this.StartCoroutine("BeAbsorb");
		yield break;
	}

	private IEnumerator ScoreMoveToDirection()
	{
		float step = 0.025f;
		Vector3 startPos = base.transform.position;
		for (int i = 1; i < 41; i++)
		{
			base.transform.position = Vector3.Lerp(startPos, this.m_vecInitPos, step * i);
			yield return 0;
		}
		// From the target spot, Moving's Score branch takes over, so the prop rises until it is
		// absorbed or recycled.
		base.StartCoroutine("Moving");
		yield break;
	}

	private IEnumerator BeAbsorb()
	{
		bool isBeAbsortb = true;
		float distance = 0f;
		float step = 0f;
		while (isBeAbsortb)
		{
			distance = Vector3.Distance(base.transform.position, Controller.Instance.transform.position);
			// A step of 0.02/distance makes Lerp move a fixed 0.02 units per frame. From 1 unit
			// away, about 40 frames pass before the 0.2 threshold if the controller stays still.
			// Near the target the step exceeds 1, and Lerp clamps it.
			step = Mathf.Abs(0.02f / distance);
			base.transform.position = Vector3.Lerp(base.transform.position, Controller.Instance.transform.position, step);
			if (Vector3.Distance(base.transform.position, Controller.Instance.transform.position) < 0.2f)
			{
				isBeAbsortb = false;
				this.BeCollided();
			}
			yield return 0;
		}
		yield break;
	}

	public IEnumerator Moving()
	{
		switch (this.propType)
		{
		case PropType.Gold:
		case PropType.Coin:
		case PropType.BossGold:
		case PropType.BossCoin:
			// Moving stays alive only while m_bPropActive; IsActive clears it once the prop falls
			// below ConstManager.recycleY, which ends the loop.
			while (this.m_bPropActive)
			{
				// BeCollided calls StopCoroutine("Moving") and returns the object to the pool,
				// which ends this homing.
				if (this.isAbsorb)
				{
					bool isBeAbsortb = true;
					float distance = 0f;
					float step = 0f;
					while (isBeAbsortb)
					{
						distance = Vector3.Distance(base.transform.position, Controller.Instance.transform.position);
						step = Mathf.Abs(0.02f / distance);
						base.transform.position = Vector3.Lerp(base.transform.position, Controller.Instance.transform.position, step);
						if (Vector3.Distance(base.transform.position, Controller.Instance.transform.position) < 0.2f)
						{
							isBeAbsortb = false;
							this.BeCollided();
						}
						yield return 0;
					}
				}
				else if (this.IsActive())
				{
					// Below the cap, the prop moves by v*dt minus gravity*dt² and vy drops by 6
					// per second; after that it falls at a constant 1.5 units per second. With vy
					// = 2, the cap is reached after about 0.58 s.
					if (this.spdDir.y > -1.5f)
					{
						base.transform.Translate(this.spdDir * Time.deltaTime - this.m_gravity * Time.deltaTime * Time.deltaTime);
						this.spdDir = new Vector3(this.spdDir.x, this.spdDir.y - 6f * Time.deltaTime, 0f);
					}
					else
					{
						base.transform.Translate(0f, -1.5f * Time.deltaTime, 0f);
					}
				}
				else
				{
					// A gold prop missed below recycleY counts toward lostGold and clears
					// isBossLevel. IsActive has already cleared m_bPropActive, so the loop exits
					// after this frame.
					PropManager.Instance.ReturPorp(base.gameObject, this.propType);
					SceneManager.instance.lostGold += this.count;
					if (SceneManager.instance.isBossLevel)
					{
						SceneManager.instance.isBossLevel = false;
					}
				}
				yield return 0;
			}
			break;
		case PropType.Score:
			while (this.m_bPropActive)
			{
				if (this.isAbsorb)
				{
					bool isBeAbsortb = true;
					float distance = 0f;
					float step = 0f;
					while (isBeAbsortb)
					{
						distance = Vector3.Distance(base.transform.position, Controller.Instance.transform.position);
						step = Mathf.Abs(0.02f / distance);
						base.transform.position = Vector3.Lerp(base.transform.position, Controller.Instance.transform.position, step);
						if (Vector3.Distance(base.transform.position, Controller.Instance.transform.position) < 0.2f)
						{
							isBeAbsortb = false;
							this.BeCollided();
						}
						yield return 0;
					}
				}
				else if (this.IsActive())
				{
					// Score props move by ConstManager.ScoreSpeed per second on y until absorbed
					// or below recycleY.
					base.transform.Translate(0f, ConstManager.ScoreSpeed * Time.deltaTime, 0f);
				}
				else
				{
					PropManager.Instance.ReturPorp(base.gameObject, this.propType);
				}
				yield return 0;
			}
			break;
		default:
		{
			while (!this.isAbsorb)
			{
				Vector3 pos = new Vector3(base.transform.position.x + Mathf.Cos(this.angel) * ConstManager.PropSpeed * Time.deltaTime, base.transform.position.y + Mathf.Sin(this.angel) * ConstManager.PropSpeed * Time.deltaTime, base.transform.position.z);
				if (pos.x < ConstManager.innerMinX)
				{
					// Overshoot is mirrored back inside the wall: with innerMinX = -2 and pos.x =
					// -2.1, x becomes -1.9. π-angle flips the horizontal heading; the y walls
					// negate the angle to flip the vertical heading.
					float x = 2f * ConstManager.innerMinX - pos.x;
					pos = new Vector3(x, pos.y, base.transform.position.z);
					this.angel = Mathf.PI - this.angel;
				}
				if (pos.x > ConstManager.innerMaxX)
				{
					float x2 = 2f * ConstManager.innerMaxX - pos.x;
					pos = new Vector3(x2, pos.y, base.transform.position.z);
					this.angel = Mathf.PI - this.angel;
				}
				if (pos.y > ConstManager.innerMaxY)
				{
					float y = 2f * ConstManager.innerMaxY - pos.y;
					pos = new Vector3(pos.x, y, base.transform.position.z);
					this.angel = -this.angel;
				}
				if (pos.y < ConstManager.innerMinY)
				{
					float y2 = 2f * ConstManager.innerMinY - pos.y;
					pos = new Vector3(pos.x, y2, base.transform.position.z);
					this.angel = -this.angel;
				}
				base.transform.position = pos;
				yield return 0;
			}
			bool isBeAbsortb = true;
			float distance = 0f;
			float step = 0f;
			while (isBeAbsortb)
			{
				distance = Vector3.Distance(base.transform.position, Controller.Instance.transform.position);
				step = Mathf.Abs(0.02f / distance);
				base.transform.position = Vector3.Lerp(base.transform.position, Controller.Instance.transform.position, step);
				if (Vector3.Distance(base.transform.position, Controller.Instance.transform.position) < 0.2f)
				{
					isBeAbsortb = false;
					this.BeCollided();
				}
				yield return 0;
			}
			break;
		}
		}
		yield break;
	}

	private bool IsPartnerActive()
	{
		// Unlike IsActive, a prop that has already been collected also counts as inactive here.
		if (this.isCollided || base.transform.position.y < ConstManager.recycleY)
		{
			this.m_bPropActive = false;
			return false;
		}
		return true;
	}

	private bool IsActive()
	{
		if (base.transform.position.y < ConstManager.recycleY)
		{
			this.m_bPropActive = false;
			return false;
		}
		return true;
	}

	private void BeCollided()
	{
		// isCollided is set and Moving stopped before the reward, so the homing loop cannot call
		// BeCollided again.
		this.isCollided = true;
		base.StopCoroutine("Moving");
		switch (this.propType)
		{
		case PropType.Drumstick:
			Controller.Instance.BeHeal(ConstManager.DrumstickHeal);
			SoundManager._SoundManager.PlaySound(SoundType.GetProp, 1f);
			break;
		case PropType.UpperSpeed:
			Controller.Instance.ChangeSpeed();
			SoundManager._SoundManager.PlaySound(SoundType.GetProp, 1f);
			break;
		case PropType.Shield:
			Controller.Instance.BeInvincible();
			SoundManager._SoundManager.PlaySound(SoundType.GetProp, 1f);
			break;
		case PropType.Coin:
		case PropType.BossCoin:
			Controller.Instance.GetGold(this.count);
			SoundManager._SoundManager.PlaySound(SoundType.GetCoin, 1f);
			break;
		case PropType.Gold:
		case PropType.BossGold:
			Controller.Instance.GetGold(this.count);
			SoundManager._SoundManager.PlaySound(SoundType.GetGold, 1f);
			break;
		case PropType.UpperLevel:
			Controller.Instance.UpperLevel();
			SoundManager._SoundManager.PlaySound(SoundType.GetProp, 1f);
			break;
		case PropType.SpeAttack:
			Controller.Instance.GetSpeAttack();
			SoundManager._SoundManager.PlaySound(SoundType.GetProp, 1f);
			break;
		case PropType.Partner:
			Controller.Instance.GetPartner();
			SoundManager._SoundManager.PlaySound(SoundType.GetProp, 1f);
			break;
		case PropType.Score:
			Controller.Instance.GetScore(this.count);
			SoundManager._SoundManager.PlaySound(SoundType.GetGold, 1f);
			break;
		}
		// Types without a case, such as bombTarget, grant nothing but are still returned to the
		// pool.
		PropManager.Instance.ReturPorp(base.gameObject, this.propType);
	}

	public PropType propType;

	public Partner partnerType;

	public DropPropType dropPropType;

	/// <summary>
	/// Gold or score granted on pickup, and added to lostGold when a gold prop is missed.
	/// </summary>
	public int count;

	public bool isCollided;

	public bool isAbsorb;

	private Vector3 dir;

	/// <summary>
	/// Heading in radians for drifting power-ups; it is reflected at each wall.
	/// </summary>
	private float angel;

	/// <summary>
	/// Target point for the MoveToDirection and ScoreMoveToDirection glides.
	/// </summary>
	public Vector3 m_vecInitPos;

	/// <summary>
	/// Velocity in units per second for falling gold and coins.
	/// </summary>
	private Vector3 spdDir;

	private float speed = 4f;

	/// <summary>
	/// Used only in the dt² term of the fall step; the per-second vy decrease is a separate 6.
	/// </summary>
	private Vector3 m_gravity = new Vector3(0f, 6f, 0f);

	/// <summary>
	/// Gates trigger handling and the gold and score loops of Moving.
	/// </summary>
	public bool m_bPropActive = true;
}
