/*
 * Covers daily rewards, achievements and the player profile. Some tests use Host runs checked
 * against their logs. Others call DailyRewards, Achievements and SecurePrefs after Engine.Reset,
 * with PrefsFile set to null. Prep and SetDaily seed the save before a run. Level, Claim and Next2
 * are script fragments: play a level by shooting two shields, claim its result, and step two
 * levels on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10 (daily reward), 11 (achievements) and 13 (player profile), and the rules they rest on.</summary>
public class ProfileRewardTests
{
	const string Level = "wait 1;click Play;wait 8;shoot Shield1;wait 4;shoot Shield2;wait 6;";
	const string Claim = "click ClaimButton;wait 3;";
	const string Next2 = "click LevelNext;click LevelNext;";

	/// <summary>The host's save with the tutorial done and the rating prompt answered, plus the test's own values.</summary>
	static void Prep(Host host, Action set)
	{
		host.Save(() => { SecurePrefs.SetInt("HasRated", 1); set(); });
	}

	/// <summary>
	/// Stores the last claimed tier and a claim date daysAgo days back. The date uses the invariant
	/// culture, so reading it does not depend on the current locale.
	/// </summary>
	static void SetDaily(int tier, int daysAgo)
	{
		SecurePrefs.SetInt("daily_rewards.last_tier", tier);
		SecurePrefs.SetString("daily_rewards.last_date", DateTime.Now.AddDays(-daysAgo).ToString(CultureInfo.InvariantCulture));
	}

	[Fact]
	public void DailyRewardIsGrantedOnceADayAndCardsShowTheDays()
	{
		using (Host host = new Host())
		{
			// A tier-3 claim yesterday makes today day 4. The first run shows the reward, marks
			// day 3 claimed and day 4 as today. The second run on the same day grants nothing and
			// the counts stay.
			Prep(host, () => SetDaily(3, 1));
			string first = host.Run("wait 12;texts;quit");
			Assert.Contains("[Text] DailyText: Congratulations! You've got 3 water bottles.", first);
			Assert.Contains("[Text] WaterCount: 3", first);
			Assert.Contains("[Text] Day3Claimed: claimed", first);
			Assert.Contains("[Text] Day4Info: TODAY", first);
			Assert.Contains("[Text] Day5Info: DAY 5", first);
			Assert.DoesNotContain("Day5Claimed", first);
			string second = host.Run("wait 12;texts;quit");
			Assert.DoesNotContain("DailyText", second);
			Assert.Contains("[Text] WaterCount: 3", second);
			Assert.Contains("[Text] Day4Info: TODAY", second);
		}
	}

	[Fact]
	public void TierGoesUpNextDayWrapsResetsAfterAMissedDayAndTheSameDayGivesNothing()
	{
		Engine.Reset();
		Engine.PrefsFile = null;
		// Seeds a last claim, re-initializes, and returns the granted tier. Traced: 3 yesterday
		// gives 4, which is saved, and a second read the same day gives 0. 7 yesterday wraps to 1.
		// 5 two days ago, a missed day, resets to 1.
		Func<int, int, int> tier = (last, daysAgo) => { SetDaily(last, daysAgo); DailyRewards.Init(); return DailyRewards.GetRewardTier(); };
		Assert.Equal(4, tier(3, 1));
		Assert.Equal(0, DailyRewards.GetRewardTier());
		Assert.Equal(4, SecurePrefs.GetInt("daily_rewards.last_tier"));
		Assert.Equal(1, tier(7, 1));
		Assert.Equal(1, tier(5, 2));

		// A date saved under one locale is read the same under another.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Grants under th-TH, then re-reads under en-US. Nothing more is granted, so the claim
		// written under one culture reads back as today under the other.
		CultureInfo.CurrentCulture = new CultureInfo("th-TH");
		Assert.Equal(1, tier(5, 2));
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		DailyRewards.Init();
		Assert.Equal(0, DailyRewards.GetRewardTier());
		CultureInfo.CurrentCulture = culture;
	}

	[Fact]
	public void TenthTntHitIsQueuedUntilSignInAndItsClaimPaysOnce()
	{
		using (Host host = new Host())
		{
			// Nine TNT hits are saved, so the TNT shot in the level is the tenth. Achievement 400
			// is queued while signed out and reported after SignIn. Clicking Claim400 twice must
			// pay once, and a later run loads it as done and pays nothing.
			Prep(host, () => SecurePrefs.SetInt("TNT", 9));
			string log = host.Run("wait 12;click ToChallenges;click Group0;wait 1;click Play;wait 8;shoot TNT;wait 6;" + Claim
				+ "click Home;click SignIn;wait 1;click ToAchievements;click Claim400;click Claim400;texts;quit");
			int queued = log.IndexOf("[Achiev] Queuing achievement, id: 400");
			int signedIn = log.IndexOf("[GameServices] Player signed in");
			// The whole log is the failure message, so a wrong order can be read from the failing
			// test.
			Assert.True(queued > 0 && log.IndexOf("[Achiev] Reporting queued achievements") > queued, log);
			Assert.True(signedIn > 0 && log.IndexOf("[GameServices] Reported achievement TNT1") > signedIn, log);
			Assert.Single(log.Split('\n'), l => l == "claiming reward...");
			Assert.Contains("[Text] WaterCount: 4", log);
			Assert.Contains("[Text] Achiev400Claimed: claimed", log);
			string again = host.Run("wait 12;click ToAchievements;click Claim400;quit");
			Assert.Contains("[Achievs] Loaded: [TNT1]", again);
			Assert.DoesNotContain("claiming reward...", again);
		}
	}

	[Fact]
	public void ThreePerfectFirstClearsAndAGroupsTwelfthLevelUnlockTheirAchievements()
	{
		using (Host host = new Host())
		{
			// globalScore 30 opens the levels stepped to. Counting the first level as 0, the
			// script plays levels 4, 6, 8 and 11. Level 11 is the group's twelfth, and it is
			// cleared with two extra targets. The test expects achievements 200 and 0 done and 1
			// still locked.
			Prep(host, () => SecurePrefs.SetInt("globalScore", 30));
			string log = host.Run("wait 12;click ToChallenges;click Group0;" + Next2 + Next2 + Level + Claim + Next2 + Level + Claim
				+ Next2 + Level + Claim + Next2 + "click LevelNext;" + Level + "shoot Shield3;wait 4;shoot Trash;wait 6;" + Claim
				+ "click Home;click ToAchievements;texts;quit");
			Assert.Contains("[Achiev] Sending achievement, id: 200", log);
			Assert.Contains("[Achievs] Completed achiev: ChallengeGroup1Completed", log);
			Assert.DoesNotContain("Achiev200Locked", log);
			Assert.DoesNotContain("Achiev0Locked", log);
			Assert.Contains("Achiev1Locked", log);
		}
	}

	[Fact]
	public void CompletedAchievementListIsReadBackFromItsString()
	{
		Engine.Reset();
		Engine.PrefsFile = null;
		// Completed achievements are stored as dot-separated ids. Loading "1.9.105" and completing
		// ChallengeGroup8Completed must add 108, keep the others, and leave 1 as the first entry.
		SecurePrefs.SetString(Achievements.prefsKey, "1.9.105");
		Achievements.Load();
		Achievements.CompleteAchiev(AchievID.ChallengeGroup8Completed);
		string[] saved = SecurePrefs.GetString(Achievements.prefsKey).Split('.');
		Assert.Equal("1", saved[0]);
		Assert.Subset(new HashSet<string>(saved), new HashSet<string> { "9", "105", "108" });
	}

	[Fact]
	public void TypedNameIsFilteredAndSavedCancelKeepsItAndGenderSwapsThePreview()
	{
		using (Host host = new Host())
		{
			Prep(host, () => { });
			// The typed name contains characters the filter drops. The saved name keeps letters,
			// digits, _, - and the space. The second ChangeName is cancelled, so the first name
			// stays, and Female swaps the preview model.
			string log = host.Run("wait 12;click ToPlayer;click ChangeName;type Ann!é_Z-9 x;click ChangeName;cancel;click Female;quit");
			Assert.Contains("|Ann_Z-9 x\"", host.Prefs());
			Assert.Contains("[CharCamera] Showing the Female model", log);
		}
	}

	[Fact]
	public void GenderButtonMarksItselfAndTheLevelPlayerWearsTheNationalitySuit()
	{
		// Boots online and calls Program's private static Run once per command, then inspects the
		// scene. find takes the last object with the given name.
		Engine.Offline = false;
		Host.Boot();
		MethodInfo run = typeof(Program).GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);
		Action<string> cmds = s => { foreach (string c in s.Split(';')) run.Invoke(null, new object[] { c }); };
		Func<string, GameObject> find = n => Engine.SceneObjects().Last(o => o.name == n);
		cmds("click ToPlayer;click Female");
		GenderButton male = find("Male").GetComponent<GenderButton>(), female = find("Female").GetComponent<GenderButton>();
		Assert.Same(female.activeMat, female.textBackground.sharedMaterial);
		Assert.Same(male.inactiveMat, male.textBackground.sharedMaterial);
		Assert.True(find("FemaleModel").activeSelf && !find("MaleModel").activeSelf);
		// In a level the shooter is the female one, and its Body's first material carries the
		// nationality's female suit.
		cmds("click Home;click ToChallenges;click Group0;wait 1;click Play;wait 8");
		Transform shooter = LevelController.instance.shooter;
		Assert.StartsWith("ShooterFemale", shooter.name);
		Texture suit = shooter.Find("Body").renderer.sharedMaterials[0].mainTexture;
		Assert.NotNull(suit);
		Assert.Same(PlayerDataHolder.instance.player.nationality.GetSuitForFemale(), suit);
	}
}
