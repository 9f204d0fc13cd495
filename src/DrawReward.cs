/// <summary>
/// Fifteen values: three sizes each of drumstick, shield, special attack and gold, then keys.
/// </summary>
public enum DrawReward{DrumstickOne,DrumstickTwo,DrumstickFive,ShiledOne,ShiledTwo,ShiledFive,
	SpeAttackOne,SpeAttackTwo,SpeAttackFive,Gold5000,Gold20000,Gold100000,
	KeyPlayer,KeyPartner,KeyFormat
}
