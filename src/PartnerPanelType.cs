/// <summary>
/// Two panel values, Partner and Formation, numbered 0 and 1 by default.
/// </summary>
public enum PartnerPanelType{Partner,Formation}
