/// <summary>
/// Five emit kinds numbered from zero: Normal, Grow, StraightUp, ToTarget, RotateZ.
/// </summary>
public enum CartEmitType{Normal,Grow,StraightUp,ToTarget,RotateZ}
