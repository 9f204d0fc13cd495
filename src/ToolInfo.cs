/// <summary>
/// One entry of the AllTools payment catalogue.
/// </summary>
public class ToolInfo
{
	public ToolType ayr;//道具类型
	public string ays;//道具名
	public string ayt;//序号
	public string ayu;//名称
	public string ayv;//计费代码
	public double ayw;//价格
	public double ayx;//数量
}
