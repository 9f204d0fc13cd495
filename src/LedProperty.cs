/// <summary>
/// Plain data record: an id and name, three number-and-text pairs, and a description.
/// </summary>
public class LedProperty
{
    public string id;
    public string name;
    public float value1;
    public string text1;
    public float value2;
    public string text2;
    public float value3;
    public string text3;
    public string desc_Text;
}
