/// <summary>
/// Seven role values, with Player first at 0 and then six others up to SunShangxiang.
/// </summary>
public enum Role{Player,YuRou,Zhangjiao,Dongzhuo,LvBu,YuanShao,SunShangxiang}
