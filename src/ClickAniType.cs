/// <summary>
/// Two values in order, Time numbered zero and Frame numbered one.
/// </summary>
public enum ClickAniType{Time,Frame}
