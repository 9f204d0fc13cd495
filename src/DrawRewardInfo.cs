using UnityEngine;

/// <summary>
/// One entry in the card-draw reward table; holds the odds and weight for a single reward type.
/// </summary>
public class DrawRewardInfo
{
	public DrawReward type;
	public float SuccessRate;//成功率
	public float DrawRate;//抽中几率
	public float Point;//权重值
	public bool IsRepeat = false;
}
