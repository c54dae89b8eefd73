/*
 * Covers level-scene helpers: the camera intro, UI item scaling, the ball menu, tournaments,
 * spotlight and crowd flash, the shadow blob, the preview camera and the screen fitter. Two tests
 * play a level through Host with PlayLevel. The rest build only the objects a component needs
 * after Engine.Reset, drive time with Engine.Run, Step and pointer calls, and then read transforms
 * and states.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneHelperTests
{
	// An old-version save: the player exists, so the tutorial is skipped.
	static string PlayLevel(Host host, string then)
	{
		// The prefs file holds only a globalScore line. The steps in then run in the level before
		// quitting.
		File.WriteAllText(host.PrefsFile, "globalScore=7\n");
		return host.Run("wait 12;click ToChallenges;click Group0;click Play;wait 5;" + then + ";quit");
	}

	[Fact]
	public void LevelHelpersRunAndATapSkipsTheIntro()
	{
		using (Host host = new Host())
		{
			// Tapping Shield1 during the intro resets it. The camera clip must stop after the
			// reset line, and turning 1 must end before turning 2 starts.
			string log = PlayLevel(host, "click Shield1;wait 12");
			Assert.Contains("[Animation] play camera_anim1", log);
			Assert.Contains("reseting animation", log);
			Assert.Contains("[Animation] stop camera_anim1", log.Substring(log.IndexOf("reseting animation")));
			Assert.Contains("end turning 1\nturning 2", log);
			Assert.DoesNotContain("EXCEPTION", log);
		}
	}

	[Fact]
	public void MenuItemIsScaledAndBallMenuItemOpensAndCloses()
	{
		using (Host host = new Host())
		{
			// Four taps on UIItem-900, some with waits between. The log must show the item created
			// and scaled, an opening that ends, an opened menu closing, and twice an opening
			// started from closed.
			string log = PlayLevel(host, "click UIItem-900;click UIItem-900;wait 1;click UIItem-900;wait 1;click UIItem-900");
			Assert.Contains("Created UIItem1 under key 0\nScalingscaleXDown", log);
			Assert.Contains("State: opening\nEND State: opening", log);
			Assert.Contains("State: opened\nEND State: closing", log);
			Assert.Equal(2, log.Split("State: closed\nEND State: opening").Length - 1);
		}
	}

	[Fact]
	public void TournamentStartsWithFourAIContestantsThenContinues()
	{
		// OpenTournament on level 1 fills the contestants with four distinct AI players and marks
		// the tournament in progress. Preparing again must keep the same array. Level 0, with its
		// info cleared, gets a new tournament.
		Host.Boot();
		GameDataHolder data = GameDataHolder.instance;
		UIAction play = new UIAction(EMainActionType.OpenTournament, 1, 0, string.Empty, 0, null);
		data.PrepareTournament(play);
		TournamentInfo info = data.tournamentLevels[1].GetTournamentInfo();
		Player[] first = info.contestants;
		Assert.True(info.tournamentInProgress);
		Assert.Equal(4, first.Where(p => p != null && !p.isHumanPlayer).Distinct().Count());
		data.PrepareTournament(play);
		Assert.Same(first, info.contestants);

		data.tournamentLevels[0].SetTournamentInfo(null);
		data.PrepareTournament(new UIAction(EMainActionType.OpenTournament, 0, 0, string.Empty, 0, null));
		Assert.True(data.tournamentLevels[0].GetTournamentInfo().tournamentInProgress);
	}

	[Fact]
	public void ContestantsAreFourDifferentPlayersTheLastToo()
	{
		Engine.Reset();
		GameDataHolder data = new GameObject().AddComponent<GameDataHolder>();
		// With exactly four players, choosing contestants must return all four, the last one too.
		for (int i = 0; i < 4; i++)
			data.players[i] = new Player { nationality = new Nationality() };
		Assert.Equal(data.players.Values.ToHashSet(), data.ChooseRandomPlayerForTournament().ToHashSet());
	}

	[Fact]
	public void SpotlightSwingsFlashMovesShadowFollowsCancelStopsCamera()
	{
		Engine.Reset();
		GameObject cam = new GameObject("Camera");
		cam.AddComponent<Camera>();
		cam.tag = "MainCamera";
		cam.AddComponent<Animation>();
		cam.AddComponent<animation_test>();
		SpotlightControl spot = new GameObject("Spot").AddComponent<SpotlightControl>();
		spot.turnOn = true;
		tribuneFlashControl tribune = new GameObject("Tribune").AddComponent<tribuneFlashControl>();
		tribune.isActive = true;
		tribune.flashMaxX = 15;
		tribune.flashMaxY = 3;
		tribune.flashPlane = new GameObject("Flash").transform;
		tribune.flashPlane.parent = tribune.transform;
		Transform ball = new GameObject("Ball").transform;
		Transform shadow = new GameObject("Shadow").transform;
		shadow.parent = ball;
		shadow.gameObject.AddComponent<ShadowBlob>();
		// After two seconds the spotlight has swung, and one more second must turn it by more than
		// a degree. The crowd flash has moved. ShadowBlob keeps its child at the ball's x and z
		// and at the fixed y the test expects.
		Engine.Run(2);
		float swing = spot.transform.eulerAngles.z;
		Vector3 flash = tribune.flashPlane.localPosition;
		ball.position = new Vector3(1, 0, 5);
		Engine.Run(1);
		Assert.InRange(swing, 1, spot.transform.eulerAngles.z - 1);
		Assert.NotEqual(flash, tribune.flashPlane.localPosition);
		Assert.Equal(new Vector3(1, 8.246965f, 5), shadow.position);

		// Sending CancelAnim and then AnimTest to the camera stops the clip that was playing.
		cam.animation.Play("camera_anim1");
		cam.SendMessage("CancelAnim");
		cam.SendMessage("AnimTest");
		Assert.False(cam.animation.isPlaying);
	}

	[Fact]
	public void DragOffThePreviewTurnsItsCamera()
	{
		Engine.Reset();
		GameObject preview = new GameObject("Preview");
		GameObject cam = new GameObject("CharCamera");
		cam.transform.parent = preview.transform;
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>();
		cam.tag = "MainCamera";
		GameObject button = new GameObject("button");
		button.transform.parent = preview.transform;
		// A 3 by 6 box sits at the preview's centre, in front of a camera 10 units back along z.
		button.AddComponent<BoxCollider>().size = new Vector3(3, 6, 1);
		preview.AddComponent<AvatarControl>()._transform = cam.transform;
		// Drags from the screen centre down to the bottom edge in 30-pixel steps, one frame per
		// step. Afterwards the camera must be tilted about x and moved off z -10.
		Engine.PointerDown(new Vector2(640, 360));
		for (int y = 360; y > 0; y -= 30)
		{
			Engine.PointerMove(new Vector2(640, y));
			Engine.Step();
		}
		Engine.PointerUp(new Vector2(640, 0));
		Engine.Run(1);
		Assert.InRange(cam.transform.eulerAngles.x, 0.5f, 15.01f);
		Assert.NotEqual(-10f, cam.transform.position.z);

		// It keeps turning up to the 15 degree limit and stays there, then a drag up turns it back.
		Engine.Run(5);
		Assert.InRange(cam.transform.eulerAngles.x, 14.5f, 15.5f);
		// The return drag starts off-centre at x 100 and moves up.
		Engine.PointerDown(new Vector2(100, 0));
		for (int y = 0; y < 360; y += 30)
		{
			Engine.PointerMove(new Vector2(100, y));
			Engine.Step();
		}
		Engine.PointerUp(new Vector2(100, 360));
		Engine.Run(1);
		Assert.InRange(cam.transform.eulerAngles.x, 0.5f, 14f);
	}

	/// <summary>
	/// Scales the root item to fit the size inside 1280×720, keeping its shape, and a zero size
	/// gives 1280×720. Traced: 640×480 × 1.5 gives 960×720. 1000×300 × 1.28 gives 1280×384.
	/// 2560×1000 × 0.5 gives 1280×500. 1000×1000 × 0.72 gives 720×720.
	/// </summary>
	[Theory]
	[InlineData(0, 0, 1280, 720)]
	[InlineData(640, 480, 960, 720)]
	[InlineData(1000, 300, 1280, 384)]
	[InlineData(2560, 1000, 1280, 500)]
	[InlineData(1000, 1000, 720, 720)]
	public void TempScriptFitsItsRootItemToTheScreen(float w, float h, float x, float y)
	{
		Engine.Reset();
		GameObject items = new GameObject("UIItems");
		items.AddComponent<UIItemsController>();
		items.AddComponent<tempScript>().customScreenSize = new Vector2(w, h);
		Engine.Step();
		Vector3 scale = UIItemsController.Instance.GetUIItem(0).GetTransform().localScale;
		// Compared to one decimal place.
		Assert.Equal(x, scale.x, 1);
		Assert.Equal(y, scale.y, 1);
	}

	[Fact]
	public void BallMenuIgnoresTapsWhileMoving()
	{
		// A one-icon menu whose open point is x 80. MoveSelector(0) must put the selector at (72,
		// 8, 0), 8 left of and 8 above that point.
		Engine.Reset();
		GameObject items = new GameObject("UIItems");
		items.AddComponent<UIItemsController>();
		GameObject go = new GameObject("BallBallsMenu");
		go.transform.parent = items.transform;
		go.AddComponent<Renderer>().material = new Material(Shader.Find("Unlit/Texture"));
		BallBallsMenu menu = go.AddComponent<BallBallsMenu>();
		menu.doBallsMenu = true;
		menu.menuState = EballMenuState.closed;
		menu.iconsTransforms = new[] { new GameObject("Icon").transform };
		menu.iconsTransforms[0].parent = go.transform;
		menu.points = new[] { new Vector3(80, 0, 0) };
		Engine.Step();
		menu.MoveSelector(0);
		Assert.Equal(new Vector3(72, 8, 0), menu.selectorPosition);
		UIAction tap = UIItemsController.Instance.GetUIItem(0).action;
		Transform icon = menu.iconsTransforms[0];

		// The tap 0.2 s into opening is ignored: the menu is still opening, with the icon partway
		// out. After 0.5 s more it is open with the icon at 80, and the same holds for closing.
		tap.Run();
		Engine.Run(0.2f);
		tap.Run();
		Assert.Equal(EballMenuState.opening, menu.menuState);
		Assert.InRange(icon.localPosition.x, 1, 79);
		Engine.Run(0.5f);
		Assert.Equal((EballMenuState.opened, 80f), (menu.menuState, icon.localPosition.x));

		tap.Run();
		Engine.Run(0.2f);
		tap.Run();
		Assert.Equal(EballMenuState.closing, menu.menuState);
		Engine.Run(0.5f);
		Assert.Equal(EballMenuState.closed, menu.menuState);
		// The last frame's ease may overshoot past the start: back in, not at exactly 0.
		Assert.True(icon.localPosition.x < 1);
	}
}
