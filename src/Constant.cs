/// <summary>
/// Holds defaultMoveSpeed, a static float of 1 that is not const or readonly.
/// </summary>
public class Constant
{
	//默认移动速度
	public static float defaultMoveSpeed = 1f;
}
