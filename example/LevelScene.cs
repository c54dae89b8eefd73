// The level's scenes: the loading screens, the challenge level with one blockers prefab per level,
// the results screen (8) and the training level; and the prefabs scene 0 hands to the game
// (the in-game UI, the tutorial UI, the player models, the fade plane). The level lies at the
// origin: the ball at (0, 0.41, 0), the camera 10 m behind it, the goal plane at z = 11.4 (where the
// game places the blockers), the ground at y = 0. Its UI is in pixels at Build.UIRegion, under the
// level's camera tagged UICamera.
using UnityEngine;

public static class LevelScene
{
	public const int LevelCount = 60;
	static readonly Vector3 ResultsRegion = new Vector3(0, 30000, 0);
	static readonly Vector3 LoadingRegion = new Vector3(0, 40000, 0);

	static Transform[] blockers;

	public static void Register()
	{
		Engine.RegisterPrefab("prefabs/Other/FingerTrail", () => Build.Obj("FingerTrail").AddComponent<FingerTrail>().gameObject);
		blockers = new Transform[LevelCount];
		for (int i = 0; i < LevelCount; i++)
		{
			int id = i;
			blockers[i] = Engine.RegisterPrefab("prefabs/Blockers/Level" + id, () => BuildBlockers(id)).transform;
		}
		Engine.RegisterScene((int)ELevels.levelMenu, () => Loading("LoadLevel").AddComponent<LoadLevel>());
		Engine.RegisterScene((int)ELevels.tutorial, () => Loading("LoadTutorial").AddComponent<LoadTutorial>());
		Engine.RegisterScene((int)ELevels.level, BuildLevel);
		Engine.RegisterScene((int)ELevels.trainingLevel, BuildTraining);
		Engine.RegisterScene((int)ELevels.results, BuildResults);
	}

	// ---------------------------------------------------------------- prefabs for scene 0

	/// <summary>MainLoader.inGameUI: shots, pause button, ball menu, the level-0 swipe hint.</summary>
	public static GameObject BuildInGameUI()
	{
		return Engine.RegisterPrefab(null, () => InGameUI("InGameUI"));
	}

	/// <summary>MainLoader.tutorialUI: the in-game UI with the training's pages and the animated hand.</summary>
	public static GameObject BuildTutorialUI()
	{
		return Engine.RegisterPrefab(null, BuildTutorialPages);
	}

	/// <summary>__PrefabHelper.playerPrefabs: male models at 0 and 1, the female model at 2.</summary>
	public static GameObject[] BuildPlayerPrefabs()
	{
		GameObject male = Engine.RegisterPrefab(null, () => Player("Shooter", 0, 0, 0));
		GameObject female = Engine.RegisterPrefab(null, () => Player("ShooterFemale", 0, 0, 0));
		return new GameObject[] { male, male, female };
	}

	/// <summary>__PrefabHelper.fadePlane: a black plane with FadeControl, put in front of the level camera.</summary>
	public static GameObject BuildFadePlane()
	{
		return Engine.RegisterPrefab(null, () =>
		{
			Renderer r = Build.Quad("FadePlane", null);
			r.material.color = Color.black;
			r.gameObject.AddComponent<FadeControl>();
			return r.gameObject;
		});
	}

	// ---------------------------------------------------------------- loading screens

	static GameObject Loading(string name)
	{
		GameObject root = Build.Obj(name, null, LoadingRegion.x, LoadingRegion.y);
		Build.Camera("LoadingCamera", null, LoadingRegion).transform.parent = root.transform;
		Build.Text("LoadingText", root.transform, "Loading...");
		return root;
	}

	// ---------------------------------------------------------------- the pitch (both levels)

	class Pitch
	{
		public Transform camera, ball, shooter, keeper, fakeBall, startMarker, shootingMarker;
	}

