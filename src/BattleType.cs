/// <summary>
/// MainUI.gameMode turns Normal into Campaign and EndLess into Survival for the battle.
/// </summary>
public enum BattleType{Normal,EndLess}
