/// <summary>
/// Achievement Status in PlayerInfo.xml moves from Underway (0) to Ready at goal, then Received.
/// </summary>
public enum AchievementStatus{Underway,Ready,Received}
