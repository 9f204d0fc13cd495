/*
 * Mutable bag of per-player stats, each with a default, holding speed, life, weapon rates, coin
 * multipliers, damage totals and consumable counts. It has no logic; other code reads and writes
 * the public fields directly.
 */
using UnityEngine;

public class PlayerInfo {
	public Player player = Player.Zhangfei;
	public float	Speed= 90f;//建议90 
	public float	Life = 500;	//建议500
	
	public float	MaxWeaponSpeed = 1200;
	
	/// <summary>
	/// Four entries; the last defaults lower than the first three, so index order matters to
	/// readers of this array.
	/// </summary>
	public float[]	AttackSpeed = new float[4]{8f,8f,8f,6f};	//*武器射速	
	
	public float	TotalDamages = 0;//总破坏值
	public float	WarGood = 0;//战利品 
	
	public float	CoinStandBase = 0; //金币倍率基数
	public int		CoinStand = 0;//金币倍率	
	public int		CoinStandNum = 0;	
	
	public float	LifeRate = 0f;

	public float	AttackDownRate = 0f;
	public float 	Attack = 0;
	public float	AttackRate = 0.3f;
	public float	AttackTime = 0;
	public float	AttackTimeDamage = 0;//*破坏受攻击速度的代码	
	public float	RateOfCratickDamage = 0f;
	public float	GoldRate = 0;
	public float	DrawCardsSubsidyRate = 0;	
	public float	ExtraRate = 0;
	
	//Add wind danger at 3wordking 
	public int windLevel = 10;
	
	public int firelevel = 10;
	
	public int Shocklevel = 10;
	
	public int ExtraValue1;
	
	public int ExtraValue2;
	
	public int iColAttack;
	/// <summary>
	/// These multipliers default to 1, so multiplying by them leaves a value unchanged until
	/// something changes them; fLight starts at 0 instead.
	/// </summary>
	public float fSpeAttack = 1f;
	public float fShield = 1f;
	public float fMoment = 1f;
	public float fLight = 0f;
	public int iRevival;
	public float fExtraChance = 0f;
	
	/// <summary>
	/// These three also start at 1, the neutral value for a multiplier.
	/// </summary>
	public float BadGrilAttackStrengthen = 1f;
	public float BadGrilLife = 1f;
	public float BadGrilForce = 1f;
	
	/// <summary>
	/// All these item and free-item counters start at zero, since C# zero-initializes int fields
	/// that have no initializer.
	/// </summary>
	public int iDrumCount, iShieldCount, iSpeAttackCount;
	public int freeDrumstickNum, freeShieldNum, freeSpeAttackNum;
	public int iAftercolorCount, iDoubleCoinCount, iMileDoubleCount;
}
