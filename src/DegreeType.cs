/// <summary>
/// Zero (-1) marks untiered skills; SkillCap relies on Easy &lt; Normal &lt; Hard ordering.
/// </summary>
public enum DegreeType{Zero = -1,Easy,Normal,Hard}
