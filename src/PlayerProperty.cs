using UnityEngine;

public class PlayerProperty
{
	//选择的英雄
	public Player tPlayerType;
	//总血量，当前血量，当前雷雨次数
	public int tMaxLife, tLife, tDuration;
	//四种攻击力
	public float[] tAttackSpeeds;
	//三种数值的初始值
	public int tInitDamageNum, tInitForceNum, tInitDefenseNum;
	//三种数值的浮动
	public float tFloatDamageNum;
	//游戏难度
	public DegreeType tGameDegree;
	public float levelDuration;
	
	/// <summary>
	/// Every field starts at zero, Easy or Machao; tAttackSpeeds holds four zeros and the three initial
	/// values start at 10 until the caller fills them in.
	/// </summary>
	public PlayerProperty()
	{
		tPlayerType = Player.Machao;
		tMaxLife = tLife = tDuration = 0;
		tAttackSpeeds = new float[4];
		tInitDamageNum = tInitForceNum = tInitDefenseNum = 10;
		tFloatDamageNum = 0;
		tGameDegree = DegreeType.Easy;
	}
}

//幻痕类操作的数据
public class FormatEffect
{
	//小小二踢脚
	public FormatRatio XiaoXiao;
	
	//大大分别对应的增幅
	public FormatRatio[] GOODS;
	
	//对应攻击力对应的雷雨总次数
	public int[] AttackIndex;
	
	/// <summary>
	/// Builds XiaoXiao and four GOODS entries so they are never null; AttackIndex starts as four
	/// zeros.
	/// </summary>
	public FormatEffect()
	{
		XiaoXiao = new FormatRatio();
		
		// Four slots, indexed 0 to 3 by PartnerController for Partner One, Two, Three and every
		// other partner type.
		GOODS = new FormatRatio[4];
		AttackIndex = new int[4];
		for(int i=0;i<4;i++)
		{
			GOODS[i] = new FormatRatio();
		}
	}
}

//点化对应的注释因子
public class FormatRatio
{
	//跟随插值比例
	public float ratioTime = 0f;
	//力量比例
	public float ratioForce = 1f;
	//爆炸强度
	public float ratioStrong = 1f;
	//生命值比例
	public float ratioLife = 1f;
	public float speedAugRatio = 1f;
	//相对位置偏移
	public Vector3 pOffset = Vector3.zero;
}

//伙伴的属性
public class PartnerProperty
{
	//伙伴类型
	public Partner tPlayerType;
	//普通碰撞伤害
	public int NormalLongDamage;
	//总血量
	public int MaxLife;
	//普通远程攻击力比例
	public float NormalLongAttack;
	//狂暴远程攻击力比例
	public float CrazeLongAttack;
	
	public PartnerProperty()
	{
		tPlayerType = Partner.One;
		NormalLongDamage = 0;
		MaxLife = 0;
		NormalLongAttack = 0f;
		CrazeLongAttack = 0f;
	}
}
