/*
 * Plain data holder that pairs a DrawReward with its rates, weight, random range and flags.
 */
using UnityEngine;

public class DrawRewardInfo
{
	public DrawReward drawReward;
	public float SuccessRate;//成功率
	public float percent;//抽中几率
	public float Point;//权重值
	public bool IsRepeat = false;
	public float random_min;
	public float random_max;
	public bool isCan;
}
