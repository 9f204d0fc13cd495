/// <summary>
/// Fifteen effect kinds, numbered from zero in the order they are listed.
/// </summary>
public enum EffectType{Bomb,MonsterDead,BossDead,Explosion,UpperLevel,Heal,Shield,UpperSpeed,
	AddSpeAttack,BeSpeAttack,BombPartner,FireAttack,BossStep,MCBomb_1,MCBomb_2
}
