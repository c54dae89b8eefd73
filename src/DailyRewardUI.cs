using UnityEngine;

public class DailyRewardUI : MonoBehaviour, IUIUpdatable // UI FOR THE DAILY REWARDS
{
    public int rewardID; // INDEX OF THE DAILY REWARD

    public TextMesh amount;
    public TextMesh dayInfo;
    public Renderer icon;
    public Renderer image;

    public GameObject acquired;

    public Renderer topBG;
    public Renderer bottomBG;
    public Shader grayscaleShader;
    public Shader defaultShader;

    /// <summary>
    /// The textures are set once per enable, while UpdateUI can be called again later to refresh
    /// the claimed state.
    /// </summary>
    void OnEnable() // CALLes ON ENABLE, INIT GRAPHIC COMPONENTS
    {
        image.material.mainTexture = TextureHelper.GetDailyRewardTexture (GameDataHolder.instance.dailyRewardDict[rewardID].rewardType); // SET A TEXTURE WITH A REWARD
        icon.material.mainTexture = IconsHelper.GetRewardIcon(GameDataHolder.instance.dailyRewardDict[rewardID].rewardType); // SET AN ICON
        amount.text = "+" + GameDataHolder.instance.dailyRewardDict[rewardID].rewardAmount; // SHOW AN AMOUNT

        UpdateUI(); // UPDATE THE UI
    }

    public void UpdateUI() // UPDATE THE UI, CALLED EVERYTIME THE THING IS CHANGED
	{
		// Cards up to and including the current tier show as claimed; the grey shader marks the
		// days still ahead.
		if (rewardID <= DailyRewards.lastTier) // HAVE YOU REEIVED THE REWARD?
        {
            topBG.material.shader = defaultShader;
            bottomBG.material.shader = defaultShader;
            amount.gameObject.SetActive(false);
            icon.gameObject.SetActive(false);
            acquired.SetActive(true);
        }
		else
        {
            topBG.material.shader = grayscaleShader;
            bottomBG.material.shader = grayscaleShader;
            amount.gameObject.SetActive(true);
            icon.gameObject.SetActive(true);
            acquired.gameObject.SetActive(false);
        }

		// Only the current tier's card reads "TODAY"; the others show their day number.
		if (rewardID == DailyRewards.lastTier) // IF IT IS TODAYS REWARD = TODAYIS SHONW
            dayInfo.text = "TODAY";
		else // IF IT IS NOT TODAYS REWARD
            dayInfo.text = "DAY " + rewardID;
	}
}