	/// <summary>The camera, ball, shooter, keeper, markers, swipe catcher, stadium, and the UI camera
	/// (tagged UICamera) with the generated UI items and BallBallsMenu.</summary>
	static Pitch BuildPitch()
	{
		Pitch p = new Pitch();
		Camera cam = Build.Obj("Main Camera", null, 0, 2, -10).AddComponent<Camera>();
		cam.gameObject.tag = "MainCamera";
		cam.fieldOfView = 20;
		cam.nearClipPlane = 0.2f;
		// Its intro clip plays from the start, as Unity's Play Automatically does.
		cam.gameObject.AddComponent<Animation>().Play("camera_anim1");
		cam.gameObject.AddComponent<animation_test>();
		p.camera = cam.transform;

		GameObject ball = Build.Obj("Ball", null, 0, 0.41f, 0);
		ball.AddComponent<SphereCollider>().radius = 0.11f;
		ball.AddComponent<Rigidbody>().isKinematic = true;
		ball.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		ball.AddComponent<BallControll>();
		Renderer shadow = Build.Quad("BallShadow", ball.transform);
		shadow.gameObject.AddComponent<ShadowBlob>();
		shadow.gameObject.AddComponent<RenderQueue>().renderQueue = 3001;
		p.ball = ball.transform;

		p.startMarker = Build.Obj("StartShooterMarker", null, -0.8f, 0, -2).transform;
		p.shootingMarker = Build.Obj("StartShootingShooterMarker", null, -0.5f, 0, -0.8f).transform;
		p.shooter = Player("Shooter", -0.8f, 0, -2).transform;
		GameObject fake = Build.Obj("FakeBall", null, -0.6f, 1, -1.8f);
		fake.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		fake.SetActive(false);
		p.fakeBall = fake.transform;
		GameObject keeper = Build.Obj("Keeper", null, 0, 0, 12.5f);
		keeper.AddComponent<Animator>();
		p.keeper = keeper.transform;

		Build.Obj("SwipeCatcher").AddComponent<SwipeCatcher>();

		for (int i = 0; i < 2; i++)
		{
			SpotlightControl spot = Build.Obj("Spotlight" + (i + 1), null, -20 + 40 * i, 25, 20).AddComponent<SpotlightControl>();
			spot.turnOn = true;
		}
		tribuneFlashControl tribune = Build.Obj("Tribune", null, 0, 6, 40).AddComponent<tribuneFlashControl>();
		tribune.isActive = true;
		tribune.nrOfFlashes = 10;
		tribune.flashMinX = tribune.flashMaxX = 15;
		tribune.flashMinY = tribune.flashMaxY = 3;
		tribune.tribuneSlope = 30;
		Renderer flash = Build.Quad("FlashPlane", tribune.transform);
		flash.gameObject.AddComponent<RenderQueue>().renderQueue = 3100;
		tribune.flashPlane = flash.transform;

		// The level's UI: the in-game UI the controller instantiates comes under this camera too.
		Build.Camera("LevelUICamera", "UICamera", Build.UIRegion, true, 1);
		GameObject items = Build.Obj("UIItems", null, Build.UIRegion.x - Screen.width / 2f, Build.UIRegion.y - Screen.height / 2f);
		items.layer = Build.UILayer;
		items.AddComponent<UIItemsController>();
		BallsMenu(items.transform);
		return p;
	}

	/// <summary>BallBallsMenu under the generated items (pixels from the bottom left): its opener is the
	/// item it builds at the top left; its seven icons slide out to their points.</summary>
	static void BallsMenu(Transform items)
	{
		GameObject go = Build.Obj("BallBallsMenu", items, 74, Screen.height - 160);
		go.AddComponent<Renderer>().material = new Material(Shader.Find("Unlit/Texture"));
		BallBallsMenu menu = go.AddComponent<BallBallsMenu>();
		menu.doBallsMenu = true;
		menu.menuState = EballMenuState.closed;
		menu.iconsTransforms = new Transform[7];
		menu.iconsNumbers = new TextMesh[7];
		menu.points = new Vector3[7];
		for (int i = 0; i < 7; i++)
		{
			menu.iconsTransforms[i] = Build.Quad("BallsMenuIcon" + (i + 1), go.transform).transform;
			menu.iconsNumbers[i] = Build.Text("BallsMenuNumber" + (i + 1), menu.iconsTransforms[i], "0", 0, -30);
			menu.points[i] = new Vector3(80 * (i + 1), 0, 0);
		}
	}

