using UnityEngine;

/// <summary>
/// A group ("country") of 12 consecutive challenge levels starting at firstLevelID, opened by
/// pointsToUnlock trophies.
/// </summary>
public class LevelGroup
{
	public int id;
	public string name;
	public string backgroundPath;
	public int firstLevelID;
	public int pointsToUnlock;
	/// <summary>
	/// The group is completed when each of its 12 levels has earned at least one trophy. Worked
	/// out from the levels on each read, so it also holds after a restart.
	/// </summary>
	public bool allCompleted
	{
		get
		{
			for (int i = firstLevelID; i <= firstLevelID + 11; i++)
			{
				Level l = GameDataHolder.instance.GetLevel(i, ELevelType.challengeLevel);
				if (l == null || l.scoreTrophies <= 0)
				{
					return false;
				}
			}
			return true;
		}
	}

	public void RecheckCompleted()
	{
		Debug.Log("[LevelGroup] Group " + id + " completed: " + allCompleted);
	}
}
