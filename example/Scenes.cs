// Scene builders: Unity would load each scene from its file; the host builds the objects, components
// and inspector values the game uses, under the build indices the game loads.
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene(0, BuildMain);
		MenuScene.Register();
		LevelScene.Register();
	}

	/// <summary>Scene 0: the persistent loader objects.</summary>
	static void BuildMain()
	{
		Camera popupCam = Build.Camera("PopupCamera", "PopupCamera", Build.PopupRegion, true, 10);
		Object.DontDestroyOnLoad(popupCam.gameObject);
		Build.Camera("LoaderCamera", null, Build.UIRegion - new Vector3(0, 5000, 0), true, -1);

		// The loader wakes first: MainLoader's Awake shows it.
		Loader loader = Build.Obj("Loader", null, 0, 5000).AddComponent<Loader>();
		loader.loadingText = Build.Text("LoadingText", loader.transform, "Loading");

		GameObject main = Build.Obj("MainLoader");
		MainLoader mainLoader = main.AddComponent<MainLoader>();
		main.AddComponent<Nationalities>();
		mainLoader.inGameUI = LevelScene.BuildInGameUI();
		mainLoader.tutorialUI = LevelScene.BuildTutorialUI();

		PopupHelper popups = Build.Obj("PopupHelper").AddComponent<PopupHelper>();
		MenuScene.BuildPopups(popups);
		popups.waterImage = new Texture2D(1, 1) { name = "water" };
		popups.vipImage = new Texture2D(1, 1) { name = "vip" };
		popups.waterVipImage = new Texture2D(1, 1) { name = "waterVip" };

		// Ball textures: Basic, then Bonus to Quick; reward textures follow ERewardType.
		TextureHelper textures = Build.Obj("TextureHelper").AddComponent<TextureHelper>();
		textures.ballTextures = Textures("ball", 8);
		textures.ballIcons = Textures("ballIcon", 8);
		textures.ballImages = Textures("ballImage", 8);
		textures.rewardTextures = Textures("reward", (int)ERewardType.REWARD_TYPES_COUNT + 1);
		Build.Obj("IconsHelper").AddComponent<IconsHelper>().rewardIcons = Textures("rewardIcon", (int)ERewardType.REWARD_TYPES_COUNT + 1);

		__PrefabHelper prefabHelper = Build.Obj("__PrefabHelper").AddComponent<__PrefabHelper>();
		prefabHelper.playerPrefabs = LevelScene.BuildPlayerPrefabs();
		prefabHelper.fadePlane = LevelScene.BuildFadePlane();
	}

	/// <summary>Blank placeholder textures, named by kind and index.</summary>
	static Texture[] Textures(string kind, int count)
	{
		Texture[] t = new Texture[count];
		for (int i = 0; i < count; i++)
		{
			t[i] = new Texture2D(1, 1) { name = kind + i };
		}
		return t;
	}
}
