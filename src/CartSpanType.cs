/// <summary>
/// Two values only: Normal is numbered zero, and Quite is numbered one.
/// </summary>
public enum CartSpanType{Normal,Quite}
