/*
 * On enable, asks the daily reward controller for today's tier and hides itself when there is
 * none. Otherwise it gives that tier's reward to the player, refreshes the player info and writes
 * a congratulation line into its TextMesh.
 */
using UnityEngine;

public class AddReward : MonoBehaviour
{
    void OnEnable()
    {
        // A new day saves the new tier and date, so a second call that same day returns 0; -1
        // comes back when the stored date is not before now.
        int id = DailyRewards.GetRewardTier();

        if (id == -1 || id == 0) gameObject.SetActive(false);
        else if (id >= 1 && id <= 7)
        {
            gameObject.SetActive(true);

            PlayerDataHolder.AddReward(GameDataHolder.instance.dailyRewardDict[id]);

            PlayerInfoController.UpdateAll();

            TextMesh tm = GetComponent<TextMesh>();
            tm.text = "Congratulations! You've got " + GameDataHolder.instance.dailyRewardDict[id].rewardAmount;
            switch (GameDataHolder.instance.dailyRewardDict[id].rewardType)
            {
                case ERewardType.water:
                    tm.text += " water bottle";
                    break;
                case ERewardType.vipCard:
                    tm.text += " VIP card";
                    break;
                case ERewardType.BonusBall:
                    tm.text += " bonus ball";
                    break;
                case ERewardType.FatBall:
                    tm.text += " fat ball";
                    break;
                case ERewardType.SmallBall:
                    tm.text += " small ball";
                    break;   
                default:
                    tm.text += "Alien";
                    break;
            }

            // Example: 3 water gives "Congratulations! You've got 3 water bottles."; an amount of
            // 1 gets no s.
            if (GameDataHolder.instance.dailyRewardDict[id].rewardAmount > 1) tm.text += "s";
            tm.text += ".";
        }
        else
        {
            Debug.LogError("[DailyRewards] Unimplemented reward tier!");
        }
    }
}
