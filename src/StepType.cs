/// <summary>
/// Two step values, Left and Right, numbered 0 and 1 by default.
/// </summary>
public enum StepType{Left,Right}
