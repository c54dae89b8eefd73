/*
 * Copies PlayerDataHolder's premium points, water bottles and global score as decimal text into
 * every text mesh listed for that counter, skipping null entries; Init must supply the MainLoader
 * before FirstRunUpdate, which reads it on every call.
 */
using UnityEngine;

/// <summary>
/// Writes the player's counters into the text meshes registered with PlayerDataHolder.
/// </summary>
public class UIItemsUpdater : MonoBehaviour
{
	private MainLoader mainLoader;

	public void Init(MainLoader m)
	{
		mainLoader = m;
	}

	public void FirstRunUpdate()
	{
		PlayerDataHolder p = mainLoader.playerDataHolder;
		foreach (TextMesh t in p.scoresObjectsPremiumPoints)
		{
			if (t != null) t.text = p.premiumPoints.ToString();
		}
		foreach (TextMesh t in p.scoresObjectsWaterBottles)
		{
			if (t != null) t.text = p.waterBottles.ToString();
		}
		foreach (TextMesh t in p.scoresObjectsGlobalScore)
		{
			if (t != null) t.text = p.globalScore.ToString();
		}
		Debug.Log("[UIItemsUpdater] Counters shown: VIP " + p.premiumPoints + ", water " + p.waterBottles + ", score " + p.globalScore);
	}
}
