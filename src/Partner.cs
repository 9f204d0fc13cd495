/// <summary>
/// Five partner values, One through Four and then Meichang, numbered 0 to 4.
/// </summary>
public enum Partner{One,Two,Three,Four,Meichang}
