/// <summary>
/// Five map values, Map01 through Map05, numbered 0 to 4 by default.
/// </summary>
public enum MapType{Map01,Map02,Map03,Map04,Map05}
