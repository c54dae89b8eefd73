/*
 * Maps ball and reward enum values to textures in persistent arrays; callers depend on Start
 * having set _instance.
 */
using UnityEngine;

public class TextureHelper : MonoBehaviour {
	public Texture[] ballTextures;
	public Texture[] ballIcons;
	public Texture[] ballImages;
	public Texture[] rewardTextures;
	
	static TextureHelper _instance;
	
	void Start () 
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	public static Texture GetBallTexture(BallType ball)
	{
		// Basic uses element 0, and every other ball type is offset by two, so an enum value of 3
		// reads element 1. The same mapping is used for icons and images.
		if(ball == BallType.Basic)
			return _instance.ballTextures[0];
		else 
			return _instance.ballTextures[(int)ball-2];
	}
	
	public static Texture GetBallIcon(BallType ball)
	{
		if(ball == BallType.Basic)
			return _instance.ballIcons[0];
		else
			return _instance.ballIcons[(int)ball-2];
	}
	
	public static Texture GetBallImage(BallType ball)
	{
		if(ball == BallType.Basic)
			return _instance.ballImages[0];
		else
			return _instance.ballImages[(int)ball-2];
	}
	
	public static Texture GetDailyRewardTexture(ERewardType reward)
	{
		// Reward textures are indexed directly by the enum's integer value.
		return _instance.rewardTextures[(int)reward];
	}
}
