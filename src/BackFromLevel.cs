using System.Collections;
using UnityEngine;

/// <summary>
/// On the menu scene's object tagged "controllers": brings the menu back after a level. Run waits
/// until the player goes on (canProceed), then opens the played level's group on the levels page at
/// the list position the level was started from. After a challenge it counts the challenge for the
/// rating prompt and offers it; after the training it starts part 2 of the tutorial.
/// </summary>
public class BackFromLevel : MonoBehaviour
{
	/// <summary>
	/// Set by the results screen's Claim/Continue (and by the tutorial restart); Run clears it.
	/// </summary>
	public static bool canProceed;

	public IEnumerator Run(bool tutorial)
	{
		Debug.Log("[BackFromLevel] waiting, tutorial: " + tutorial);
		while (!canProceed)
		{
			yield return null;
		}
		canProceed = false;

		GameDataHolder.instance.currentLevelTypePlaying = ELevelType.mainMenu;

		LevelResults results = GameDataHolder.instance.lastResults;
		int group = GameDataHolder.instance.challengeLevels[results.levelID].group;
		int position = GameDataHolder.instance.levelListPosition;
		Debug.Log("[BackFromLevel] back from level " + results.levelID + ", group " + group + ", list position " + position);

		// The new menu registers no first page while results are held, so the page it opens on is
		// the one to leave.
		BasicButton.activePages[0] = GameObject.Find("HomeImage");
		CountrySelectionController.SelectLevelGroup(group);
		FindObjectOfType<CountrySelectionController>().levelsCarousel.SetAt(position);

		MainMenuController.inputEnabled = true;
		MainMenuController.escapeEnabled = true;
		PlayerInfoController.UpdateAll();

		GameDataHolder.instance.StartCoroutine(Achievements.ReportQueuedAchievs());

		if (tutorial)
		{
			TutorialController.StartPart2();
		}
		else
		{
			RatingManager.IncrementChallengeCount();
			if (!PopupHelper.PopupIsActive())
			{
				PopupHelper.RatingPopup();
			}
		}
	}
}
