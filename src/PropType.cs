/// <summary>
/// Twelve prop values, Drumstick through Score, numbered 0 to 11 by default.
/// </summary>
public enum PropType{Drumstick,UpperSpeed,Shield,Gold,Coin,UpperLevel,Partner,bombTarget,SpeAttack,BossGold,BossCoin,Score}
