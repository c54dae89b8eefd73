/// <summary>
/// Plain record of one level's outcome: the win flag, scores, aims and shots, and a reward type and
/// count for each of gold, silver and bronze.
/// </summary>
public class LevelResults
{
	public bool 	won;
	public int 		score;
	public int		bestScore;
	public int		aims;
	public int		shots;
	public ERewardType 	rewardGoldType;
	public ERewardType 	rewardSilverType;
	public ERewardType 	rewardBronzeType;
	
	public int		rewardGoldNum;
	public int		rewardSilverNum;
	public int		rewardBronzeNum;

	public int		levelID;
}
