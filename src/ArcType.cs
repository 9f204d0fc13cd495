/// <summary>
/// Two values, Left as zero and Right as one, nothing more.
/// </summary>
public enum ArcType{Left,Right}
