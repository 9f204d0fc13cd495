/// <summary>
/// Two cart attack kinds, BodyHarmOnce numbered zero and Penetrate numbered one.
/// </summary>
public enum CartAttType{BodyHarmOnce,Penetrate}
