using UnityEngine;

/// <summary>
/// What a tap on a UIItem does. The level id is read by GameDataHolder.PrepareTournament; the
/// target is the object the action works on.
/// </summary>
public class UIAction
{
	public EMainActionType actionType;
	public int levelID;
	public Transform target;

	/// <summary>
	/// The two values after the level id and the text are used by no action the game still has.
	/// </summary>
	public UIAction(EMainActionType actionType, int levelID, int value, string text, int value2, Transform target)
	{
		this.actionType = actionType;
		this.levelID = levelID;
		this.target = target;
	}

	public int GetLevelID()
	{
		return levelID;
	}

	public void Run()
	{
		Debug.Log("[UIAction] Running " + actionType);

		switch (actionType)
		{
			case EMainActionType.openBallMenu:
				// Opens the target's ball menu, or closes it when open.
				target.GetComponent<BallBallsMenu>().ShowBallMenu();
				break;

			default:
				Debug.LogWarning("[UIAction] No action for " + actionType);
				break;
		}
	}
}
