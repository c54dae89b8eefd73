using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerDataHolder : MonoBehaviour {
	public static PlayerDataHolder instance;

	public int updateNumber = 0;
	int _premiumPoints;
	public int premiumPoints {
		get{ return _premiumPoints ^ xorKey; }
		set{ _premiumPoints = xorKey ^ value; }
	}
	int _waterBottles;
	public int waterBottles {
		get{ return _waterBottles ^ xorKey; }
		set{ _waterBottles = xorKey ^ value; }
	}
	int _globalScore;
	public int globalScore {
		get{ return _globalScore ^ xorKey; }
		set{ _globalScore = xorKey ^ value; }
	}

	public List<TextMesh> scoresObjectsPremiumPoints = new List<TextMesh>();
	public List<TextMesh> scoresObjectsWaterBottles = new List<TextMesh>();
	public List<TextMesh> scoresObjectsGlobalScore = new List<TextMesh>();

	public Player player;
	public bool[] alreadyUnlockedGroups;
	MainLoader mainLoader;

	public void Init (MainLoader m) {
		instance = this;
		mainLoader = m;
		StartCoroutine(AlreadyUnlockedGroupsC());
	}

	IEnumerator AlreadyUnlockedGroupsC() {
		while(GameDataHolder.instance == null) yield return null;
		while(GameDataHolder.instance.levelGroups == null) yield return null;
		while(GameDataHolder.instance.levelGroups.Count <= 0) yield return null;
		Loader.instance.UpdateLoadingText();
		alreadyUnlockedGroups = new bool[GameDataHolder.instance.levelGroups.Count];
		if(PlayerPrefsController.versionCode <= 3) {
			for(int i = 0; i < alreadyUnlockedGroups.Length; i ++) {
				alreadyUnlockedGroups[i] = PlayerPrefs.GetInt("player.alreadyUnlockedGroups." + i) == 0 ? false : true;
				SecurePrefs.SetInt("player.alreadyUnlockedGroups." + i, alreadyUnlockedGroups[i] ? 1 : 0);
			}
			PlayerPrefs.Save();
		}
		else {
			for(int i = 0; i < alreadyUnlockedGroups.Length; i ++) {
				alreadyUnlockedGroups[i] = SecurePrefs.GetInt("player.alreadyUnlockedGroups." + i) == 0 ? false : true;
			}
		}
	}

	public void LoadGameData(GameDataArgs g) {
		premiumPoints = g.premiumPoints;
		waterBottles = g.waterBottles;
		globalScore = g.globalScore;
	}

	public void LoadPlayerData() {
		player = mainLoader.playerPrefsController.LoadPlayerData();
		if(player == null) {
			Debug.Log("player was null in player prefs!");
			player = new Player();
			player.isHumanPlayer = true;
			mainLoader.playerPrefsController.SavePlayerData(player);
		}
		player.PrepareNationality(mainLoader.GetComponent<Nationalities>());
		player.ChangeNationality(Nationalities.instance, (ENationalityType) player.nationalityID);
	}

	public static void AddReward(DailyReward dailyReward) {
		Debug.Log("[DailyReward] Acquired daily reward:" + dailyReward.rewardType + " x" + dailyReward.rewardAmount);
		switch(dailyReward.rewardType) {
		case ERewardType.water:
			PlayerDataHolder.instance.waterBottles += dailyReward.rewardAmount;
			PlayerDataHolder.instance.SaveVIPWaterScoreData();
			break;
		case ERewardType.vipCard:
			PlayerDataHolder.instance.premiumPoints += dailyReward.rewardAmount;
			PlayerDataHolder.instance.SaveVIPWaterScoreData();
			break;
		case ERewardType.BonusBall:
		case ERewardType.FatBall:
		case ERewardType.SmallBall:
			PlayerDataHolder.instance.player.AddBall((BallType) dailyReward.rewardType, dailyReward.rewardAmount);
			PlayerDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
			break;
		}
	}
	
	public void AddScorePremiumTextMesh(TextMesh t) {
		scoresObjectsPremiumPoints.Add(t);
	}
	public void AddScoreWaterTextMesh(TextMesh t) {
		scoresObjectsWaterBottles.Add(t);
	}
	public void AddScoreGlobalTextMesh(TextMesh t) {
		scoresObjectsGlobalScore.Add(t);
	}
	
	public void SaveVIPWaterScoreData() {
		SecurePrefs.SetInt("globalScore", globalScore);
		SecurePrefs.SetInt("waterBottles", waterBottles);
		SecurePrefs.SetInt("premiumPoints", premiumPoints);
	}
	
	public void ChangeGlobalScores(int g = 0, int w = 0, int p = 0) {
		Debug.Log("changing global scores: g:" + g + ", w:" + w + ", v:" + p);
		
		int oldVIP = premiumPoints;
		int oldWater = waterBottles;
		
		globalScore += g;
		waterBottles += w;
		premiumPoints += p;
		
		GameDataArgs args = new GameDataArgs();
		args.globalScore = globalScore;
		args.premiumPoints = premiumPoints;
		args.waterBottles = waterBottles;
		
 		mainLoader.playerPrefsController.SaveGameData(args);

		#if !TRACK_ANALYTICS_ONLY
		bool didShowRater = RatingManager.ShouldShow();
		
		if(!didShowRater && AnalGooglePlug.GetCurrentScreen() != "shop screen") {
			if(args.premiumPoints != oldVIP && args.premiumPoints == 0 && args.premiumPoints == 0) {
				AdManager.shouldShowFS_7 = true;
				Debug.Log("[BURSTLY] FS 7 show qued. There are 0 VIPs.");
			}
			if(args.waterBottles != oldWater && args.waterBottles == 0 && args.waterBottles == 0) {
				AdManager.shouldShowFS_7 = true;
				Debug.Log("[BURSTLY] FS 7 show qued. There are 0 water bottles.");
			}
		}
		#endif
	}

	public const int xorKey = 1397703000;

	public void ChangeBalls(BallType ballID, int quantity = 0) {
		Debug.Log("[ChangeBalls] ballID:" + ballID);
		StartCoroutine(ChangeBallsC(ballID, quantity));
	}
	IEnumerator ChangeBallsC(BallType ballID, int quantity) {
		while(player == null) yield return null;
		if(player.myBalls == null) player.myBalls = new Dictionary<BallType, int>();
		if(player.myBalls.ContainsKey(ballID)) {
			quantity += player.myBalls[ballID] ^ xorKey;
			player.myBalls[ballID] = quantity ^ xorKey;
		}
		else {
			player.myBalls.Add(ballID, quantity ^ xorKey);
		}
		if((player.myBalls[ballID] ^ xorKey) < 0) {
			player.myBalls[ballID] = xorKey;
		}
		mainLoader.playerPrefsController.SavePlayerData(player);
	}
}
