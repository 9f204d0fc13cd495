/// <summary>
/// beAbsorbedDirectlyType equals Monster (0), so the two always compare as equal.
/// </summary>
public enum DropPropType{Monster,Boss,Obstacle,Player,beAbsorbedDirectlyType = Monster}
