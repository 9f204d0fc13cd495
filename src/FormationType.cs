/// <summary>
/// ChangeFormationSeat casts this to 0..4, which is the Id of the Formation entry.
/// </summary>
public enum FormationType{One,Two,Three,Four,Five}
