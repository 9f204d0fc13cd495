/*
 * Plain data for an endless run: scores, level counters and the list of rewards shown by
 * EndlessBattle.
 */
using UnityEngine;
using System.Collections.Generic;

public class EndlessInfo {

	public int curScore;
	public int tarScore;
	public List<Reward> rewards;
	public Reward curReward;
	public int curLevel;
	public int maxLevel;
	
	/// <summary>
	/// Starts with zeros and an empty reward list. curReward stays null.
	/// </summary>
	public EndlessInfo()
	{
		curScore=0;
		tarScore=0;
		rewards=new List<Reward>();
		curLevel=0;
		maxLevel=0;
	}
}
