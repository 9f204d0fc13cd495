/// <summary>
/// Two values, Gold and Points, matching the two purses GetDrawInfo reports.
/// </summary>
public enum DrawType{Gold,Points}
