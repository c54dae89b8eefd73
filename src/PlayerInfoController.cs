/*
 * Keeps a static list of UI parts that show player data and refreshes all of them through
 * UpdateAll. Each PlayerInfoController adds itself in Awake, fills its texts at once, and leaves
 * the list when destroyed. Each of its three texts is optional and shows premium points, water
 * bottles or global score.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerInfoController : MonoBehaviour, IUIUpdatable {
    public TextMesh vipCountText;
    public TextMesh waterCountText;
    public TextMesh cupCountText;

    static List<IUIUpdatable> updatables;

    /// <summary>
    /// The list is created on first use. Nothing stops one object from being added twice; it is
    /// then refreshed twice, and one unregister call removes only one entry.
    /// </summary>
    public static void RegisterUpdatable(IUIUpdatable updatable)
    {
        if (updatables == null)
        {
            updatables = new List<IUIUpdatable>();
        }

        updatables.Add(updatable);
    }

    public static void UnregisterUpdatable(IUIUpdatable updatable)
    {
        if (updatables != null)
        {
            updatables.Remove(updatable);
        }
    }

    void Awake()
    {
        RegisterUpdatable(this);
        UpdateUI();
    }

    void OnDestroy()
    {
        UnregisterUpdatable(this);
    }

	public void UpdateUI () {
        if (vipCountText != null)
        {
            vipCountText.text = PlayerDataHolder.instance.premiumPoints.ToString();
        }

        if (waterCountText != null)
        {
            waterCountText.text = PlayerDataHolder.instance.waterBottles.ToString();
        }

        if (cupCountText != null)
        {
            cupCountText.text = PlayerDataHolder.instance.globalScore.ToString();
        }
	}
    
    public static void UpdateAll()
    {
        // No object has registered yet.
        if (updatables == null)
        {
            return;
        }
        for (int i = 0; i < updatables.Count; i++)
        {
            updatables[i].UpdateUI();
        }
    }
}
