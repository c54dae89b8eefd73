/*
 * Checks level locking by points, tries and cooldown, the pause and retreat popups, special balls
 * and the rating prompt. Some tests run end to end: a Host plays a command script and the test
 * reads the returned log. The others call the game classes directly after Engine.Reset. Scripted
 * tests seed saved values with host.Save, build scripts from the shared Group0 and Retreat
 * fragments, and split the log at each "texts" command, so each slice shows the screen text at
 * that moment. Direct tests build their own level table with Levels and read results from the
 * objects or from SecurePrefs.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6 (locks), 7 (pause), 8 (special balls) and 12 (rating prompt), and the rules they rest on.</summary>
public class LockPauseBallRatingTests
{
	/// <summary>
	/// Boots to the menu and opens challenge group 0. Every scripted test in this class starts from
	/// here.
	/// </summary>
	const string Group0 = "wait 12;click ToChallenges;click Group0;wait 1;";
	/// <summary>
	/// Starts the level, escapes into the pause popup, gives up with its second button, then claims
	/// the result. The first test expects three of these in a row to leave "tries left: 0".
	/// </summary>
	const string Retreat = "click Play;wait 8;key Escape;click PopupBtn2;wait 5;click ClaimButton;wait 4;";

	/// <summary>
	/// Slice k (k ≥ 1) is the log from the k-th texts command up to the next one. Slice 0 is
	/// everything before the first, so the assertions start at index 1.
	/// </summary>
	static string[] Texts(string log)
	{
		return log.Split("> texts");
	}

	/// <summary>
	/// Runs a level out of tries with no water, then checks the countdown and the water shop. With
	/// three bottles it then skips the wait and tries VIP unlocks, first on a level four steps
	/// ahead and then on the one before it.
	/// </summary>
	[Fact]
	public void TriesRunOutThenWaterSkipsAndVipCardsUnlock()
	{
		using (Host host = new Host())
		{
			// No water and three VIP cards. HasRated 1 marks the rating prompt as answered, so it
			// stays out of the retreat loops.
			host.Save(() => { SecurePrefs.SetInt("waterBottles", 0); SecurePrefs.SetInt("premiumPoints", 3); SecurePrefs.SetInt("HasRated", 1); });
			Assert.Contains("tries left: 0", host.Run(Group0 + Retreat + Retreat + Retreat + "quit"));
			// Slice 1 shows the locked level with a countdown in place of the Play text. Slice 2
			// follows the water tap with no bottles, and taking the popup's second button reports
			// the water shop screen.
			string[] t = Texts(host.Run(Group0 + "texts;click WaterUnlock;texts;click PopupBtn2;wait 1;quit"));
			Assert.Matches(@"Timer: \d+:\d\d", t[1]);
			Assert.DoesNotContain("PlayText", t[1]);
			Assert.Contains("enough water bottles", t[2]);
			Assert.Contains("[AnalGooglePlug] Screen: ShopWaterPage", t[2]);

			host.Save(() => SecurePrefs.SetInt("waterBottles", 3));
			// The water popup's first button spends the bottles: slice 2 expects Play back and one
			// bottle left. Four LevelNext steps reach a level where slice 3 expects the
			// not-enough-cards text with VipCost 3. One step back, slice 4 expects the unlock
			// offer, and after confirming it, slice 5 expects 0 cards.
			string log = host.Run(Group0 + "click WaterUnlock;texts;click PopupBtn1;wait 1;texts;" +
				"click LevelNext;click LevelNext;click LevelNext;click LevelNext;wait 1;click VipUnlock;texts;click PopupBtn1;" +
				"click LevelPrev;wait 1;click VipUnlock;texts;click PopupBtn1;wait 2;texts;quit");
			t = Texts(log);
			Assert.Contains("skip waiting time", t[1]);
			Assert.Contains("[Text] PlayText: Play", t[2]);
			Assert.Contains("[Text] WaterCount: 1", t[2]);
			Assert.Contains("enough vip cards", t[3]);
			Assert.Contains("[Text] VipCost: 3", t[3]);
			Assert.Contains("unlock this level", t[4]);
			Assert.Contains("Levels_unlock_vip/level_3/1/", t[4]);
			Assert.Contains("[Text] VipCount: 0", t[5]);
			Assert.Contains("get VIP cards or water bottles", t[5]);
			Assert.DoesNotContain("EXCEPTION", log);
		}
	}

	/// <summary>
	/// Resuming from pause keeps the shot count going. Retreating through the Escape popup ends the
	/// level as lost.
	/// </summary>
	[Fact]
	public void PauseThenResumePlaysOnAndRetreatLoses()
	{
		using (Host host = new Host())
		{
			host.Save(() => { });
			// The shot in slice 1 comes after the pause popup's first button resumes play. Slice 2
			// expects Shots: 4 after that single shot.
			string[] t = Texts(host.Run(Group0 + "click Play;wait 8;click PauseButton;texts;click PopupBtn1;shoot Shield1;wait 4;" +
				"texts;key Escape;click PopupBtn2;wait 5;texts;quit"));
			Assert.Contains("PopupText: Game Paused", t[1]);
			Assert.Contains("[Ball] shot from", t[1]);
			Assert.Contains("ShotsText: Shots: 4", t[2]);
			Assert.Contains("WinLooseText: You Lost !", t[3]);
		}
	}

	/// <summary>
	/// A Bonus ball is used up without spending a shot. After that, the same menu slot offers the
	/// next type still in stock.
	/// </summary>
	[Fact]
	public void BonusBallCostsNoShotAndLeavesTheStock()
	{
		using (Host host = new Host())
		{
			// The save holds one Bonus and one Quick ball, written in the player's string form.
			Player p = new Player { isHumanPlayer = true };
			p.AddBall(BallType.Bonus, 1);
			p.AddBall(BallType.Quick, 1);
			host.Save(() => SecurePrefs.SetString("PlayerData", GlobalHelper.PlayerToString(p)));
			// A swipe that starts and ends at one point acts as a tap on a ball icon. The first
			// two picks are both at x 380, and the third is at x 530. Traced shot counts: 5 after
			// the free Bonus shot, 4 after Quick, 3 after the third shot.
			string[] t = Texts(host.Run(Group0 + "click Play;wait 8;click BallMenuButton;texts;swipe 380 200 380 200 0.1;shoot Shield1;wait 4;texts;" +
				"click BallMenuButton;swipe 380 200 380 200 0.1;shoot Box1;wait 4;texts;" +
				"click BallMenuButton;swipe 530 200 530 200 0.1;shoot Balloon;wait 4;texts;quit"));
			Assert.Contains("BallIconCount: 1", t[1]);
			Assert.Contains("[BallIconHelper] Ball chosen: Bonus", t[1]);
			Assert.Contains("[Ball] shot from", t[1]);
			Assert.Contains("ShotsText: Shots: 5", t[2]);
			Assert.Contains("ShotsText: Shots: 4", t[3]); // an emptied type is not chosen again
			Assert.Contains("[BallIconHelper] Ball chosen: Quick", t[3]);
			Assert.Contains("ShotsText: Shots: 3", t[4]); // a type the level keeps no count of shoots too
			// Reads the saved player back after the run to show the spent Bonus ball was written
			// to the save.
			host.Save(() => Assert.Equal(0, GlobalHelper.StringToPlayer(null, SecurePrefs.GetString("PlayerData")).GetBallAmount(BallType.Bonus)));
		}
	}

	[Fact]
	public void RatingShowsOnceAfterSecondChallengeAndEachAnswerActs()
	{
		using (Host host = new Host())
		{
			host.Save(() => SecurePrefs.SetInt("globalScore", 2));
			// After PopupBtn3 closes the prompt, a third retreat in the same run must not bring it
			// back.
			string[] t = Texts(host.Run(Group0 + Retreat + "texts;" + Retreat + "texts;click PopupBtn3;" + Retreat + "texts;quit"));
			Assert.DoesNotContain("How would you rate", t[1]);
			Assert.Contains("How would you rate", t[2]);
			Assert.DoesNotContain("How would you rate", t[3]);
			// A new run counts as a new session, so one finished challenge brings the prompt. That
			// challenge is played on the next level, because the first run's three retreats spent
			// the first level's tries.
			t = Texts(host.Run(Group0 + "click LevelNext;wait 1;" + Retreat + "click PopupBtn1;texts;quit"));
			Assert.Contains("PopupText: Thanks!", t[1]);
			Assert.Contains("HasRated=2", host.Prefs());
		}
		using (Host host = new Host())
		{
			// One earlier session makes this run's first finished challenge bring the prompt.
			host.Save(() => SecurePrefs.SetInt("RateSessions", 1));
			Assert.Contains("[Application] OpenURL market://details?id=", host.Run(Group0 + Retreat + "click PopupBtn2;quit"));
			Assert.Contains("HasRated=1", host.Prefs());
		}
	}

	/// <summary>
	/// Builds 24 challenge levels, twelve per group. Level i needs 2·i points, costs one VIP card
	/// and two water bottles, has three tries and a 600-second cooldown, and is locked by points
	/// unless it is level 0. The root is group 1's first level, 12, and the method returns level
	/// 14.
	/// </summary>
	static Level Levels(int score)
	{
		Engine.Reset();
		GameDataHolder.instance = new GameObject().AddComponent<GameDataHolder>();
		GameDataHolder.instance.gameObject.SetActive(false); // no saving without the loader
		PlayerDataHolder.instance = new GameObject().AddComponent<PlayerDataHolder>();
		PlayerDataHolder.instance.globalScore = score;
		for (int i = 0; i < 24; i++)
		{
			Level l = new Level { levelType = ELevelType.challengeLevel, requiredPoints = 2 * i, costToUnlockPremium = 1, isLockedByPoints = i > 0, group = i / 12, coolDownTime = 600, tries = 3, triesLeft = 3, costToUnlockWater = 2 };
			l.SetID(i);
			GameDataHolder.instance.challengeLevels[i] = l;
		}
		GameDataHolder.instance.levelGroups[0] = new LevelGroup { firstLevelID = 0 };
		GameDataHolder.instance.levelGroups[1] = new LevelGroup { firstLevelID = 12 };
		return GameDataHolder.instance.challengeLevels[14];
	}

	/// <summary>
	/// Sums one card per level, walking back from 14 to the first open level. With 0 points only
	/// level 0 is open, so levels 1–14 cost 14. Unlocking level 5 stops the walk there, leaving
	/// 6–14: 9. With 20 points every level needing at most 20 counts as open, leaving 11–14: 4.
	/// </summary>
	[Fact]
	public void VipSumWalksBackToTheFirstOpenLevel()
	{
		Assert.Equal(14, Levels(0).CalculateVipsToUnlock());
		GameDataHolder.instance.challengeLevels[5].isLockedByPoints = false;
		Assert.Equal(9, GameDataHolder.instance.challengeLevels[14].CalculateVipsToUnlock());
		Assert.Equal(4, Levels(20).CalculateVipsToUnlock());
	}

	/// <summary>
	/// Training and tournament levels unlock from their own tables. Two cards each out of five
	/// leaves one.
	/// </summary>
	[Fact]
	public void VipCardsUnlockTrainingAndTournamentLevelsOfTheirOwnType()
	{
		Levels(0);
		PlayerDataHolder.instance.premiumPoints = 5;
		foreach (ELevelType type in new[] { ELevelType.trainingLevel, ELevelType.tournamentLevel })
		{
			Level l = new Level { levelType = type, requiredPoints = 5, costToUnlockPremium = 2, isLockedByPoints = true };
			(type == ELevelType.trainingLevel ? GameDataHolder.instance.trainingLevels : GameDataHolder.instance.tournamentLevels)[0] = l;
			Assert.True(l.VipUnlock());
			Assert.False(l.isLockedByPoints);
		}
		Assert.Equal(1, PlayerDataHolder.instance.premiumPoints);
	}

	/// <summary>
	/// A level with tries left is not time-locked. With none, TimeLockCheck starts the 600-second
	/// cooldown. Once its end point has passed, the level unlocks with all three tries back. When
	/// every level in group 1 has trophies, an emptied level no longer locks.
	/// </summary>
	[Fact]
	public void CooldownStartsWhenTriesRunOutAndEndsWithTriesBack()
	{
		Level l = Levels(0);
		Assert.False(l.TimeLockCheck(false, false));
		l.triesLeft = 0;
		Assert.True(l.TimeLockCheck(false, false));
		// A range, because the clock moves between starting the cooldown and reading it.
		Assert.InRange(l.CompreTimeInLockDown().TotalSeconds, 590, 600);
		// Puts the cooldown's end one second in the past, so the next check finds it over.
		l.coolDownTimePoint = DateTime.Now.AddSeconds(-1);
		Assert.False(l.TimeLockCheck(false, false));
		Assert.Equal((3, false), (l.triesLeft, l.isLockedByTime));
		for (int i = 12; i < 24; i++)
			GameDataHolder.instance.challengeLevels[i].scoreTrophies = 1;
		l.triesLeft = 0;
		Assert.False(l.TimeLockCheck(false, false));
	}

	[Fact]
	public void WaterUnlockRefillsTriesWhenThereIsEnoughWater()
	{
		// One bottle is short of the two-bottle cost, so both the check and the unlock must fail.
		// Three bottles pay two, leaving one, and the three tries come back.
		Level l = Levels(0);
		l.triesLeft = 0;
		l.StartCoolDown();
		PlayerDataHolder.instance.waterBottles = 1;
		Assert.False(l.HasEnoughWaterToSkip() || l.WaterUnlock());
		PlayerDataHolder.instance.waterBottles = 3;
		Assert.True(l.WaterUnlock());
		Assert.Equal((3, false, 1), (l.triesLeft, l.isLockedByTime, PlayerDataHolder.instance.waterBottles));
	}

	/// <summary>
	/// While the controller cannot shoot, assigning a new ball type leaves it at Basic. The test
	/// stores the registered controller into LevelController's private static _instance so that
	/// LevelController.instance is this controller.
	/// </summary>
	[Fact]
	public void BallChoiceIsIgnoredWhileAShotFlies()
	{
		Engine.Reset();
		LevelControllerChallenge lc = Engine.RegisterPrefab("test/lc", () => new GameObject().AddComponent<LevelControllerChallenge>().gameObject).GetComponent<LevelControllerChallenge>();
		typeof(LevelController).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, lc);
		lc.canShoot = false;
		LevelControllerChallenge.ballType = BallType.Bonus;
		Assert.Equal(BallType.Basic, LevelControllerChallenge.ballType);
	}

	[Theory]
	[InlineData(0, 0, 2)]
	[InlineData(4, 0, 1)]
	[InlineData(4, 2, 5)]
	public void RatingThresholdDependsOnTheSession(int sessions, int rated, int challengesToShow)
	{
		Engine.Reset();
		SecurePrefs.SetInt("RateSessions", sessions);
		SecurePrefs.SetInt("HasRated", rated);
		// Resets every non-constant private static field of RatingManager to a fresh default of
		// its type. This stops counts from one case reaching the next, and it runs again at the
		// end.
		Action reset = () => { foreach (FieldInfo f in typeof(RatingManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
			if (!f.IsLiteral) f.SetValue(null, Activator.CreateInstance(f.FieldType)); };
		reset();
		RatingManager.Init();
		int n = 0;
		// The cap of five means a prompt that never shows ends with n = 5. Traced: 0 sessions need
		// two challenges, 4 sessions need one, and HasRated 2 keeps the prompt from ever showing.
		while (!RatingManager.ShouldShow() && n < 5)
		{
			RatingManager.IncrementChallengeCount();
			n++;
		}
		Assert.Equal(challengesToShow, n);
		RatingManager.HasShown();
		Assert.False(RatingManager.ShouldShow());
		// Init counts one more session in the saved value.
		Assert.Equal(sessions + 1, SecurePrefs.GetInt("RateSessions"));
		reset();
	}

	/// <summary>
	/// Presses RateBad through the popup's own camera, with a press, 0.1 s, a release and 0.1 s
	/// more. The test then expects HasRated 2 and the thanks group shown in place of the rating
	/// group.
	/// </summary>
	[Fact]
	public void RatePopupButtonsActThroughTheTouchCamera()
	{
		Engine.Reset();
		MenuScene.Register();
		RatingPopup.Create();
		Engine.Step();
		RatingPopup popup = UnityEngine.Object.FindObjectOfType<RatingPopup>();
		Camera cam = popup.GetComponentInChildren<Camera>();
		Vector3 at = cam.WorldToScreenPoint(GameObject.Find("RateBad").transform.position);
		Engine.PointerDown(at);
		Engine.Run(0.1f);
		Engine.PointerUp(at);
		Engine.Run(0.1f);
		Assert.Equal(2, SecurePrefs.GetInt("HasRated"));
		Assert.True(popup.thanksGroup.activeSelf && !popup.rateGroup.activeSelf);
	}
}
