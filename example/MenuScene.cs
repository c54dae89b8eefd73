// Scene 6, the menu (loaded additively on top of scene 0), and the prefabs it and PopupHelper use.
// Plain layout in pixels: the menu under the camera tagged UICamera at Build.UIRegion; the popups at
// Build.PopupRegion on layer 16, under the camera tagged PopupCamera (scene 0).
// A button is a box on layer 14 whose scale is its size in pixels (the game reads lossyScale as a
// button's size), with a distinct name for `click NAME`. A carousel's own collider lies behind its
// panes and is taller than them: drag over its strip above or below them.
using System.Collections.Generic;
using UnityEngine;

public static class MenuScene
{
	public const int PopupLayer = 16;
	// The tutorial's touch overlay: over the whole menu, seen by its own camera in front of the UI camera.
	const int TutorialLayer = 15;
	// Panes of the item carousels (levels, shop items) lie a screen apart, so one shows at a time.
	const float ItemSpacing = 1400;

	static GameObject popupBase, popupInfo, popupRating, inHouse1, inHouse2;
	static GameObject levelItemPrefab, shopItemPrefab, tapjoyItemPrefab, adColonyItemPrefab;

	public static void Register()
	{
		Engine.RegisterScene(6, BuildMenu);
		popupBase = Engine.RegisterPrefab(null, () => Popup("PopupBase", 2, false));
		popupInfo = Engine.RegisterPrefab(null, () => Popup("PopupInfo", 1, false));
		popupRating = Engine.RegisterPrefab(null, () => Popup("PopupRating", 3, false));
		inHouse1 = Engine.RegisterPrefab(null, () => Popup("InHouse1", 1, true));
		inHouse2 = Engine.RegisterPrefab(null, () => Popup("InHouse2", 2, true));
		Engine.RegisterPrefab("prefabs/RatePopup", RatePopup);
		levelItemPrefab = Engine.RegisterPrefab(null, LevelItem);
		shopItemPrefab = Engine.RegisterPrefab(null, () => ShopItem<ShopBuyButton>("ShopItem", "Buy"));
		tapjoyItemPrefab = Engine.RegisterPrefab(null, () => ShopItem<tapJoyButton>("TapjoyItem", "TapjoyBuy"));
		adColonyItemPrefab = Engine.RegisterPrefab(null, () => ShopItem<AdColonyButton>("AdColonyItem", "AdColonyBuy"));
	}

	/// <summary>Called by scene 0's builder: PopupHelper's popup prefabs.</summary>
	public static void BuildPopups(PopupHelper helper)
	{
		helper.popupBase = popupBase;
		helper.popupInfo = popupInfo;
		helper.popupRating = popupRating;
		helper.inHouse1 = inHouse1;
		helper.inHouse2 = inHouse2;
	}

	// ---- small local helpers --------------------------------------------------------------------

	/// <summary>A button: a box whose scale is its size in pixels, with an optional label.</summary>
	static GameObject Btn(string name, Transform parent, float x, float y, float w = 160, float h = 60, string label = null)
	{
		GameObject go = Build.Box(name, parent, x, y, 1, 1);
		go.transform.localScale = new Vector3(w, h, 1);
		if (label != null) Build.Text(name + "Text", go.transform, label);
		return go;
	}

	static T Button<T>(string name, Transform parent, float x, float y, float w = 160, float h = 60, string label = null) where T : Component
	{
		return Btn(name, parent, x, y, w, h, label).AddComponent<T>();
	}

	static GameObject Page(string name, Transform parent, GameObject prevPage, bool active)
	{
		GameObject go = Build.Obj(name, parent);
		go.AddComponent<PageController>().prevPage = prevPage;
		go.AddComponent<AnalyticsOnEnable>().screenName = name;
		go.SetActive(active);
		return go;
	}

	static BasicButton PageButton(string name, Transform parent, float x, float y, GameObject target)
	{
		BasicButton b = Button<BasicButton>(name, parent, x, y, 160, 60, name);
		b.targetPage = target;
		return b;
	}

