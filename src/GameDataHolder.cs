/*
 * Holds the game's loaded content and progress in one singleton that survives scene loads: levels
 * of three kinds, balls, shop items, texts, players and achievement records, each in an int-keyed
 * dictionary. Init must run first, because every static path, including the sessionPerfectScores
 * setter, reaches the data through instance. LoadAllData fills the dictionaries from XML, overlays
 * entries saved in player prefs, then writes everything back through SaveData before handing game
 * data to the player holder. Lookups such as GetLevel, GetShopItem and GetText return null or a
 * fallback text for unknown ids instead of throwing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameDataHolder : MonoBehaviour
{	
	/// <summary>
	/// The property setter checks achievements on each change, so writing this field directly skips
	/// those checks.
	/// </summary>
	private static int _sessionPerfectScores	= 0;
	
	public static GameDataHolder instance = null;
	public const string adColonyAppVersion		= "version:1.0,store:google";
	public const string adColonyAppID			= "YOUR_ADCOLONY_APP_ID";
	public const string adColonyZoneID			= "YOUR_ADCOLONY_ZONE_ID";
	public const string adColonyV4VC_ID			= "YOUR_ADCOLONY_V4VC_ZONE_ID";

	/// <summary>
	/// The setter tests 5 before 3 and resets the count to 0 after either unlock. Example: from 0,
	/// the third perfect score unlocks 200 and resets to 0; because 200 is now unlocked, counting
	/// goes on past 3, and the fifth perfect score after that unlocks 201. Keys 200 and 201 must
	/// exist in achievementInfoDict or the lookup throws.
	/// </summary>
	public static int sessionPerfectScores
	{
		get { 
			return _sessionPerfectScores; 
		}
		set { 
			Debug.Log(string.Format("[Achiev] Changing _sessionPerfectScores, old value: {0}, new value: {1}", _sessionPerfectScores, value));
			_sessionPerfectScores = value;
			if (_sessionPerfectScores == 5 && (! instance.achievementInfoDict[201].unlocked))
			{
				Debug.Log("[Achiev] Sending achievement, id: 201");
				Achievements.Queue(AchievID.SingleSessionGolds2);
				instance.achievementInfoDict[201].unlocked = true;
				// SaveData is a coroutine, so it has to be started here; calling it directly would
				// run none of its body.
				instance.StartCoroutine(instance.SaveData());
				AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked", "201", string.Empty, 0L);
				_sessionPerfectScores = 0;
			}
			else if (_sessionPerfectScores == 3 && (! instance.achievementInfoDict[200].unlocked))
			{
				Debug.Log("[Achiev] Sending achievement, id: 200");
				Achievements.Queue(AchievID.SingleSessionGolds1);
				instance.achievementInfoDict[200].unlocked = true;
				instance.StartCoroutine(instance.SaveData());
				AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked", "200", string.Empty, 0L);
				_sessionPerfectScores = 0;
			}
		}
	}
	
	public  LevelHelper						currentLevelHelper;
	public  LevelResults					lastResults;
	public 	Dictionary<int, Level>			trainingLevels		= new Dictionary<int, Level>();
	public 	Dictionary<int, Level>			challengeLevels		= new Dictionary<int, Level>();
	public 	Dictionary<int, Level>			tournamentLevels	= new Dictionary<int, Level>();
	public	Dictionary<int, Ball>			allBalls			= new Dictionary<int, Ball>();
	public	Dictionary<int, Nationality>	nationalities		= new Dictionary<int, Nationality>();
	public	Dictionary<int, ShopItem>		shopItems			= new Dictionary<int, ShopItem>();
	public	Dictionary<int, TextItem>		texts				= new Dictionary<int, TextItem>();
	public	Dictionary<int, Player>			players 			= new Dictionary<int, Player>();
	public	Dictionary<int, AchievementInfo> achievementInfoDict = new Dictionary<int, AchievementInfo>();
				
	private MainLoader						mainLoader;
	public	int 							levelListPosition;
	public 	ELevelType						currentLevelTypePlaying;
	public 	int 							currentLevelID;
	public  Dictionary<int, LevelGroup>		levelGroups 		= new Dictionary<int, LevelGroup>();
	public	Dictionary<BallType, BallInfo>	ballInfoDict		= new Dictionary<BallType, BallInfo>();
	public	Dictionary<int, DailyReward>	dailyRewardDict		= new Dictionary<int, DailyReward>();
	public	ShopItem						tapjoySettings;
	public	ShopItem						adColonySettings;
	
	static Dictionary<string, int>			hz;
	
	public  static bool						tutorialInProgress	= false;
	
	/// <summary>
	/// Must run before anything reads instance; DontDestroyOnLoad keeps this object, and with it
	/// every loaded dictionary, alive across scene loads.
	/// </summary>
	public void Init(MainLoader m)
	{	
		instance				= this;
		mainLoader				= m;
		
		DontDestroyOnLoad( gameObject );
	}
	
	/// <summary>
	/// Starts a tournament when the level has no tournament info yet or its last one has finished,
	/// reusing the existing info object in the second case. A tournament still in progress is left
	/// untouched, so play continues with the same contestants. An id missing from tournamentLevels
	/// only logs and changes nothing.
	/// </summary>
	public void PrepareTournament(UIAction action)
	{
		bool newTournament = false;
		bool lastTournament = false;
		Debug.Log("Preparing tournament...");
		if (tournamentLevels.ContainsKey(action.GetLevelID()))
		{
			if (tournamentLevels[action.GetLevelID()].GetTournamentInfo() == null)
			{
				tournamentLevels[action.GetLevelID()].SetTournamentInfo(new TournamentInfo());
				newTournament = true;
			}
			else if (tournamentLevels[action.GetLevelID()].GetTournamentInfo().tournamentInProgress)
			{
				lastTournament = true;
			}
			else
			{
				newTournament = true;
			}
		}
		else
		{
			Debug.Log("there is no level "+action.GetLevelID()+" in tournament levels!");	
		}
		
		if (newTournament)
		{
			tournamentLevels[action.GetLevelID()].GetTournamentInfo().tournamentInProgress = true;
			Debug.Log("...start new tournament");
			tournamentLevels[action.GetLevelID()].GetTournamentInfo().contestants = ChooseRandomPlayerForTournament();	
		}
		else if (lastTournament)
		{
			Debug.Log("...continue play");
		}
	}
	
	/// <summary>
	/// Draws four distinct player keys in at most 100 draws. A draw is rejected if another slot
	/// already holds that value, and unfilled slots hold -1, which no draw can match. Because
	/// players is read by key, this relies on keys running from 0 to Count-1.
	/// </summary>
	public Player[] ChooseRandomPlayerForTournament()
	{
		int[] indexes = {-1,-1,-1,-1};
		Player[] ret = new Player[4];
		for (int i=0, j=0; i<4 && j<100; j++)
		{
			// The int Random.Range excludes its upper bound, so every player index can be drawn.
			int num = Random.Range(0, players.Count);
			Debug.Log(num);
			bool exists = false;
			for (int k=0; k<4; k++)
			{
				if ((k != i) && (indexes[k] == num))
					exists = true;
			}
			if (!exists)
			{
				indexes[i] = num;
				i++;
			}
		}
		for (int i=0; i<indexes.Length; i++)
		{
			Debug.Log(indexes[i] + " player: " + players[indexes[i]].nationality.GetName());
			ret[i] = players[indexes[i]];
		}
		return ret;
	}
	
	/// <summary>
	/// Prefixing string.Empty turns a null mainText into an empty string; an unknown id gives the
	/// literal "no text!".
	/// </summary>
	public string GetText(int id)
	{
		if (texts.ContainsKey(id))
		{
			return string.Empty + texts[id].mainText;
		}
		else
		{
			return "no text!";
		}
	}
	
	/// <summary>
	/// The type strings match the ELevelType member names. An unknown type or an id absent from the
	/// matching dictionary returns null.
	/// </summary>
	public Level GetLevel(int id, string type)
	{
		switch (type)
		{
			case "trainingLevel":
				if (trainingLevels.ContainsKey(id))
				{
					return trainingLevels[id];
				}
				break;
				
			case "tournamentLevel":
				if (tournamentLevels.ContainsKey(id))
				{
					return tournamentLevels[id];
				}
				break;
				
			case "challengeLevel":
				if (challengeLevels.ContainsKey(id))
				{
					return challengeLevels[id];
				}
				break;
		}
		return null;
	}
	
	public Level GetLevel(int id, ELevelType type)
	{
		switch (type)
		{
			case ELevelType.trainingLevel:
				if (trainingLevels.ContainsKey(id))
				{
					return trainingLevels[id];
				}
				break;
				
			case ELevelType.tournamentLevel:
				if (tournamentLevels.ContainsKey(id))
				{
					return tournamentLevels[id];
				}
				break;
				
			case ELevelType.challengeLevel:
				if (challengeLevels.ContainsKey(id))
				{
					return challengeLevels[id];
				}
				break;
		}
		return null;
	}

	public ShopItem GetShopItem(int id)
	{
		if (shopItems.ContainsKey(id))
		{
			return shopItems[id];
		}
		return null;
	}

	/// <summary>
	/// The order matters: XML supplies defaults, player prefs overwrite them with saved entries,
	/// and SaveData writes the merged result back. The game data args are read before these stages,
	/// saved back afterwards, and passed to the player data holder before player data is loaded.
	/// </summary>
	public IEnumerator LoadAllData()
	{
		GameDataArgs g = mainLoader.playerPrefsController.LoadGameData();
		yield return StartCoroutine(LoadDataFromXML());
		Loader.instance.UpdateLoadingText();
		Debug.Log("Loading data from saved data...");
		yield return StartCoroutine(LoadDataFromPlayerPrefs());
		Loader.instance.UpdateLoadingText();
		yield return StartCoroutine(SaveData());
		Loader.instance.UpdateLoadingText();

		mainLoader.playerPrefsController.SaveGameData(g);
		mainLoader.playerDataHolder.LoadGameData(g);
		mainLoader.playerDataHolder.LoadPlayerData();
		
		yield return null;
	}
	
	IEnumerator LoadDataFromXML()
	{
		yield return StartCoroutine(mainLoader.xmlController.LoadTexts(texts));
		yield return StartCoroutine(mainLoader.xmlController.LoadAllLevels(trainingLevels, tournamentLevels, challengeLevels, shopItems, nationalities, allBalls));
		Debug.Log("Done loading from XML");
		yield return null;
	}

	IEnumerator LoadDataFromPlayerPrefs()
	{
		Debug.Log("loading data from playerprefs: TEXTS:");
		
		bool loaded = false;
		int ID = 0;

		// Only keys already present in achievementInfoDict are loaded, so an empty dictionary
		// loads nothing.
		foreach (int id in instance.achievementInfoDict.Keys)
		{
			mainLoader.playerPrefsController.LoadAchievementInfo(id);
		}
		Loader.instance.UpdateLoadingText();

		// Reads saved texts from ID 0 upward and stops at the first empty string, so a gap ends
		// the scan. Each saved text replaces the XML entry with the same ID, and after the loop ID
		// equals the number read.
		ID = 0;
		while (!loaded)
		{
			TextItem t = new TextItem();
			string s = mainLoader.playerPrefsController.LoadTextData(ID);
			t.ID = ID;
			t.mainText = s;
			if (s == string.Empty)
			{
				loaded = true;
				break;
			}
			texts[ID] = t;
			ID++;
		}
		yield return null;
		Loader.instance.UpdateLoadingText();
		Debug.Log("Loaded " +ID + " textItem objects");
		loaded = false;
		ID = 0;
		// Challenge levels, and then balls, use the same scan from 0, which ends at the first
		// null.
		while (!loaded)
		{
			Level l = mainLoader.playerPrefsController.LoadLevelData(ELevelType.challengeLevel, ID);
			if (l == null)
			{
				loaded = true;
				break;
			}
			challengeLevels[ID] = l;
			ID++;
		}
		yield return null;
		Debug.Log("Loaded " + ID + " challenge level objects");
		Loader.instance.UpdateLoadingText();
		loaded = false;
		ID = 0;
		while (!loaded)
		{
			Ball b = mainLoader.playerPrefsController.LoadBallData(ID);
			if (b == null)
			{
				loaded = true;
				break;
			}
			allBalls[ID] = b;
			ID++;
		}
		yield return null;
		Loader.instance.UpdateLoadingText();
		Debug.Log("Loaded " +ID + " ball objects");
		yield return null;
	}
	
	
	/// <summary>
	/// Every write happens before the single yield, so the whole save runs in one frame once the
	/// coroutine starts. SecurePrefs.Save is called once, after all collections are written.
	/// </summary>
	public IEnumerator SaveData()
	{
		Debug.Log("[GameDataHolder] Saving all data to player prefs:");
		foreach (LevelGroup lg in levelGroups.Values)
		{
			mainLoader.playerPrefsController.SaveLevelGroup(lg);
		}
		
		foreach (TextItem textItem in texts.Values)
		{
			mainLoader.playerPrefsController.SaveTextData(textItem.GetID(), textItem.mainText);
		}
	
		// Each level is stamped with the type of the dictionary that holds it, so its saved type
		// matches the collection it came from.
		foreach (Level l in tournamentLevels.Values)
		{
			l.levelType = ELevelType.tournamentLevel;
			mainLoader.playerPrefsController.SaveLevelData(l);
		}
		foreach (Level l in trainingLevels.Values)
		{
			l.levelType = ELevelType.trainingLevel;
			mainLoader.playerPrefsController.SaveLevelData(l);
		}
		
		foreach (Level l in challengeLevels.Values)
		{
			l.levelType = ELevelType.challengeLevel;
			mainLoader.playerPrefsController.SaveLevelData(l);
		}

		foreach(Ball b in allBalls.Values)
		{
			mainLoader.playerPrefsController.SaveBallData(b);
		}
		
		foreach(ShopItem s in shopItems.Values)
		{
			mainLoader.playerPrefsController.SaveShopItemData(s);
		}
		
		Debug.Log("[Achiev] Trying to save achievements...");
		Debug.Log("achievements count: " + achievementInfoDict.Count);
		foreach (AchievementInfo acI in achievementInfoDict.Values)
		{
			mainLoader.playerPrefsController.SaveAchievementInfo(acI);
		}
		
		// The player too: ball stock taken in a level or given as a reward is saved through here.
		if (PlayerDataHolder.instance != null && PlayerDataHolder.instance.player != null)
		{
			mainLoader.playerPrefsController.SavePlayerData(PlayerDataHolder.instance.player);
		}

		SecurePrefs.Save();
		yield return null;
	}
}
