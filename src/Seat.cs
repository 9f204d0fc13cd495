/// <summary>
/// Four seat values, One through Four, numbered 0 to 3 by default.
/// </summary>
public enum Seat{One,Two,Three,Four}
