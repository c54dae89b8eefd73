/// <summary>
/// Plain record of one achievement: its ID, texts, reward type and count, points, and its unlock
/// and claim flags.
/// </summary>
public class AchievementInfo
{
	public int ID;
	public string name;
	public string description;
	public ERewardType reward;
	public int rewardCount;
	public int points;
	public bool unlocked;
	public bool rewardClaimed;
}
