using UnityEngine;

/// <summary>
/// One icon of the in-level ball menu, for one ball type: shows its icon and how many are left. A
/// tap chooses that ball for the running level (not a type with none left) and closes the menu. In the training level only
/// tutorialAllowedBall can be chosen.
/// </summary>
public class BallIconHelper : MonoBehaviour, IClickable
{
	/// <summary>
	/// The ball the tutorial asks for; while it is Basic the menu stays shut in the training level.
	/// </summary>
	public static BallType tutorialAllowedBall = BallType.Basic;

	public Renderer icon;
	public TextMesh countText;

	BallType ballType;
	bool isSetUp;

	public void Setup(BallType type)
	{
		ballType = type;
		isSetUp = true;

		icon.material.mainTexture = TextureHelper.GetBallIcon(type);
		ShowCount();
	}

	/// <summary>
	/// The count is shown again each time the menu opens, since shots use up the stock.
	/// </summary>
	void OnEnable()
	{
		if (isSetUp)
		{
			ShowCount();
		}
	}

	void ShowCount()
	{
		// Basic balls are not counted.
		if (ballType == BallType.Basic)
		{
			countText.text = string.Empty;
		}
		else if (GameDataHolder.instance.currentLevelTypePlaying == ELevelType.trainingLevel)
		{
			countText.text = (LevelController.instance as LevelControllerTutorial).tutorialBalls[ballType].ToString();
		}
		else
		{
			countText.text = PlayerDataHolder.instance.player.GetBallAmount(ballType).ToString();
		}
	}

	public void OnClick()
	{
		Debug.Log("[BallIconHelper] Ball chosen: " + ballType);

		if (GameDataHolder.instance.currentLevelTypePlaying == ELevelType.trainingLevel)
		{
			if (ballType != tutorialAllowedBall)
			{
				return;
			}

			LevelControllerTutorial.ballType = ballType;
		}
		else if (ballType == BallType.Basic || PlayerDataHolder.instance.player.GetBallAmount(ballType) > 0)
		{
			LevelControllerChallenge.ballType = ballType;
		}

		BallMenu.Close();
	}
}
