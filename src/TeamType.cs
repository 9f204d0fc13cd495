/// <summary>
/// A single team value, Monster, which is 0 and so also the enum's default.
/// </summary>
public enum TeamType{Monster}
