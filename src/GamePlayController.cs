using UnityEngine;

/// <summary>
/// Persistent gate for gameplay input, and the entry point that starts a level scene.
/// </summary>
public class GamePlayController : MonoBehaviour
{
	public static GamePlayController instance;
	public static bool inputEnabled;

	public void Init(MainLoader m)
	{
		instance = this;
	}

	/// <summary>
	/// Stores which level is played, then loads the training scene for the training level and the
	/// level scene for the others.
	/// </summary>
	public void LoadLevel(ELevelType type, int levelID)
	{
		GameDataHolder.instance.currentLevelID = levelID;
		GameDataHolder.instance.currentLevelTypePlaying = type;
		Debug.Log("[GamePlayController] Loading level: type " + type + ", ID " + levelID);

		if (type == ELevelType.trainingLevel)
		{
			Application.LoadLevel((int)ELevels.trainingLevel);
		}
		else
		{
			Application.LoadLevel((int)ELevels.level);
		}
	}
}
