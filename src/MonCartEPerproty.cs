using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mon cart E perproty.
/// </summary>
public class MonCartEPerproty
{
	public int type;
	/// <summary>
	/// 每轮间隔
	/// </summary>
	public float roundTimeSpan;
	/// <summary>
	/// 每颗间隔
	/// </summary>
	public float cartTimeSpan;
	/// <summary>
	/// 初始延时
	/// </summary>
	public float delay;
	/// <summary>
	/// Starts at 0; at 0, EmitCart fires no carts in a round.
	/// </summary>
	public int cartCountOfRound;
	/// <summary>
	/// Boss延时
	/// </summary>
	public float bossDelay;
	public float speed = 1f;

	/// <summary>
	/// One array per shot in the pattern sequence; left null by the constructor.
	/// </summary>
	public List<CartTrans[]> cartsTrans;
	public CartSpeedPro[] speedProps;


	public MonCartEPerproty ()
	{
		type = 0;
		roundTimeSpan = 0;
		cartTimeSpan = 0;
		delay = 0;
		cartCountOfRound = 0;
		bossDelay = 0;
	}
}
