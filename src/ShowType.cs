/// <summary>
/// Two show values, Player and Partner, numbered 0 and 1 by default.
/// </summary>
public enum ShowType{Player,Partner}
