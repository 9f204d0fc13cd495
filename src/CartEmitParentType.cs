/// <summary>
/// Three values numbered from zero in order: Monster, Boss, then Obstacle.
/// </summary>
public enum CartEmitParentType{Monster,Boss,Obstacle}