	/// <summary>A carousel at x, y; its panes go at spacing apart from x; its collider covers width x h behind them.</summary>
	static PaneSwipeNew Carousel(string name, Transform parent, float x, float y, float spacing, float width, float h)
	{
		GameObject go = Build.Box(name, parent, x, y, width, h);
		go.GetComponent<BoxCollider>().center = new Vector3(-x, 0, 2);
		PaneSwipeNew s = go.AddComponent<PaneSwipeNew>();
		s.panes = new List<Transform>();
		s.xPosVal = spacing;
		s.offsetLastPaneN = s.offsetLastPaneW = 1;
		go.AddComponent<ShownPrinter>().state = () => "at pane " + (0f - s.panes[0].localPosition.x / spacing).ToString("0.##");
		return s;
	}

	static void Arrows(string prefix, Transform parent, PaneSwipeNew carousel, float y)
	{
		Texture active = new Texture2D(2, 2) { name = "active" }, inactive = new Texture2D(2, 2) { name = "inactive" };
		PaneNext n = Button<PaneNext>(prefix + "Next", parent, 590, y, 80, 80, ">");
		n.controlledScript = carousel;
		n.activeTex = active;
		n.inactiveTex = inactive;
		PanePrev p = Button<PanePrev>(prefix + "Prev", parent, -590, y, 80, 80, "<");
		p.controlledScript = carousel;
		p.activeTex = active;
		p.inactiveTex = inactive;
		foreach (Renderer r in new[] { n.renderer, p.renderer })
			r.gameObject.AddComponent<ShownPrinter>().state = () => "looks " + (r.material.mainTexture != null ? r.material.mainTexture.name : "plain");
	}

	/// <summary>The host's report of what the player sees of an object: one line each time it settles on a new look.</summary>
	public class ShownPrinter : MonoBehaviour
	{
		public System.Func<string> state;
		string last, printed;

		void LateUpdate()
		{
			string s = state();
			if (s == last && s != printed) Debug.Log("[Host] " + name + " " + s);
			if (s == last) printed = s;
			last = s;
		}
	}

	static TutorialPage TutPage(TutorialPageType type, Transform hilighted, string hint, bool hasNext = true)
	{
		TutorialPage p = new TutorialPage();
		p.type = type;
		p.hilightedObj = hilighted;
		p.hint = hint;
		p.hintPosition = Build.UIRegion + new Vector3(0, -150, -4);
		p.arrowText = hilighted != null ? "here" : "";
		p.hasNext = hasNext;
		return p;
	}

	// ---- scene 6 --------------------------------------------------------------------------------