	/// <summary>A player model: Animator, FakwBallRelease, ShooterAnimationControl with its hips, and
	/// a body whose two materials are the suit and the skin.</summary>
	static GameObject Player(string name, float x, float y, float z)
	{
		GameObject go = Build.Obj(name, null, x, y, z);
		go.AddComponent<Animator>();
		go.AddComponent<FakwBallRelease>();
		go.AddComponent<ShooterAnimationControl>().hips = Build.Obj("Hips", go.transform, 0, 1, 0).transform;
		Renderer body = Build.Obj("Body", go.transform).AddComponent<Renderer>();
		body.materials = new Material[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
		return go;
	}

	// ---------------------------------------------------------------- challenge level

	static void BuildLevel()
	{
		Pitch p = BuildPitch();
		LevelControllerChallenge lc = Build.Obj("LevelController").AddComponent<LevelControllerChallenge>();
		lc.shooter = p.shooter;
		lc.ball = p.ball;
		lc.keeper = p.keeper;
		lc.myCamera = p.camera;
		lc.fakeBall = p.fakeBall;
		lc.startShooterMarker = p.startMarker;
		lc.startShootingShooterMarker = p.shootingMarker;
		lc.blockers = blockers;
	}

	// ---------------------------------------------------------------- training level

	static void BuildTraining()
	{
		Pitch p = BuildPitch();
		for (int i = 0; i < 3; i++)
		{
			GameObject target = Build.Obj("Target" + (i + 1), null, -2.5f + 2.5f * i, 1.2f, 11.4f);
			target.AddComponent<BoxCollider>().size = new Vector3(1.2f, 1.2f, 0.6f);
			target.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
			target.AddComponent<TutorialTarget>();
		}
		LevelControllerTutorial lc = Build.Obj("LevelController").AddComponent<LevelControllerTutorial>();
		lc.shooter = p.shooter;
		lc.ball = p.ball;
		lc.keeper = p.keeper;
	}

	// ---------------------------------------------------------------- in-game UI

	/// <summary>In pixels under the level's UI camera: shots at the top left, pause at the top right,
	/// the ball menu at the bottom left (its icons 150 px apart to the right).</summary>
	static GameObject InGameUI(string name)
	{
		Vector3 r = Build.UIRegion;
		GameObject root = Build.Obj(name, null, r.x, r.y, r.z);
		root.layer = Build.UILayer;
		InGameUIClickController click = root.AddComponent<InGameUIClickController>();
		GameObject hint = Build.Text("SwipeHint", root.transform, "Swipe to shoot", 0, -200).gameObject;
		hint.SetActive(false);
		click.tutorialHint = hint;

		ShotsHelper shots = root.AddComponent<ShotsHelper>();
		shots.numText = Build.Text("ShotsText", root.transform, "", -500, 320);

		Build.Box("PauseButton", root.transform, 580, 320, 80, 80).AddComponent<PauseButton>();

		GameObject menuObj = Build.Obj("BallMenu", root.transform, -560, -160);
		BallMenu menu = menuObj.AddComponent<BallMenu>();
		menu.ballMenuIcon = Build.Box("BallMenuButton", menuObj.transform, 0, 0, 100, 100);
		menu.ballSelection = Build.Obj("BallSelection", menuObj.transform);
		menu.ballIconPrefab = Engine.RegisterPrefab(null, BallIcon);
		return root;
	}

	static GameObject BallIcon()
	{
		GameObject go = Build.Obj("BallIcon");
		go.layer = Build.UILayer;
		go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		BallIconHelper helper = go.AddComponent<BallIconHelper>();
		helper.icon = go.AddComponent<Renderer>();
		helper.icon.material = new Material(Shader.Find("Unlit/Texture"));
		helper.countText = Build.Text("BallIconCount", go.transform, "", 0, -60);
		return go;
	}

	/// <summary>The training's UI: the in-game UI, the pages (1, 2, 4, the special ball, 5) of which
	/// only the first is active, the failure page, the shots arrow and the animated hand.</summary>
	static GameObject BuildTutorialPages()
	{
		GameObject root = InGameUI("TutorialUI");
		Transform t = root.transform;
		GameObject arrow = Build.Quad("ShotsArrow", t, -500, 250).gameObject;
		GameObject arrowText = Build.Text("ShotsArrowText", t, "Your shots", -380, 250).gameObject;
		arrow.SetActive(false);
		arrowText.SetActive(false);

		InGamePage1 p1 = Page<InGamePage1>(t, "InGamePage1", "Tap to start the training");
		p1.shotsArrow = arrow; p1.shotsArrowText = arrowText;
		InGamePage2 p2 = Page<InGamePage2>(t, "InGamePage2", "Swipe from the ball to a target");
		p2.shotsArrow = arrow; p2.shotsArrowText = arrowText;
		InGamePage4 p4 = Page<InGamePage4>(t, "InGamePage4", "Hit a target again");
		p4.shotsArrow = arrow; p4.shotsArrowText = arrowText;
		InGamePageSpecialBall special = Page<InGamePageSpecialBall>(t, "InGamePageSpecialBall", "Choose the bonus ball and hit a target");
		special.allowedBall = BallType.Bonus;
		special.ballMenuInner = root.GetComponentInChildren<BallMenu>().ballSelection;
		special.bgFull = Build.Obj("SpecialBallBackground", special.transform);
		special.arrows = new GameObject[4];
		string[] arrowNames = { "ArrowMenu", "ArrowBonus", "ArrowFat", "ArrowSmall" };
		for (int i = 0; i < 4; i++)
		{
			special.arrows[i] = Build.Quad(arrowNames[i], special.transform, -560 + 150 * i, -80).gameObject;
			special.arrows[i].SetActive(false);
		}
		InGamePage5 p5 = Page<InGamePage5>(t, "InGamePage5", "Well done! One more target");
		p5.shotsArrow = arrow; p5.shotsArrowText = arrowText;
		InGamePageFailed failed = Page<InGamePageFailed>(t, "InGamePageFailed", "Missed! Tap and try again");
		failed.shotsArrow = arrow; failed.shotsArrowText = arrowText;

		InGameTutorialUIController ui = root.AddComponent<InGameTutorialUIController>();
		ui.tutorialInfo = new GameObject[] { p1.gameObject, p2.gameObject, p4.gameObject, special.gameObject, p5.gameObject };
		ui.failedPage = failed.gameObject;
		foreach (GameObject page in ui.tutorialInfo) page.SetActive(page == p1.gameObject);
		failed.gameObject.SetActive(false);

		Renderer hand = Build.Quad("TutorialHand", t, 0, -250);
		hand.enabled = false;
		TutorialAnimation anim = hand.gameObject.AddComponent<TutorialAnimation>();
		anim.textures = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		anim.startPoint = new Vector3(0, -250, 0);
		anim.endPoint = new Vector3(0, 0, 0);
		anim.moveFreq = 1;
		anim.waitTimeBefore = 0.5f;
		anim.waitTimeAfter = 0.5f;
		ui.tutorialAnimationController = anim;
		return root;
	}

	static T Page<T>(Transform parent, string name, string text) where T : Component
	{
		GameObject page = Build.Obj(name, parent);
		Build.Text(name + "Text", page.transform, text, 0, 100);
		return page.AddComponent<T>();
	}

	// ---------------------------------------------------------------- blockers

	/// <summary>Level id's targets on the goal plane: 2 or 3 shields, a trash bin in odd levels,
	/// two boxes, a TNT box, a balloon and the gate behind them; the root moves the obstacles that
	/// have a movement type.</summary>
	static GameObject BuildBlockers(int id)
	{
		GameObject root = Build.Obj("Blockers" + id);
		root.AddComponent<LevelBlockersAnimation>();
		int shields = 2 + id % 2;
		for (int s = 0; s < shields; s++)
		{
			float x = -2.6f + 5.2f * s / (shields - 1);
			Trigger(root.transform, "Shield" + (s + 1), Type.ShieldBig, new Vector3(x, 1.6f, 0), new Vector3(1, 1, 0.6f));
		}
		// Level 3's first shield moves side to side.
		if (id == 2)
		{
			root.transform.Find("Shield1").GetComponent<GameTrigger>().blocker.movementType = MovementType.horisontal;
		}
		if (id % 2 == 1)
		{
			GameObject trash = Trigger(root.transform, "Trash", Type.Trash, new Vector3(0, 0.5f, 0), new Vector3(0.8f, 1, 0.8f));
			Transform lid = Build.Obj("Lid", trash.transform, 0, 0.55f, 0).transform;
			lid.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			lid.gameObject.AddComponent<HingeJoint>();
			trash.GetComponent<GameTrigger>().lid = lid;
			GameObject opening = Build.Obj("TrashOpening", trash.transform, 0, 0.5f, 0);
			BoxCollider c = opening.AddComponent<BoxCollider>();
			c.size = new Vector3(0.6f, 0.1f, 0.6f);
			c.isTrigger = true;
			opening.AddComponent<TrashLidCloser>().lid = lid;
		}
		Trigger(root.transform, "Box1", Type.BoxMedium, new Vector3(-1.3f, 0.4f, 0), new Vector3(0.8f, 0.8f, 0.8f));
		Trigger(root.transform, "Box2", Type.BoxMedium, new Vector3(1.3f, 0.4f, 0), new Vector3(0.8f, 0.8f, 0.8f));
		Trigger(root.transform, "TNT", Type.BoxTNTMedium, new Vector3(3.3f, 0.4f, 0), new Vector3(0.8f, 0.8f, 0.8f));
		GameObject balloon = Trigger(root.transform, "Balloon", Type.Baloon, new Vector3(0, 2.4f, 0), Vector3.zero);
		balloon.AddComponent<SphereCollider>().radius = 0.4f;
		balloon.GetComponent<Rigidbody>().useGravity = false;
		Trigger(root.transform, "Gate", Type.Gate, new Vector3(0, 1.22f, 1.5f), new Vector3(7.32f, 2.44f, 0.4f));
		return root;
	}

	/// <summary>A blocker: a kinematic rigidbody, a box collider of the given size (none for zero),
	/// a renderer, and GameTrigger with its Blocker of that type.</summary>
	static GameObject Trigger(Transform parent, string name, Type type, Vector3 pos, Vector3 size)
	{
		GameObject go = Build.Obj(name, parent, pos.x, pos.y, pos.z);
		if (size != Vector3.zero) go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<Rigidbody>().isKinematic = true;
		go.AddComponent<Renderer>().material = new Material(Shader.Find("Diffuse"));
		GameTrigger t = go.AddComponent<GameTrigger>();
		t.type = type;
		t.blocker = new Blocker();
		t.blocker.blockerType = type;
		return go;
	}

	// ---------------------------------------------------------------- results (scene 8)

	static void BuildResults()
	{
		Vector3 r = ResultsRegion;
		GameObject root = Build.Obj("Results", null, r.x, r.y, r.z);
		Camera cam = Build.Camera("ResultsCamera", null, r, true, 5);
		cam.transform.parent = root.transform;
		WinLooseInfo info = root.AddComponent<WinLooseInfo>();
		info.cupGold = new Texture2D(1, 1);
		info.cupGray = new Texture2D(1, 1);
		info.winlooseText = Build.Text("WinLooseText", root.transform, "", 0, 250);
		info.aimsText = Build.Text("AimsText", root.transform, "", -60, 180);
		info.inShotsText = Build.Text("InShotsText", root.transform, "", 60, 180);
		info.cups = new Renderer[3];
		for (int i = 0; i < 3; i++) info.cups[i] = Build.Quad("Cup" + (i + 1), root.transform, -150 + 150 * i, 90);
		info.rewards = Build.Obj("Rewards", root.transform, 0, -40);
		Transform rw = info.rewards.transform;
		info.reward1 = Slot(rw, "Reward1", -200, out info.reward1num);
		info.reward2 = Slot(rw, "Reward2", 0, out info.reward2num);
		info.reward3 = Slot(rw, "Reward3", 200, out info.reward3num);
		info.reward1v2 = Slot(rw, "Reward1v2", -100, out info.reward1v2num);
		info.reward2v2 = Slot(rw, "Reward2v2", 100, out info.reward2v2num);
		info.gained = Build.Text("Gained", root.transform, "Already gained", 0, -120).gameObject;
		info.gained.SetActive(false);
		GameObject claim = Build.Box("ClaimButton", root.transform, 0, -220, 240, 80);
		claim.AddComponent<ClaimContinueButton>();
		info.claimContinueText = Build.Text("ClaimText", claim.transform, "");
	}

	/// <summary>A reward slot: its parent object (shown or hidden by WinLooseInfo), the icon and its count.</summary>
	static Renderer Slot(Transform parent, string name, float x, out TextMesh num)
	{
		GameObject slot = Build.Obj(name + "Slot", parent, x, 0);
		num = Build.Text(name + "Num", slot.transform, "", 0, -50);
		return Build.Quad(name, slot.transform);
	}
}
