/// <summary>
/// Seven obstacle values, Fence through Stone, numbered 0 to 6 by default.
/// </summary>
public enum ObstacleType{Fence,Cage,Flag,Tower,Stone1,Stone2,Stone}
