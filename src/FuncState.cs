/// <summary>
/// MainUI.curState gives GuideTap at guide step 5, GuideSex at 6, otherwise None.
/// </summary>
public enum FuncState{None,GuideTap,GuideSex}
