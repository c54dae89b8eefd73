using UnityEngine;

/// <summary>
/// Opens a level group ("country"): fills the level carousel with one item per level of the group
/// and shows the levels page. A group opens when the player's cups reach its pointsToUnlock or it
/// was unlocked before; otherwise it stays shut.
/// </summary>
public class CountrySelectionController : MonoBehaviour
{
	static CountrySelectionController instance;

	/// <summary>
	/// The page that holds the carousel; its PageController.prevPage is where Back returns.
	/// </summary>
	public GameObject levelsPage;
	public PaneSwipeNew levelsCarousel;

	/// <summary>
	/// One carousel item, with a LevelHelper on its root.
	/// </summary>
	public GameObject levelItemPrefab;

	void Awake()
	{
		instance = this;
	}

	public static void SelectLevelGroup(int id)
	{
		LevelGroup group = GameDataHolder.instance.levelGroups[id];

		if (PlayerDataHolder.instance.globalScore < group.pointsToUnlock && !PlayerDataHolder.instance.alreadyUnlockedGroups[id])
		{
			Debug.Log("[CountrySelectionController] Group " + id + " is locked: " + group.pointsToUnlock + " cups needed, " + PlayerDataHolder.instance.globalScore + " won");
			return;
		}

		// Once opened, a group stays open.
		if (!PlayerDataHolder.instance.alreadyUnlockedGroups[id])
		{
			PlayerDataHolder.instance.alreadyUnlockedGroups[id] = true;
			SecurePrefs.SetInt("player.alreadyUnlockedGroups." + id, 1);
		}

		instance.ShowGroup(group);
	}

	void ShowGroup(LevelGroup group)
	{
		Debug.Log("[CountrySelectionController] Showing group " + group.id + ", levels from " + group.firstLevelID);

		// Switches page group 0 to the levels page, as BasicButton does.
		AbstractButton.backTo = levelsPage.GetComponent<PageController>().prevPage;

		if (BasicButton.activePages[0] != null)
		{
			BasicButton.activePages[0].SetActive(false);
		}

		levelsPage.SetActive(true);
		BasicButton.activePages[0] = levelsPage;

		foreach (Transform pane in levelsCarousel.panes)
		{
			Destroy(pane.gameObject);
		}
		levelsCarousel.panes.Clear();

		// Twelve levels a group, from firstLevelID, as the rest of the code assumes.
		for (int i = group.firstLevelID; i <= group.firstLevelID + 11; i++)
		{
			GameObject item = Instantiate(levelItemPrefab) as GameObject;
			item.transform.parent = levelsCarousel.transform;
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = levelItemPrefab.transform.localScale;

			item.GetComponent<LevelHelper>().Setup(GameDataHolder.instance.GetLevel(i, ELevelType.challengeLevel), levelsCarousel);
			levelsCarousel.panes.Add(item.transform);
		}

		// Saves the cooldowns the items started or ended while showing their state.
		GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());

		// Lays the new items out from the first one.
		levelsCarousel.ActualPosition = 0;
		levelsCarousel.SetAt(0);
	}
}