	static void BuildMenu()
	{
		Build.Camera("UICamera", "UICamera", Build.UIRegion).cullingMask = ~(1 << TutorialLayer);
		GameObject menuRoot = Build.Obj("Menu", null, Build.UIRegion.x, Build.UIRegion.y);
		menuRoot.layer = Build.UILayer;
		Transform menu = menuRoot.transform;

		GameObject controllers = Build.Obj("Controllers", menu);
		controllers.tag = "controllers";
		controllers.AddComponent<MainMenuController>();
		controllers.AddComponent<BackFromLevel>();

		// Pages of group 0 (the main area) and their back chain.
		GameObject home = Page("HomeImage", menu, null, true);
		GameObject challenge = Page("ChallengePage", menu, home, false);
		GameObject levels = Page("LevelsPage", menu, challenge, false);
		GameObject shop = Page("ShopMainPage", menu, home, false);
		GameObject player = Page("PlayerPage", menu, home, false);
		GameObject achievs = Page("AchievementsPage", menu, home, false);

		// Top bar, always shown: Back, Home and the counters.
		Transform bar = Build.Obj("TopBar", menu, 0, 320).transform;
		GameObject back = Btn("Back", bar, -560, 0, 100, 60, "Back");
		back.AddComponent<BackButton>();
		SnapToEdge snapBack = back.AddComponent<SnapToEdge>();
		snapBack.edge = SnapEdge.Left;
		snapBack.totalWidth = 100;
		snapBack.margin = 10;
		PageButton("Home", bar, -420, 0, home).firstPage = true;
		GameObject counters = Build.Obj("Counters", bar, 460, 0);
		PlayerInfoController info = counters.AddComponent<PlayerInfoController>();
		info.vipCountText = Build.Text("VipCount", counters.transform, "", -100, 0);
		info.waterCountText = Build.Text("WaterCount", counters.transform, "", 0, 0);
		info.cupCountText = Build.Text("CupCount", counters.transform, "", 100, 0);
		SnapToEdge snapCounters = counters.AddComponent<SnapToEdge>();
		snapCounters.edge = SnapEdge.Right;
		snapCounters.totalWidth = 300;
		snapCounters.margin = 10;
		counters.AddComponent<ShownPrinter>().state = () => "at screen x " + (counters.transform.position.x + Screen.width / 2f);

		GameObject[] shopPages = ShopPages(shop);

		// Home: the page buttons in a row placed evenly, the mode carousel, training, sign-in, daily panel.
		Transform h = home.transform;
		BasicButton toChallenges = PageButton("ToChallenges", h, -450, -280, challenge);
		BasicButton toPlayer = PageButton("ToPlayer", h, -150, -280, player);
		BasicButton toAchievs = PageButton("ToAchievements", h, 150, -280, achievs);
		ToShopButton toShop = Button<ToShopButton>("ToShop", h, 450, -280, 160, 60, "ToShop");
		toShop.targetPage = shop;
		toShop.shopPage = shopPages[1];
		PositionEvenly even = controllers.AddComponent<PositionEvenly>();
		even.buttons = new Transform[] { toChallenges.transform, toPlayer.transform, toAchievs.transform, toShop.transform };
		even.marginLeft = 40;
		even.marginRight = 40;

		PaneSwipeNew modes = Carousel("ModeCarousel", h, -300, 170, 300, 1280, 300);
		modes.panes.Add(Button<ChallengeModeButton>("ChallengeMode", modes.transform, 0, 0, 240, 160, "Challenge").transform);
		modes.panes.Add(Btn("TrainingMode", modes.transform, 300, 0, 240, 160, "Training").transform);
		modes.panes.Add(Btn("TournamentMode", modes.transform, 600, 0, 240, 160, "Tournament").transform);
		Arrows("Mode", h, modes, 40);

		TutorialPlayButton training = Button<TutorialPlayButton>("TrainingPlay", h, -450, -180, 200, 60, "Training");
		Button<GooglePlayLoginButton>("SignIn", h, 450, -180, 200, 60, "Sign in");
		Daily(h);

		// Level groups, the level carousel.
		Transform c = challenge.transform;
		PaneSwipeNew groups = Carousel("GroupCarousel", c, -500, 50, 250, 1400, 400);
		for (int i = 0; i < 5; i++)
		{
			LevelGroupButton g = Button<LevelGroupButton>("Group" + i, groups.transform, 250 * i, 0, 200, 160, "Group " + i);
			g.id = i;
			groups.panes.Add(g.transform);
		}
		Arrows("Group", c, groups, -100);

		Transform l = levels.transform;
		PaneSwipeNew levelCarousel = Carousel("LevelCarousel", l, 0, 0, ItemSpacing, 1280, 560);
		Arrows("Level", l, levelCarousel, 0);
		CountrySelectionController country = controllers.AddComponent<CountrySelectionController>();
		country.levelsPage = levels;
		country.levelsCarousel = levelCarousel;
		country.levelItemPrefab = levelItemPrefab;

		Achievements(achievs.transform);
		Transform changeName = PlayerPage(player.transform);

		// Generated UI items (the older UI system) with tempScript's root item.
		GameObject items = Build.Obj("UIItems", menu, 0, 0, 5);
		items.AddComponent<UIItemsController>();
		items.AddComponent<tempScript>();

		Tutorial(menu, toPlayer.transform, changeName, bar.Find("Home"), modes, training.transform, bar.Find("Back"), groups.transform.Find("Group0"));
	}

	static GameObject[] ShopPages(GameObject shopMain)
	{
		Transform s = shopMain.transform;
		shopMain.AddComponent<ShopEnableDisable>();
		string[] names = { "ShopFree", "ShopVip", "ShopWater", "ShopBalls" };
		GameObject[] pages = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Scaled by 1000 so that items not yet laid out (600 apart) lie under 0.8 apart, as PaneSwipeNew.OnEnable expects.
			PaneSwipeNew p = Carousel(names[i] + "Page", s, 0, 0, ItemSpacing / 1000, 1.28f, 0.4f);
			p.transform.localScale = Vector3.one * 1000;
			// Its collider is then 1 px deep and lies 2 px behind the items, as the other carousels' do.
			BoxCollider box = p.GetComponent<BoxCollider>();
			box.center = new Vector3(0, 0, 0.002f);
			box.size = new Vector3(box.size.x, box.size.y, 0.001f);
			pages[i] = p.gameObject;
			pages[i].AddComponent<AnalyticsOnEnable>().screenName = pages[i].name;
			Arrows(names[i], s, p, 0);
			s.Find(names[i] + "Next").parent = s.Find(names[i] + "Prev").parent = pages[i].transform;
		}
		// Tabs of group 1; the water page is the one ShopUIController.Init leaves shown.
		for (int i = 0; i < names.Length; i++)
		{
			ListButton tab = Button<ListButton>(names[i] + "Tab", s, -450 + 300 * i, 240, 200, 60, names[i]);
			tab.targetPage = pages[i];
			tab.pageGroupID = 1;
			tab.firstPage = i == 2;
			Material m = tab.renderer.material;
			tab.gameObject.AddComponent<ShownPrinter>().state = () => "shows the " + (m.mainTextureOffset.y == 0 ? "selected" : "plain") + " half";
		}
		// From inside the shop to its VIP page: group 1, so the main page's back chain stays.
		ToShopButton toVip = Button<ToShopButton>("GetVipCards", s, 450, -280, 200, 60, "Get VIP cards");
		toVip.pageGroupID = 1;
		toVip.targetPage = pages[1];
		toVip.shopPage = pages[1];

