/*
 * Serializable record of one daily reward: tier id, type and amount.
 */
using System;

[Serializable]
public class DailyReward // DAILY REWARD ENTRY
{
    public int id;
    public ERewardType rewardType;
    public int rewardAmount;
    
    public DailyReward()
    {
    }
}
