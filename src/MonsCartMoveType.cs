/// <summary>
/// Four move values, Line, Arc, ArcChange and ArcReturn, numbered 0 to 3.
/// </summary>
public enum MonsCartMoveType{Line,Arc,ArcChange,ArcReturn}
