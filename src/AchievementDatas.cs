/// <summary>
/// Plain data holders for achievements: AchievementPro keeps an achievement's text, its reward, its
/// status and its progress toward goal. Its constructor starts with empty strings, Gold, zero
/// amounts and the Underway status, while type and level keep their default zero.
/// </summary>
public class AchievementPro {
    public string title;//成就头衔 国民大好人；王国第一剑客；超级神枪手；千人斩；
    public string content;//成就内容；好人活到了最后；取得了个最高分；取得了100次击杀；
    public string imageSource;//icon丢掉 改 显示 进度 和对勾
    public string reward;//完成成就会获得的奖励
    public RewardType rewardType;//完成成就会获得的奖励的种类
    public int rewardNum;//完成成就会获得的奖励的数值
    public AchievementStatus achieveStatus;//成就的完成状态 有1 （领取）/进行中0/完成2
    public int progress;//成就的进度，完成就=goal达标
    public int goal;//需要完成几次？达到成就条件
    public int type;
    public int level;

    public AchievementPro() {
        title = string.Empty;
        content = string.Empty;
        imageSource = string.Empty;
        reward = string.Empty;
        rewardType = RewardType.Gold;
        rewardNum = 0;
        achieveStatus = AchievementStatus.Underway;
        progress = 0;
        goal = 0;
    }
}

/// <summary>
/// Reward is what the achievement panel's RewardDisplay shows: a RewardType and a count, defaulting
/// to Gold and zero.
/// </summary>
public class Reward {
    public RewardType rewardType;
    public int rewardNum;

    public Reward() {
        rewardType = RewardType.Gold;
        rewardNum = 0;
    }
}
