/*
 * Grants the reward of an unlocked, unclaimed achievement. It adds the reward count to VIP points
 * or to water bottles, marks the entry claimed, and saves both the game data and the player data.
 */
using UnityEngine;

public class ClaimAchievRewardButton : AbstractButton
{
	public AchievementHelper thisAchievement;

	public override void OnClick()
	{
		if (!thisAchievement.achievement.unlocked || thisAchievement.achievement.rewardClaimed)
			return;

		Debug.Log("claiming reward...");
		AnalGooglePlug.SendEventtoGoogle("Achievements_claimed", thisAchievement.achievement.ID.ToString(), string.Empty, 0);

		switch (thisAchievement.achievement.reward)
		{
			case ERewardType.vipCard:
				PlayerDataHolder.instance.premiumPoints += thisAchievement.achievement.rewardCount;
				break;
			case ERewardType.water:
				PlayerDataHolder.instance.waterBottles += thisAchievement.achievement.rewardCount;
				break;
			default:
				Debug.LogError("Achievement reward " + thisAchievement.achievement.reward + " is not implemented yet!");
				break;
		}

		// The entry is marked claimed after the switch for every reward type, including types that
		// only logged an error.
		GameDataHolder.instance.achievementInfoDict[thisAchievement.achievement.ID].rewardClaimed = true;
        GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());

        PlayerDataHolder.instance.SaveVIPWaterScoreData();
		PlayerInfoController.UpdateAll();
	}
}
