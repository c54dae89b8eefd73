using UnityEngine;

/// <summary>
/// Small reward icons (water, VIP card, balls) for daily rewards, level info and results. Lives in
/// the first scene and is kept across scenes, like TextureHelper.
/// </summary>
public class IconsHelper : MonoBehaviour
{
	/// <summary>
	/// Indexed by ERewardType, so the order must follow that enum.
	/// </summary>
	public Texture[] rewardIcons;

	static IconsHelper _instance;

	void Start()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public static Texture GetRewardIcon(ERewardType type)
	{
		return _instance.rewardIcons[(int)type];
	}
}
