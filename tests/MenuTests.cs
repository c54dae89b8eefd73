/*
 * Exercises menu navigation. One scripted Host run walks through shop tabs, carousels, Back and
 * the exit popup, and the test checks its log. The direct tests build minimal page chains and a
 * three-pane carousel after Engine.Reset and drive the components by calling them. After cuts one
 * command's output from the log. Page and Sleeping make the game objects, and Carousel wires a
 * PaneSwipeNew to its PaneNext and PanePrev arrows.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PlayerFindsTheWayThroughPagesTabsCarouselsAndTheExitPopup()
	{
		using (Host host = new Host())
		{
			host.Save(() => { });
			// A swipe that starts and ends at the same point acts as a tap: (20, 680) hits Back
			// and (65, 80) hits a challenges entry. The longer swipes drag the shop pages and the
			// mode carousel.
			string log = host.Run("wait 12;texts;click ToShop;wait 1;click ShopFreeTab;wait 1;swipe 1150 210 100 210 0.5;wait 2;swipe 20 680 20 680;wait 1;"
				+ "swipe 1000 415 200 415 0.5;wait 2;click ModeNext;wait 2;swipe 65 80 65 80;wait 1;key Escape;wait 1;"
				+ "key Escape;wait 1;click PopupBtn2;wait 1;key Escape;wait 1;click PopupBtn1;wait 3;texts");
			Assert.DoesNotContain("EXCEPTION", log);
			// The home counters must be logged together in this order.
			Assert.Contains("[Text] VipCount: 0\n[Text] WaterCount: 1\n[Text] CupCount: 0", log);
			// SnapToEdge: counters right, Back left (tapped at x 20); PositionEvenly: ToChallenges tapped at x 65.
			Assert.Contains("[Host] Counters at screen x 1120", log);
			// Only the shop page is reported; the tab shows its state; Back goes home.
			Assert.DoesNotContain("Screen: ShopMainPage", log);
			Assert.Contains("Screen: ShopVipPage", log);
			Assert.Contains("[Host] ShopFreeTab shows the selected half\n[Host] ShopVipTab shows the plain half", After(log, "click ShopFreeTab"));
			Assert.Contains("[Host] ShopFreePage at pane 1", After(log, "swipe 1150 210 100 210 0.5"));
			Assert.Contains("Screen: HomeImage", After(log, "swipe 20 680 20 680"));
			Assert.Contains("[Host] ModeCarousel at pane 1", log);
			Assert.Contains("[Host] ModeNext looks inactive", log);
			Assert.Contains("[Host] ModeCarousel at pane 2", log);
			Assert.Contains("target page: ChallengePage", After(log, "swipe 65 80 65 80"));
			// Escape: back home, then the exit popup; Cancel closes it (Escape opens it again), OK quits.
			Assert.Contains("Screen: HomeImage", After(log, "key Escape"));
			Assert.Contains("clicked: popupBtn2", log);
			Assert.Contains("clicked: popupBtn1", log);
			// Quitting from the exit popup ends the run, so the final wait command is never
			// echoed.
			Assert.DoesNotContain("> wait 3", log);
		}
	}

	// The host's lines in answer to the first command cmd.
	static string After(string log, string cmd)
	{
		// Skips the echoed "> cmd" line, where cmd.Length + 3 covers "> " and the newline. It then
		// cuts at the next echoed command, so cmd must be followed by another command in the log.
		string from = log.Substring(log.IndexOf("> " + cmd + "\n") + cmd.Length + 3);
		return from.Substring(0, from.IndexOf("\n> "));
	}

	/// <summary>
	/// Makes a named page whose PageController links back to prev. Back follows these links.
	/// </summary>
	static GameObject Page(string name, GameObject prev)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<PageController>().prevPage = prev;
		return go;
	}

	[Fact]
	public void BackWalksAlongPrevPageThenOpensTheExitPopupOnHome()
	{
		// Clears PlayerInfoController's static updatables and adds a camera tagged PopupCamera. It
		// also adds a PopupHelper whose popup prefab is an "Exit" object with a TextMesh, so the
		// popup that Back opens can be found and its text read.
		Engine.Reset();
		typeof(PlayerInfoController).GetField("updatables", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		new GameObject("PopupCam").AddComponent<Camera>().tag = "PopupCamera";
		PopupHelper helper = new GameObject("Popups").AddComponent<PopupHelper>();
		helper.popupBase = Engine.RegisterPrefab(null, () =>
		{
			GameObject p = new GameObject("Exit");
			p.AddComponent<PopupController>().popupText = p.AddComponent<TextMesh>();
			return p;
		});
		GameObject home = Page("HomeImage", null), challenge = Page("ChallengePage", home), levels = Page("LevelsPage", challenge);
		challenge.SetActive(false);
		levels.SetActive(false);
		// Only home is recorded as the active page before the first step.
		BasicButton.activePages = new Dictionary<int, GameObject> { { 0, home } };
		BasicButton button = new GameObject("PageButton").AddComponent<BasicButton>();
		Engine.Step();

		// Two clicks open the challenge page, then the levels page. Each Back shows the prevPage
		// of the current page. On home, whose prevPage is null, Back opens the quit popup.
		button.targetPage = challenge;
		button.OnClick();
		button.targetPage = levels;
		button.OnClick();
		BackButton.Back();
		Assert.True(challenge.activeSelf && !levels.activeSelf);
		BackButton.Back();
		Assert.True(home.activeSelf && !challenge.activeSelf);
		Assert.Null(Object.FindObjectOfType<PopupController>());
		// inputEnabled is static, so it is saved before the popup and restored afterwards to keep
		// it from carrying into other tests.
		bool input = MainMenuController.inputEnabled;
		BackButton.Back();
		Assert.Equal("Do you want to quit?", Object.FindObjectOfType<PopupController>().popupText.text);
		MainMenuController.inputEnabled = input;
	}

	// Wakes when activated, with its inspector values set.
	static GameObject Sleeping(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Builds a three-pane carousel with arrows, panes spaced 100 apart. Each object is created
	/// inactive so its fields are set before it wakes. All three get an unlit material so the
	/// arrows can swap textures. Running 0.2 s lets them start.
	/// </summary>
	static PaneSwipeNew Carousel(out PaneNext next, out PanePrev prev)
	{
		Engine.Reset();
		PaneSwipeNew.swipeDisabled = false;
		PaneSwipeNew s = Sleeping("Carousel").AddComponent<PaneSwipeNew>();
		s.panes = new List<Transform>();
		for (int i = 0; i < 3; i++)
		{
			Transform pane = new GameObject("Pane" + i).transform;
			pane.parent = s.transform;
			s.panes.Add(pane);
		}
		s.xPosVal = 100;
		s.offsetLastPaneN = s.offsetLastPaneW = 1;
		next = Sleeping("Next").AddComponent<PaneNext>();
		prev = Sleeping("Prev").AddComponent<PanePrev>();
		next.controlledScript = s;
		prev.controlledScript = s;
		next.activeTex = prev.activeTex = new Texture2D(1, 1);
		next.inactiveTex = prev.inactiveTex = new Texture2D(1, 1);
		foreach (Component c in new Component[] { s, next, prev })
		{
			c.gameObject.AddComponent<Renderer>().material = new Material(Shader.Find("Unlit/Texture"));
			c.gameObject.SetActive(true);
		}
		Engine.Run(0.2f);
		return s;
	}

	/// <summary>
	/// Release snaps to the nearest pane. -1.4 goes to pane 1, which puts pane 0 at x -100. -1.6
	/// goes to pane 2. -3.4 lies past the last pane and is held at 2, with pane 2 at 0.
	/// </summary>
	[Fact]
	public void ReleasedCarouselSnapsToTheNearestPaneWithinRange()
	{
		PaneNext next;
		PanePrev prev;
		PaneSwipeNew s = Carousel(out next, out prev);
		s.ActualPosition = -1.4f;
		s.OnTouchUp();
		Engine.Run(1);
		Assert.Equal(1, s.activeItemIndex);
		Assert.Equal(-100f, s.panes[0].localPosition.x);
		s.ActualPosition = -1.6f;
		s.OnTouchUp();
		Engine.Run(1);
		Assert.Equal(2, s.activeItemIndex);
		s.ActualPosition = -3.4f;
		s.OnTouchUp();
		Engine.Run(1);
		Assert.Equal(2, s.activeItemIndex);
		Assert.Equal(0f, s.panes[2].localPosition.x);
	}

	/// <summary>
	/// At pane 0, Next shows its active texture and Prev its inactive one. Three Next clicks stop
	/// at pane 2 and swap both textures, and one Prev makes Next active again.
	/// </summary>
	[Fact]
	public void ArrowsStepTheCarouselAndGoInactiveAtTheEnds()
	{
		PaneNext next;
		PanePrev prev;
		PaneSwipeNew s = Carousel(out next, out prev);
		Assert.Same(next.activeTex, next.renderer.material.mainTexture);
		Assert.Same(prev.inactiveTex, prev.renderer.material.mainTexture);
		next.OnClick();
		Engine.Run(1);
		next.OnClick();
		Engine.Run(1);
		next.OnClick();
		Engine.Run(1);
		Assert.Equal(2, s.activeItemIndex);
		Assert.Same(next.inactiveTex, next.renderer.material.mainTexture);
		Assert.Same(prev.activeTex, prev.renderer.material.mainTexture);
		prev.OnClick();
		Engine.Run(1);
		Assert.Equal(1, s.activeItemIndex);
		Assert.Same(next.activeTex, next.renderer.material.mainTexture);
	}
}
