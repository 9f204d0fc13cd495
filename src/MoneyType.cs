/// <summary>
/// Two money values, Gold and Rmb, numbered 0 and 1 by default.
/// </summary>
public enum MoneyType{Gold,Rmb}
