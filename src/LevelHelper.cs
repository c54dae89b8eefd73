using UnityEngine;

/// <summary>
/// One level in the level carousel. Shows the level's name and cups won, and whether it is open,
/// locked by points (VIP unlock) or locked by time (countdown and water skip); hands itself to its
/// buttons. It refreshes with PlayerInfoController.UpdateAll, which the unlocks call.
/// </summary>
public class LevelHelper : MonoBehaviour, IUIUpdatable
{
	public Level l;

	/// <summary>
	/// True while the level details are open; PlayButton and the unlock buttons wait on it.
	/// </summary>
	public bool reqInfoDisplayed;

	public PaneSwipeNew swipeScript;

	public TextMesh nameText;
	public TextMesh cupsText;

	/// <summary>
	/// Shown while the level can be played (the play button).
	/// </summary>
	public GameObject openState;

	/// <summary>
	/// Shown while the level is locked by points: the cups it needs and the VipUnlockButton with
	/// its cost.
	/// </summary>
	public GameObject pointsLockState;
	public TextMesh requiredPointsText;
	public TextMesh vipCostText;

	/// <summary>
	/// Shown while the level is locked by time: the countdown and the WaterUnlockButton with its
	/// cost.
	/// </summary>
	public GameObject timeLockState;
	public TextMesh timerText;
	public TextMesh waterCostText;

	public LevelButton[] buttons;

	bool lockedByTime;

	void Awake()
	{
		PlayerInfoController.RegisterUpdatable(this);
	}

	void OnDestroy()
	{
		PlayerInfoController.UnregisterUpdatable(this);
	}

	public void Setup(Level level, PaneSwipeNew swipe)
	{
		l = level;
		swipeScript = swipe;

		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].thisLevelHelper = this;
		}

		UpdateUI();
	}

	public void UpdateUI()
	{
		nameText.text = l.name;
		cupsText.text = l.scoreTrophies + "/3";

		// The same rule as Level.CalculateVipsToUnlock: a level stays shut until the cups reach its
		// required points or VIP cards open it.
		bool lockedByPoints = l.isLockedByPoints && l.requiredPoints > PlayerDataHolder.instance.globalScore;

		// Tries only count after the first start, which fills them (LevelControllerChallenge.Init).
		// The check starts or ends the cooldown; the caller saves.
		lockedByTime = !lockedByPoints && l.playedTotalSeconds > 0 && l.TimeLockCheck(false, false);

		openState.SetActive(!lockedByPoints && !lockedByTime);
		pointsLockState.SetActive(lockedByPoints);
		timeLockState.SetActive(lockedByTime);

		if (lockedByPoints)
		{
			requiredPointsText.text = l.requiredPoints.ToString();
			vipCostText.text = l.CalculateVipsToUnlock().ToString();
		}

		if (lockedByTime)
		{
			waterCostText.text = l.costToUnlockWater.ToString();
			ShowTimeLeft();
		}
	}

	void Update()
	{
		if (!lockedByTime)
		{
			return;
		}

		if (l.CompreTimeInLockDown().TotalSeconds > 0)
		{
			ShowTimeLeft();
		}
		else
		{
			// The cooldown is over: the check refills the tries and saves.
			Debug.Log("[LevelHelper] Cooldown over for level " + l.ID);
			l.TimeLockCheck();
			UpdateUI();
		}
	}

	void ShowTimeLeft()
	{
		timerText.text = GlobalHelper.ConvertFlotToTime((float)l.CompreTimeInLockDown().TotalSeconds);
	}
}
