/// <summary>
/// Values are positional: P_ZF_1 is 20 here but 1 in CartShowType, and adding a member anywhere but
/// the end renumbers all those after it.
/// </summary>
public enum CartType{PlayerNormal,PartnerNormal,PlayerLasThin,PartnerLasThin,PlayerLasWide,
	MonsNormal,MonsterFire,PartnerOne,MonsNormal1,MonsNormal2,MonsNormal3,MonsNormal4,Tower,
	PlayerCrazy,PartnerTwo,PartnerThree,PartnerFour,MonsNormal5,MonsNormal6,MonsNormal7,
	P_ZF_1,P_ZF_2,P_ZF_3,P_ZF_4,Moon,Arrow,Stone,DZ_Weapon_L,DZ_Weapon_R,
	P_MC_1,P_MC_2,P_MC_3,P_ZY_1,P_ZY_2,P_MC_4,P_MC_5,P_ZF_5,P_ZY_3,
	MonsNewCart_1,MonsNewCart_2,MonsNewCart_3,MonsNewCart_4,MonsNewCart_5,MonsNewCart_6,MonsNewCart_7,MonsNewCart_8,
	P_HZ_1,P_HZ_2,P_HZ_3,P_GY_1,P_GY_2,MonsNewCart_9,MonsCartBomb,P_ZY_4
}
