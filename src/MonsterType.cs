/// <summary>
/// Twenty-six monster values, and the battle HUD shows a name for each of the seven Boss members.
/// </summary>
public enum MonsterType{One,Two,Three,Four,Five,Six,Seven,Eight,
	Nine,Ten,Eleven,Twelve,Thirteen,Forteen,Fiften,BossLvBu,
	Sixten,BossZhangjiao,BossDongzhuo,BossDiaoChan,Seventeen,Eighteen,Ninghteen,BossCaiWenji,
	BossYuanShao,BossSunShangxiang
}
