/// <summary>
/// MainUI.tChannelType defaults to Public; the other two values follow it in order.
/// </summary>
public enum ChannelType{Public,Eydvs1,Lanretix}