		ShopUIController ui = Build.Obj("ShopController", s.parent).AddComponent<ShopUIController>();
		ui.shopPages = pages;
		ui.shopMainPage = shopMain;
		ui.toVipPage = toVip;
		ui.shopItemPrefab = shopItemPrefab;
		ui.freeItemTapjoyPrefab = tapjoyItemPrefab;
		ui.freeItemAdColonyPrefab = adColonyItemPrefab;
		return pages;
	}

	static void Daily(Transform home)
	{
		GameObject panel = Build.Obj("DailyPanel", home, 0, -40);
		panel.AddComponent<ScaleDailyFor4x3>();
		Build.Text("DailyText", panel.transform, "", 0, 80).gameObject.AddComponent<AddReward>();
		Shader gray = Shader.Find("ZensaZo/SimpleGrayscale"), plain = Shader.Find("Unlit/Texture");
		for (int day = 1; day <= 7; day++)
		{
			Transform card = Build.Obj("Day" + day, panel.transform, -540 + 180 * (day - 1), 0).transform;
			DailyRewardUI ui = card.gameObject.AddComponent<DailyRewardUI>();
			ui.rewardID = day;
			ui.topBG = Build.Quad("Day" + day + "Top", card, 0, 20);
			ui.bottomBG = Build.Quad("Day" + day + "Bottom", card, 0, -20);
			ui.image = Build.Quad("Day" + day + "Image", card, 0, 0);
			ui.icon = Build.Quad("Day" + day + "Icon", card, 40, -20);
			ui.amount = Build.Text("Day" + day + "Amount", card, "", 0, -20);
			ui.dayInfo = Build.Text("Day" + day + "Info", card, "", 0, 40);
			ui.acquired = Build.Text("Day" + day + "Claimed", card, "claimed", 0, -40).gameObject;
			ui.grayscaleShader = gray;
			ui.defaultShader = plain;
		}
	}

	static void Achievements(Transform page)
	{
		int[] ids = { 0, 1, 2, 3, 4, 200, 201, 300, 301, 302, 400, 401, 402 };
		for (int i = 0; i < ids.Length; i++)
		{
			string n = "Achiev" + ids[i];
			Transform item = Build.Obj(n, page, -450 + 300 * (i % 4), 200 - 120 * (i / 4)).transform;
			AchievementHelper a = item.gameObject.AddComponent<AchievementHelper>();
			a.achievementID = ids[i];
			a.nameText = Build.Text(n + "Name", item, "", 0, 40);
			a.descriptionText = Build.Text(n + "Description", item, "", 0, 20);
			a.rewardText = Build.Text(n + "Reward", item, "", 0, 0);
			a.rewardIcon = Build.Quad(n + "RewardIcon", item, -60, 0);
			a.lockedMark = Build.Text(n + "Locked", item, "locked", 60, 0).gameObject;
			a.claimedMark = Build.Text(n + "Claimed", item, "claimed", 60, -20).gameObject;
			a.claimButton = Button<ClaimAchievRewardButton>("Claim" + ids[i], item, 0, -30, 120, 30, "Claim");
		}
	}

	/// <summary>The player page; returns the name button (the tutorial points at it).</summary>
	static Transform PlayerPage(Transform page)
	{
		ChangePlayerName changeName = Button<ChangePlayerName>("ChangeName", page, -400, 150, 240, 60, "Change name");
		Material active = new Material(Shader.Find("Unlit/Texture")), inactive = new Material(Shader.Find("Unlit/Texture"));
		GenderButton male = Button<GenderButton>("Male", page, -500, 0, 160, 60, "Male");
		GenderButton female = Button<GenderButton>("Female", page, -300, 0, 160, 60, "Female");
		male.gender = Gender.Male;
		female.gender = Gender.Female;
		foreach (GenderButton g in new[] { male, female })
		{
			g.textBackground = g.renderer;
			g.activeMat = active;
			g.inactiveMat = inactive;
		}

		// The preview: its own camera (tagged MainCamera while the page shows; AvatarControl looks
		// through Camera.main) away from the UI, the two models, and the pivot a drag turns.
		Vector3 region = new Vector3(0, 30000, 0);
		GameObject preview = Build.Obj("Preview", page);
		preview.transform.position = region;
		preview.layer = 0;
		GameObject cam = Build.Obj("CharCamera", preview.transform, 0, 0, -10);
		Camera camera = cam.AddComponent<Camera>();
		camera.cullingMask = 1;
		camera.depth = -1;
		cam.tag = "MainCamera";
		CharCameraController ccc = cam.AddComponent<CharCameraController>();
		ccc.maleModel = Build.Quad("MaleModel", preview.transform).gameObject;
		ccc.femaleModel = Build.Quad("FemaleModel", preview.transform).gameObject;
		Build.Box("button", preview.transform, 0, 0, 3, 6);
		AvatarControl avatar = preview.AddComponent<AvatarControl>();
		avatar._transform = cam.transform;

		// The cut-out images of the menu players.
		MenuPlayerInfo mpi = Build.Obj("MenuPlayer", page, 300, 0).AddComponent<MenuPlayerInfo>();
		mpi.headImages = new Texture2D[] { new Texture2D(8, 8), new Texture2D(8, 8) };
		mpi.rightHandImages = new Texture2D[] { new Texture2D(8, 8), new Texture2D(8, 8), new Texture2D(8, 8), new Texture2D(8, 8) };
		mpi.leftHandImages = new Texture2D[] { new Texture2D(8, 8), new Texture2D(8, 8), new Texture2D(8, 8) };
		GameObject cutouts = Build.Obj("Cutouts", page, 300, -100);
		cutouts.AddComponent<Cutouts>().footer = Build.Obj("CutoutsFooter", cutouts.transform);
		return changeName.transform;
	}

	static void Tutorial(Transform menu, Transform toPlayer, Transform changeName, Transform home, PaneSwipeNew modes, Transform training, Transform back, Transform group0)
	{
		GameObject root = Build.Obj("Tutorial", menu);
		TutorialController tc = root.AddComponent<TutorialController>();
		GameObject overlay = Build.Obj("TutorialOverlay", root.transform);
		tc.tutorial = overlay;
		tc.hilight = Build.Quad("Hilight", overlay.transform, 0, 0).transform;
		tc.arrow = Build.Quad("Arrow", overlay.transform, 0, 0).transform;
		tc.arrowText = Build.Text("ArrowText", tc.arrow);
		tc.hint = Build.Text("Hint", overlay.transform);
		// Over the whole screen, in front of the UI: every tap goes through the tutorial.
		Camera cam = Build.Camera("TutorialCamera", null, Build.UIRegion, true, 1);
		cam.cullingMask = 1 << TutorialLayer;
		cam.transform.parent = overlay.transform;
		GameObject touch = Build.Box("TutorialTouch", overlay.transform, 0, 0, 1280, 720);
		touch.layer = TutorialLayer;
		touch.transform.localPosition = new Vector3(0, 0, -4);
		touch.AddComponent<TutorialOnClick>();
		overlay.SetActive(false);

		tc.pages = new TutorialPage[]
		{
			TutPage(TutorialPageType.Timeout, null, "Welcome! Let's set up your player."),
			TutPage(TutorialPageType.Click, toPlayer, "Open your player page."),
			TutPage(TutorialPageType.TextInput, changeName, "Type your name."),
			TutPage(TutorialPageType.Click, home, "Back to the home page."),
			TutPage(TutorialPageType.Swipe, modes.transform, "Swipe to see the game modes."),
			TutPage(TutorialPageType.Click, training, "Start the training.", false),
		};
		tc.pages[0].timeout = 2;
		tc.pages[4].controlledScript = modes;
		// Part 2 starts on the levels page BackFromLevel opens after the training.
		tc.part2pages = new TutorialPage[]
		{
			TutPage(TutorialPageType.Click, back, "Back to the level groups."),
			TutPage(TutorialPageType.Click, group0, "Choose a group of levels."),
			TutPage(TutorialPageType.Tap, null, "Win cups to open more levels. Tap to go on."),
			TutPage(TutorialPageType.PopupWait, null, "Good luck!", false),
		};
		tc.part2pages[3].finishPartFlag = true;
	}

	// ---- prefabs --------------------------------------------------------------------------------

	/// <summary>A PopupHelper popup: text, image, 1-3 buttons tagged popupBtn1-3 with their texts; an in-house popup
	/// also holds the ToShopButton PopupHelper sets up (on its second button when it has one).</summary>
	static GameObject Popup(string name, int buttons, bool inHouse)
	{
		GameObject root = Build.Obj(name, null, Build.PopupRegion.x, Build.PopupRegion.y);
		root.layer = PopupLayer;
		PopupController pc = root.AddComponent<PopupController>();
		pc.image = Build.Quad("PopupImage", root.transform, 0, 120);
		pc.popupText = Build.Text("PopupText", root.transform, "", 0, 40);
		TextMesh[] texts = new TextMesh[3];
		for (int i = 0; i < buttons; i++)
		{
			float x = (i - (buttons - 1) / 2f) * 260;
			GameObject b = Btn("PopupBtn" + (i + 1), root.transform, x, -120, 220, 70);
			b.tag = "popupBtn" + (i + 1);
			texts[i] = Build.Text("PopupBtn" + (i + 1) + "Text", b.transform);
		}
		pc.button1text = texts[0];
		pc.button2text = texts[1];
		pc.button3text = texts[2];
		if (inHouse)
		{
			// Not tappable by itself: the popup's second button calls it.
			GameObject holder = buttons > 1 ? root.transform.Find("PopupBtn2").gameObject : Build.Obj("PopupShopLink", root.transform);
			holder.AddComponent<ToShopButton>();
		}
		return root;
	}

	/// <summary>"prefabs/RatePopup": RatingPopup with its own touch camera; Buttons call its actions by name.</summary>
	static GameObject RatePopup()
	{
		GameObject root = Build.Obj("RatePopup", null, Build.PopupRegion.x, Build.PopupRegion.y);
		root.layer = PopupLayer;
		RatingPopup rp = root.AddComponent<RatingPopup>();
		GameObject camObj = Build.Obj("RateCamera", root.transform, 0, 0, -5);
		Camera cam = camObj.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = Screen.height / 2f;
		cam.depth = 5;
		cam.cullingMask = 1 << PopupLayer;
		STouchSCamController touch = camObj.AddComponent<STouchSCamController>();
		touch.cam = cam;
		touch.layerMask = 1 << PopupLayer;

		rp.rateGroup = Build.Obj("RateGroup", root.transform);
		rp.rateLabel = Build.Text("RateLabel", rp.rateGroup.transform, "How would you rate the game?", 0, 80);
		RateButton("RateBad", rp.rateGroup.transform, -260, rp, "BadRateAction", "1-3");
		RateButton("RateGood", rp.rateGroup.transform, 0, rp, "GoodRateAction", "4-5");
		RateButton("RateLater", rp.rateGroup.transform, 260, rp, "LaterAction", "Not now");
		rp.thanksGroup = Build.Obj("ThanksGroup", root.transform);
		rp.thanksLabel = Build.Text("ThanksLabel", rp.thanksGroup.transform, "Thanks!", 0, 80);
		RateButton("RateOK", rp.thanksGroup.transform, 0, rp, "OKAction", "OK");
		rp.thanksGroup.SetActive(false);
		return root;
	}

	static void RateButton(string name, Transform parent, float x, RatingPopup rp, string method, string label)
	{
		Button b = Button<Button>(name, parent, x, -120, 220, 70, label);
		b.control = rp;
		b.methodToCall = method;
	}

	/// <summary>One level of the level carousel (CountrySelectionController instantiates it a level).</summary>
	static GameObject LevelItem()
	{
		GameObject root = Build.Obj("LevelItem");
		root.layer = Build.UILayer;
		Transform t = root.transform;
		LevelHelper lh = root.AddComponent<LevelHelper>();

		GameObject summary = Build.Obj("LevelSummary", t);
		lh.nameText = Build.Text("LevelName", summary.transform, "", 0, 160);
		lh.cupsText = Build.Text("LevelCups", summary.transform, "", 0, 120);

		lh.openState = Build.Obj("OpenState", t);
		PlayButton play = Button<PlayButton>("Play", lh.openState.transform, 0, -60, 220, 80, "Play");

		lh.pointsLockState = Build.Obj("PointsLock", t);
		lh.requiredPointsText = Build.Text("RequiredPoints", lh.pointsLockState.transform, "", 0, 40);
		VipUnlockButton vip = Button<VipUnlockButton>("VipUnlock", lh.pointsLockState.transform, 0, -60, 220, 80, "Unlock with VIP");
		lh.vipCostText = Build.Text("VipCost", lh.pointsLockState.transform, "", 160, -60);

		lh.timeLockState = Build.Obj("TimeLock", t);
		lh.timerText = Build.Text("Timer", lh.timeLockState.transform, "", 0, 40);
		WaterUnlockButton water = Button<WaterUnlockButton>("WaterUnlock", lh.timeLockState.transform, 0, -60, 220, 80, "Skip with water");
		lh.waterCostText = Build.Text("WaterCost", lh.timeLockState.transform, "", 160, -60);

		// The details panel wakes when first shown, after the item got its level.
		GameObject details = Build.Obj("LevelInfo", t, 0, 40);
		LevelInfoController lic = details.AddComponent<LevelInfoController>();
		lic.levelThis = lh;
		lic.levelName = Build.Text("LevelInfoName", details.transform, "", 0, 130);
		lic.levelImage = Build.Quad("LevelInfoImage", details.transform, -200, 60);
		TextMesh[] aims = new TextMesh[3], shots = new TextMesh[3], cnt = new TextMesh[6];
		Renderer[] icons = new Renderer[6];
		for (int i = 0; i < 3; i++)
		{
			float y = 80 - 40 * i;
			aims[i] = Build.Text("Req" + (i + 1) + "Aims", details.transform, "", -60, y);
			shots[i] = Build.Text("Req" + (i + 1) + "Shots", details.transform, "", 40, y);
			for (int k = 0; k < 2; k++)
			{
				icons[2 * i + k] = Build.Quad("Reward" + (i + 1) + "_" + (k + 1), details.transform, 160 + 80 * k, y);
				cnt[2 * i + k] = Build.Text("Reward" + (i + 1) + "_" + (k + 1) + "Cnt", details.transform, "", 200 + 80 * k, y);
			}
		}
		lic.req1aims = aims[0]; lic.req2aims = aims[1]; lic.req3aims = aims[2];
		lic.req1shots = shots[0]; lic.req2shots = shots[1]; lic.req3shots = shots[2];
		lic.reward1_1 = icons[0]; lic.reward1_2 = icons[1]; lic.reward2_1 = icons[2];
		lic.reward2_2 = icons[3]; lic.reward3_1 = icons[4]; lic.reward3_2 = icons[5];
		lic.reward1_1cnt = cnt[0]; lic.reward1_2cnt = cnt[1]; lic.reward2_1cnt = cnt[2];
		lic.reward2_2cnt = cnt[3]; lic.reward3_1cnt = cnt[4]; lic.reward3_2cnt = cnt[5];
		details.SetActive(false);

		LevelDetailsButton detailsBtn = Button<LevelDetailsButton>("Details", t, 0, -170, 180, 50, "Details");
		detailsBtn.details = details;
		detailsBtn.levelInfoText = summary;

		lh.buttons = new LevelButton[] { play, vip, water, detailsBtn };
		return root;
	}

	/// <summary>A shop item: ShopItemUI with its texts and the buy button (T) below it.</summary>
	static GameObject ShopItem<T>(string name, string buyName) where T : ShopBuyButton
	{
		GameObject root = Build.Obj(name);
		root.layer = Build.UILayer;
		ShopItemUI ui = root.AddComponent<ShopItemUI>();
		ui.nameText = Build.Text(name + "Name", root.transform, "", 0, 100);
		if (typeof(T) == typeof(ShopBuyButton)) // the free items (video, offer wall) show no price or quantity
		{
			ui.priceText = Build.Text(name + "Price", root.transform, "", 0, 60);
			ui.quantityText = Build.Text(name + "Quantity", root.transform, "", 0, 20);
		}
		Button<T>(buyName, root.transform, 0, -80, 220, 80, "Buy");
		return root;
	}
}
