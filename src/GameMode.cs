/// <summary>
/// Campaign while MainUI.battleType is Normal, and Survival for any other type.
/// </summary>
public enum GameMode{Campaign,Survival}
