/// <summary>
/// Two tween kinds in order, with Move numbered zero and Rotate numbered one.
/// </summary>
public enum ITweenType{Move,Rotate}
