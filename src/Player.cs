/// <summary>
/// Five player values, Zhangfei through Huangzhong, numbered 0 to 4 by default.
/// </summary>
public enum Player{Zhangfei,Zhaoyun,Machao,Guanyu,Huangzhong}
