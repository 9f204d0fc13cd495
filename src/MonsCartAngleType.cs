/// <summary>
/// Two angle values, Fixed and Change, numbered 0 and 1 by default.
/// </summary>
public enum MonsCartAngleType{Fixed,Change}
