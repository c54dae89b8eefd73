using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerDataHolder : MonoBehaviour {
	public static PlayerDataHolder instance;

	public int updateNumber = 0;
	int _premiumPoints;
	public int premiumPoints {
		get{ return _premiumPoints ^ ww; }
		set{ _premiumPoints = ww ^ value; }
	}
	int _waterBottles;
	public int waterBottles {
		get{ return _waterBottles ^ ww; }
		set{ _waterBottles = ww ^ value; }
	}
	int _globalScore;
	public int globalScore {
		get{ return _globalScore ^ ww; }
		set{ _globalScore = ww ^ value; }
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
		
		GameDataArgs gg = new GameDataArgs();
		gg.globalScore = globalScore;
		gg.premiumPoints = premiumPoints;
		gg.waterBottles = waterBottles;
		
 		mainLoader.playerPrefsController.SaveGameData(gg);

		#if !TRACK_ANALYTICS_ONLY
		bool didShowRater = RatingManager.ShouldShow();
		
		if(!didShowRater && AnalGooglePlug.GetCurrentScreen() != "shop screen") {
			if(gg.premiumPoints != oldVIP && gg.premiumPoints == 0 && gg.premiumPoints == 0) {
				AdManager.shouldShowFS_7 = true;
				Debug.Log("[BURSTLY] FS 7 show qued. There are 0 VIPs.");
			}
			if(gg.waterBottles != oldWater && gg.waterBottles == 0 && gg.waterBottles == 0) {
				AdManager.shouldShowFS_7 = true;
				Debug.Log("[BURSTLY] FS 7 show qued. There are 0 water bottles.");
			}
		}
		#endif
	}

	const int ww = 1397703000;

	public void ChangeBalls(BallType ballID, int quantity = 0) {
		Debug.Log("[ChangeBalls] ballID:" + ballID);
		StartCoroutine(ChangeBallsC(ballID, quantity));
	}
	IEnumerator ChangeBallsC(BallType ballID, int quantity) {
		while(player == null) yield return null;
		if(player.myBalls == null) player.myBalls = new Dictionary<BallType, int>();
		if(player.myBalls.ContainsKey(ballID)) {
			quantity += player.myBalls[ballID] ^ ww;
			player.myBalls[ballID] = quantity ^ ww;
		}
		else {
			player.myBalls.Add(ballID, quantity ^ ww);
		}
		if((player.myBalls[ballID] ^ ww) < 0) {
			player.myBalls[ballID] = ww;
		}
		mainLoader.playerPrefsController.SavePlayerData(player);
	}
}
