/*
 * Tests level choice and challenge play in two ways. Scripted runs go through Host, and the test
 * searches the returned log for screens, text values and exceptions, often comparing positions in
 * the log to check order. In-process runs use Level0 to boot the game and load a challenge level,
 * then drive LevelControllerChallenge directly. Evaluate finishes a game by setting shotsLeft and
 * invoking the private EvaluateGame by reflection, then reads GameDataHolder.instance.lastResults.
 * Every in-process test boots through Host.Boot, directly or through Level0, before it touches the
 * singletons.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Jobs 4 (choose a level) and 5 (play a challenge), and the rules they rest on.</summary>
public class LevelTests
{
	/// <summary>
	/// Shared prefix of the scripted runs, as ';'-separated commands: it goes from the start screen
	/// to the level list of group 0.
	/// </summary>
	const string ToGroup0 = "wait 12;click ToChallenges;click Group0;wait 1;";

	[Fact]
	public void FirstGroupFirstLevelShowsItsDetails()
	{
		using (Host host = new Host())
		{
			host.Save(() => { });
			// Play waits while the details are open, and goes once they are closed.
			string log = host.Run(ToGroup0 + "click Details;texts;wait 1;click Play;wait 1;click Details;wait 1;click Play;wait 1;quit");
			// The first Play comes while the details are open, so LevelStart_0 must be logged only
			// after the last Details click, the one that closes them.
			Assert.True(log.IndexOf("Screen: LevelStart_0") > log.LastIndexOf("> click Details"), log);
			Assert.Contains("[CountrySelectionController] Showing group 0, levels from 0", log);
			Assert.Contains("[Text] LevelInfoName: Level 1", log);
			Assert.Contains("[Text] Req2Shots: in 3 shots or less", log);
			Assert.Contains("[Text] Reward2_1Cnt: x2", log);
			Assert.Contains("[Text] LevelName: Level 2", log);
			Assert.Contains("[Text] RequiredPoints: 2", log);
			Assert.DoesNotContain("EXCEPTION", log);
		}
	}

	[Fact]
	public void WinLevelClaimAndBackToMenuWithCupsSaved()
	{
		using (Host host = new Host())
		{
			host.Save(() => { });
			string log = host.Run(ToGroup0 + "texts;click Play;wait 2.5;swipe 640 500 640 500 0.1;wait 4;" +
				"swipe 640 20 392 322 0.3;wait 4;shoot Shield2;wait 6;texts;click ClaimButton;wait 2;texts;quit");
			Assert.DoesNotContain("EXCEPTION", log);
			Assert.Contains("[GamePlayController] Loading level: type challengeLevel, ID 0", log);
			// A result of -1 (not found) fails the skipped > 0 check, so the intro reset must be
			// logged, and logged before the aiming swipe.
			int skipped = log.IndexOf("reseting animation");
			int swipe = log.IndexOf("> swipe 640 20");
			Assert.True(skipped > 0 && skipped < swipe, "a tap skips the intro");
			// Only the log between the swipe and the shoot command is searched, so the target
			// sound must come from the swipe's own shot.
			Assert.Contains("snd_ballTarget", log.Substring(swipe, log.IndexOf("> shoot Shield2") - swipe)); // a quick swipe at Shield1 hits it
			int claim = log.IndexOf("> click ClaimButton");
			// Text logged before the claim click belongs to the results screen and text logged
			// after it to the menu, so each check reads the right screen.
			string results = log.Substring(0, claim), menu = log.Substring(claim);
			Assert.Contains("[Text] WinLooseText: You Won !", results);
			Assert.Contains("[Text] InShotsText: / 2 shots", results);
			Assert.Contains("[Text] Reward1v2Num: 3", results);
			Assert.Contains("[Text] ClaimText: Claim", results);
			Assert.Contains("[BackFromLevel] back from level 0, group 0, list position 0", menu);
			Assert.Contains("[Text] LevelCups: 3/3", menu);
			Assert.Contains("[Text] CupCount: 3", menu);
			// The first WaterCount comes from the texts command before Play, so it is the count
			// before the win; if it read 10, the save below must hold 13.
			int water = int.Parse(Regex.Match(log, @"\[Text\] WaterCount: (\d+)").Groups[1].Value);

			host.Save(() =>
			{
				Level saved = null;
				GlobalHelper.StringToLevel(ref saved, SecurePrefs.GetString("challengeLevel0"));
				// Inside the Save action the prefs must hold 3 cups in globalScore, the earlier
				// water plus 3 bottles, and 3 trophies on level 0's saved string.
				Assert.Equal((3, water + 3, 3), (SecurePrefs.GetInt("globalScore"), SecurePrefs.GetInt("waterBottles"), saved.scoreTrophies));
			});
		}
	}

	/// <summary>The game started in-process with the tutorial done, in level 0 (5 shots, 2 shields;
	/// gold in 2 shots, silver 3, bronze 4) or another, with the given earlier best.</summary>
	static LevelControllerChallenge Level0(int best = 0, int id = 0)
	{
		// The earlier best is written into the game data before LoadLevel, then the engine runs
		// for a while so the level is in play when the controller is returned.
		Host.Boot();
		GameDataHolder.instance.challengeLevels[id].scoreTrophies = best;
		GamePlayController.instance.LoadLevel(ELevelType.challengeLevel, id);
		Engine.Run(3);
		return (LevelControllerChallenge)LevelController.instance;
	}

	static LevelResults Evaluate(LevelControllerChallenge lc, int shotsFired)
	{
		// Level 0 allows 5 shots, so shotsFired 1 leaves shotsLeft at 4 when EvaluateGame reads
		// it.
		lc.shotsLeft = lc.thisLevel.maxShots - shotsFired;
		typeof(LevelControllerChallenge).GetMethod("EvaluateGame", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lc, null);
		return GameDataHolder.instance.lastResults;
	}

	/// <summary>
	/// Columns are shots fired, earlier best, expected score, then cups, water and VIP points
	/// gained. For example, with a best of 2, a 1-shot win scores 3 but pays only the one cup above
	/// 2, no water, and 1 VIP point.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 3, 3, 3, 1)]
	[InlineData(3, 0, 2, 2, 3, 0)]
	[InlineData(4, 0, 1, 1, 1, 0)]
	[InlineData(5, 0, 0, 0, 0, 0)]
	[InlineData(1, 2, 3, 1, 0, 1)]
	[InlineData(3, 2, 2, 0, 0, 0)]
	[InlineData(1, 3, 3, 0, 0, 0)]
	public void WinScoresByShotsAndPaysOnlyTiersAboveTheEarlierBest(int shots, int best, int score, int cups, int water, int vip)
	{
		LevelControllerChallenge lc = Level0(best);
		PlayerDataHolder p = PlayerDataHolder.instance;
		var before = (p.globalScore, p.waterBottles, p.premiumPoints);
		// Emptying activeBlockers makes every row count as a cleared level, so the score depends
		// on shots alone.
		lc.activeBlockers.Clear();
		// The counter is reset so that the check below sees only this one evaluation.
		GameDataHolder.sessionPerfectScores = 0;
		LevelResults r = Evaluate(lc, shots);
		Assert.Equal(score == 3 && best < 3 ? 1 : 0, GameDataHolder.sessionPerfectScores); // a first perfect score only
		Assert.True(r.won);
		Assert.Equal(score, r.score);
		Assert.Equal((before.globalScore + cups, before.waterBottles + water, before.premiumPoints + vip), (p.globalScore, p.waterBottles, p.premiumPoints));
		Assert.Equal(System.Math.Max(score, best), lc.thisLevel.scoreTrophies);
	}

	[Fact]
	public void EvaluationWinsOnAllTargetsAndLosesOnShotsOrTntBeforeAShield()
	{
		LevelControllerChallenge lc = Level0();
		// The TNT blocker is made on the spot and is not in activeBlockers; only its type matters
		// to reactOnContact.
		Blocker shield = lc.activeBlockers[0], tnt = new Blocker { blockerType = Type.BoxTNTMedium };
		lc.reactOnContact(shield);
		lc.reactOnContact(tnt);
		// With one shield still up and one shot left, the game goes on and the level scene stays
		// loaded.
		Evaluate(lc, 4);
		Assert.Equal((int)ELevels.level, Application.loadedLevel);
		// With all 5 shots used and a shield still up, the game is lost and the results scene is
		// loaded, with nothing shown as gained.
		Assert.False(Evaluate(lc, 5).won);
		Assert.Equal((int)ELevels.results, Application.loadedLevel);
		Assert.False(Object.FindObjectOfType<WinLooseInfo>().gained.activeSelf);

		lc = Level0();
		lc.reactOnContact(tnt);
		// The values are copied first, because hits remove entries from activeBlockers while the
		// loop runs.
		foreach (Blocker b in new System.Collections.Generic.List<Blocker>(lc.activeBlockers.Values)) lc.reactOnContact(b);
		Assert.False(Evaluate(lc, 1).won);

		lc = Level0();
		// Hitting every target wins even when the last of the 5 shots is used.
		foreach (Blocker b in new System.Collections.Generic.List<Blocker>(lc.activeBlockers.Values)) lc.reactOnContact(b);
		Assert.True(Evaluate(lc, 5).won);
	}

	[Fact]
	public void BoxAndTntHitsCountOncePerObject()
	{
		LevelControllerChallenge lc = Level0();
		// Id 7 is reported twice, but it still counts once, so each counter ends at 2 and not 3.
		foreach (int id in new[] { 7, 7, 8 })
		{
			lc.BoxCounterIncrease(id);
			lc.TNTCounterIncrease(id);
		}
		Assert.Equal((2, 2), (SecurePrefs.GetInt("BoxHits"), SecurePrefs.GetInt("TNT")));
	}

	[Fact]
	public void GroupLockedByPointsStaysShutUnlessOpenedBefore()
	{
		Host.Boot();
		CountrySelectionController country = Object.FindObjectOfType<CountrySelectionController>();
		// Group 1 is still locked by points, so selecting it leaves the levels page hidden and
		// does not mark the group as unlocked.
		CountrySelectionController.SelectLevelGroup(1);
		Assert.False(country.levelsPage.activeSelf);
		Assert.False(PlayerDataHolder.instance.alreadyUnlockedGroups[1]);
		PlayerDataHolder.instance.alreadyUnlockedGroups[1] = true;
		CountrySelectionController.SelectLevelGroup(1);
		Assert.True(country.levelsPage.activeSelf);
		// Once the group is marked as opened before, its first pane shows level ID 12.
		Assert.Equal(12, country.levelsCarousel.panes[0].GetComponent<LevelHelper>().l.ID);
	}

	/// <summary>A straight shot at the place, as SwipeCatcher hands it on, and the 2 s of its flight.</summary>
	static void ShootAt(LevelControllerChallenge lc, Vector3 at)
	{
		// The control point is halfway between the ball and the target, so the curve is a straight
		// line.
		lc.Shoot(new CurveParams(at, (lc.ball.position + at) * 0.5f, at, 0, 0, 0, lc.ball.position));
		Engine.Run(2);
	}

	[Fact]
	public void AShotAfterTheBinHitsAndAMovingShieldCountsOnceHit()
	{
		LevelControllerChallenge lc = Level0(0, 1);
		// The first shot goes into the bin. After its flight the ball is inactive, and the engine
		// runs again before the next shot.
		ShootAt(lc, GameObject.Find("TrashOpening").transform.position);
		Assert.False(lc.ball.gameObject.activeSelf);
		Engine.Run(2);
		int targets = lc.activeBlockers.Count;
		ShootAt(lc, GameObject.Find("Shield1").transform.position);
		// The shot at Shield1 removes exactly one target, and shotsLeft reads 5 after both shots.
		Assert.Equal((targets - 1, 5), (lc.activeBlockers.Count, lc.shotsLeft));

		// Level 3's (id 2) first shield swings side to side; the shot is timed to meet it back at its start place.
		lc = Level0(0, 2);
		Transform shield = GameObject.Find("Shield1").transform;
		Vector3 start = shield.position;
		Engine.Run(2.5f);
		Assert.NotEqual(start.x, shield.position.x);
		ShootAt(lc, start);
		// Single passes only if the moving shield was removed, leaving one blocker.
		Assert.Single(lc.activeBlockers);
		Vector3 hit = shield.position;
		Engine.Run(0.5f);
		// A hit shield stops swinging: 0.5 more of engine time leaves its x where the hit found
		// it.
		Assert.Equal(hit.x, shield.position.x);
	}
}
