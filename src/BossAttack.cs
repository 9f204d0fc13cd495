using UnityEngine;

/// <summary>
/// The elite bosses' extra attacks. BossControl sends each handler by name; every call fires one
/// volley from that attack's emitters (Boss emitters three levels below the boss, which ShowCarts
/// joins to its MonsterController) and counts it in attackCount, which BossControl clears before
/// the long attacks.
/// </summary>
public class BossAttack : MonoBehaviour
{
	public int attackCount;

	public MonsterCartEmitter[] zj_Eight;
	public MonsterCartEmitter[] dc_Five;
	public MonsterCartEmitter[] ys_Six;
	public MonsterCartEmitter[] ssx_Three;

	void ZJ_Attack_Eight()
	{
		EmitOnce(zj_Eight);
	}

	void DC_Attack_Five()
	{
		EmitOnce(dc_Five);
	}

	void YS_Attack_Six()
	{
		EmitOnce(ys_Six);
	}

	void SSX_Attack_Three()
	{
		EmitOnce(ssx_Three);
	}

	void EmitOnce(MonsterCartEmitter[] emitters)
	{
		attackCount++;
		foreach (MonsterCartEmitter emitter in emitters)
		{
			emitter.ShowCarts();
			emitter.StartCoroutine("EmitCartOnce");
		}
	}
}
