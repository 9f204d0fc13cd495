/// <summary>
/// Two values in order, AttackShow numbered zero and PropertyShow numbered one.
/// </summary>
public enum LedType{AttackShow,PropertyShow}
