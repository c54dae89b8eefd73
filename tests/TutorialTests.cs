/*
 * Checks the two-part first-run tutorial. One test runs it through a host script, and the others
 * boot the game in-process and inspect TutorialController's active page. Dispose puts the shared
 * statics back as a finished tutorial leaves them, so later tests start unaffected.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 14 (the tutorial) and the rules it rests on.</summary>
public class TutorialTests : System.IDisposable
{
	/// <summary>The in-process game's statics outlive a test: leave them as a finished tutorial does.</summary>
	public void Dispose()
	{
		GameDataHolder.tutorialInProgress = false;
		PaneSwipeNew.swipeDisabled = false;
		BallIconHelper.tutorialAllowedBall = BallType.Basic;
	}

	/// <summary>
	/// Part1, Training and Part2 are joined into one script for a first run. The coordinates are
	/// screen positions for swipes and taps.
	/// </summary>
	const string Part1 = "wait 2;texts;wait 2;click ToPlayer;wait 1;click ChangeName;wait 1;texts;type Bob;wait 1;click Home;wait 1;" +
		"swipe 1100 415 100 415;wait 1;click TrainingPlay;wait 5;";
	const string Training = "swipe 640 300 640 300 0.1;wait 1;shoot Target1;wait 4;shoot Target2;wait 4;" +
		"click BallMenuButton;wait 1;swipe 380 200 380 200 0.1;wait 1;shoot Target3;wait 4;shoot Target1;wait 6;";
	const string Part2 = "click Back;wait 1;click Group0;wait 1;swipe 640 600 640 600 0.1;wait 2;quit";

	[Fact]
	public void FirstRunPlaysBothPartsAndTheTrainingThenNeverAgain()
	{
		using (Host host = new Host())
		{
			string log = host.Run(Part1 + Training + Part2);
			Assert.DoesNotContain("EXCEPTION", log);
			// The part after the first dump must hold the welcome hint.
			Assert.Contains("[Text] Hint: Welcome! Let's set up your player.", log.Split("> texts")[1]);
			int typed = log.IndexOf("> type Bob");
			// The name hint must appear before the name is typed.
			Assert.Contains("[Text] Hint: Type your name.", log.Substring(0, typed));
			Assert.Contains("[Host] ModeCarousel at pane 1", log);
			Assert.Contains("[GamePlayController] Loading level: type trainingLevel, ID 0", log);
			Assert.Contains("[Tutorial] Shot with Bonus, shots left: 8", log);
			Assert.Contains("[Tutorial] Training over, targets hit: 4", log);
			string part2 = log.Substring(log.IndexOf("[Tutorial] Starting part 2"));
			Assert.Contains("[Tutorial] showing page: 3", part2);
			Assert.Contains("tutorial.part1_completed=1", host.Prefs());
			Assert.Contains("tutorial.part2_completed=1", host.Prefs());
			Assert.Contains("|Bob\"", host.Prefs());

			// A second run on the same saved prefs shows no tutorial page, and ToPlayer opens
			// PlayerPage straight away.
			string again = host.Run("wait 4;click ToPlayer;quit");
			Assert.DoesNotContain("[Tutorial] showing page", again);
			Assert.Contains("target page: PlayerPage", again);
		}
	}

	static void Tap(string name)
	{
		// Takes the last active object with that name, converts its position to screen space
		// through the UI camera and presses there. The half second afterwards lets the tutorial
		// react.
		GameObject go = Engine.SceneObjects().Last(o => o.name == name && o.activeInHierarchy);
		Vector3 at = MainMenuController.instance.UICamera.WorldToScreenPoint(go.transform.position);
		Engine.PointerDown(at);
		Engine.Step();
		Engine.PointerUp(at);
		Engine.Run(0.5f);
	}

	[Fact]
	public void ClickOutsideTheHighlightOrEscapeDoesNotAdvance()
	{
		Host.Boot(0, 0, 6);
		Assert.Equal("ToPlayer", TutorialController.activePage.hilightedObj.name);
		// A tap away from the highlighted object and an Escape press must both leave the highlight
		// on ToPlayer and open no popup.
		Tap("ToAchievements");
		Engine.KeyDown(KeyCode.Escape);
		Engine.Run(0.5f);
		Assert.Equal("ToPlayer", TutorialController.activePage.hilightedObj.name);
		Assert.False(PopupHelper.PopupIsActive());
		Tap("ToPlayer");
		Assert.Equal("ChangeName", TutorialController.activePage.hilightedObj.name);
		// Pressing Home while ChangeName is highlighted must not move on, even four seconds later.
		Tap("Home");
		Engine.Run(4);
		Assert.Equal("ChangeName", TutorialController.activePage.hilightedObj.name);
	}

	[Fact]
	public void PartOneDoneRestartsPartTwoAndBothDoneRunNeither()
	{
		Host.Boot(1, 0, 6);
		Assert.True(GameDataHolder.tutorialInProgress);
		Assert.Equal("Back", TutorialController.activePage.hilightedObj.name);

		Host.Boot(1, 1, 6);
		// StartPart2 is called directly, yet the tutorial must not start.
		TutorialController.StartPart2();
		Engine.Run(0.5f);
		Assert.False(GameDataHolder.tutorialInProgress);
	}

	[Fact]
	public void SpecialBallPageTakesOnlyItsBall()
	{
		Host.Boot(1, 1, 6);
		GamePlayController.instance.LoadLevel(ELevelType.trainingLevel, 0);
		Engine.Run(3);
		GameObject[] pages = InGameTutorialUIController.instance.tutorialInfo;
		// Page 0 is hidden and page 3 is shown by hand, so the ball menu opens under the
		// special-ball page.
		pages[0].SetActive(false);
		pages[3].SetActive(true);
		Engine.Step();
		BallMenu.Open();
		BallIconHelper[] icons = Object.FindObjectsOfType<BallIconHelper>();
		Assert.Equal(4, icons.Length);
		// The third icon gives Basic and keeps swipe input off. Only the second icon, Bonus, turns
		// input back on.
		icons[2].OnClick();
		Assert.Equal(BallType.Basic, LevelControllerTutorial.ballType);
		Assert.False(SwipeCatcher.inputEnabled);
		icons[1].OnClick();
		Assert.Equal(BallType.Bonus, LevelControllerTutorial.ballType);
		Assert.True(SwipeCatcher.inputEnabled);
	}
}
