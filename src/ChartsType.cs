/// <summary>
/// MainUI.GetChartsInfo marks the player's own row Self; rival and padding rows, Other.
/// </summary>
public enum ChartsType{Self,Other}
