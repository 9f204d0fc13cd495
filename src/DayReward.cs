/// <summary>
/// Builds the fixed reward list for one login day by switching on the day number. Days 1 to 6 each
/// give a single reward, and day 7 gives three. Callers read rewards straight after construction.
/// </summary>
public class DayReward
{
	public Reward[] rewards;

	/// <summary>
	/// day is one-based; for example, day 3 yields one Drumstick reward with a count of 3.
	/// </summary>
	public DayReward (int day)
	{
		switch (day) {
		case 1:
			rewards = new Reward[1];
			Reward reward111 = new Reward ();
			reward111.rewardType = RewardType.Gold;
			reward111.rewardNum = 2000;
			rewards [0] = reward111;

			break;
		case 2:
			rewards = new Reward[1];
			Reward reward211 = new Reward ();
			reward211.rewardType = RewardType.Gold;
			reward211.rewardNum = 10000;
			rewards [0] = reward211;
			
			break;
		case 3:
			rewards = new Reward[1];
			Reward reward311 = new Reward ();
			reward311.rewardType = RewardType.Drumstick;
			reward311.rewardNum = 3;
			rewards [0] = reward311;
			
			break;
		case 4:
			rewards = new Reward[1];
			Reward reward411 = new Reward ();
			reward411.rewardType = RewardType.Shield;
			reward411.rewardNum = 3;
			rewards [0] = reward411;
			
			break;
		case 5:
			rewards = new Reward[1];
			Reward reward511 = new Reward ();
			reward511.rewardType = RewardType.SpeSkill;
			reward511.rewardNum = 3;
			rewards [0] = reward511;
			
			break;
		case 6:
			rewards = new Reward[1];
			Reward reward611 = new Reward ();
			reward611.rewardType = RewardType.Gold;
			reward611.rewardNum = 30000;
			rewards [0] = reward611;
			
			break;
		case 7:
			// Day 7 is the only day with several rewards, stored in gold, shield, skill order.
			rewards = new Reward[3];
			Reward reward711 = new Reward ();
			reward711.rewardType = RewardType.Gold;
			reward711.rewardNum = 50000;
			rewards [0] = reward711;
			Reward reward712 = new Reward ();
			reward712.rewardType = RewardType.Shield;
			reward712.rewardNum = 2;
			rewards [1] = reward712;
			Reward reward713 = new Reward ();
			reward713.rewardType = RewardType.SpeSkill;
			reward713.rewardNum = 2;
			rewards [2] = reward713;
			break;
		// Any day outside 1 to 7 leaves rewards null.
		default:
			break;
		}
	}
}
