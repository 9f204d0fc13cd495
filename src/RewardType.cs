/// <summary>
/// Four reward values, Gold, SpeSkill, Drumstick and Shield, numbered 0 to 3.
/// </summary>
public enum RewardType{Gold,SpeSkill,Drumstick,Shield}
