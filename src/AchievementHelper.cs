using UnityEngine;

/// <summary>
/// One entry of the achievements page: shows its AchievementInfo from GameDataHolder (name,
/// description, reward), whether it is unlocked and whether its reward was claimed. Its
/// ClaimAchievRewardButton pays the reward; the refresh comes through PlayerInfoController.UpdateAll.
/// </summary>
public class AchievementHelper : MonoBehaviour, IUIUpdatable
{
	/// <summary>
	/// Key in GameDataHolder.achievementInfoDict.
	/// </summary>
	public int achievementID;

	public AchievementInfo achievement;

	public TextMesh nameText;
	public TextMesh descriptionText;
	public TextMesh rewardText;
	public Renderer rewardIcon;

	/// <summary>
	/// Shown while the achievement is still locked.
	/// </summary>
	public GameObject lockedMark;

	/// <summary>
	/// Shown once the reward has been claimed.
	/// </summary>
	public GameObject claimedMark;

	public ClaimAchievRewardButton claimButton;

	void Awake()
	{
		claimButton.thisAchievement = this;
		PlayerInfoController.RegisterUpdatable(this);
		UpdateUI();
	}

	void OnDestroy()
	{
		PlayerInfoController.UnregisterUpdatable(this);
	}

	public void UpdateUI()
	{
		achievement = GameDataHolder.instance.achievementInfoDict[achievementID];

		nameText.text = achievement.name;
		descriptionText.text = achievement.description;
		rewardText.text = "x" + achievement.rewardCount;
		rewardIcon.material.mainTexture = IconsHelper.GetRewardIcon(achievement.reward);

		lockedMark.SetActive(!achievement.unlocked);
		claimedMark.SetActive(achievement.rewardClaimed);
	}
}
