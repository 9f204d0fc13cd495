/// <summary>
/// Shares names with CartType but not numbers: a cast between them loses the name.
/// </summary>
public enum CartShowType{PlayerZF,P_ZF_1,P_ZF_2,P_ZF_3,P_ZF_4,P_ZF_5,
	PartnerTwo,PartnerThree,PartnerFour,P_MC_1,P_MC_2,P_MC_3,P_MC_4,P_MC_5,
	P_ZY_1,P_ZY_2,P_ZY_3,P_HZ_1,P_HZ_2,P_HZ_3
}
