/*
 * Turns the XML text assets into the game's data objects and stores each by its id, so a later
 * element with the same id replaces an earlier one. Init must be called first, since LoadAllLevels
 * writes through mainLoader.gameDataHolder. LoadAllLevels reads levels, shop, nationalities,
 * balls, achievements, daily rewards and players in that order and yields between groups, so its
 * caller has to run the enumerator to the end. Players come after nationalities because each
 * player looks its nationality up in that dictionary. LoadTexts does all its work before its
 * single yield.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// Loads the game data from the XML files in Resources/xml: each item is one element whose
/// attributes are fed into the data classes' setters. Fills the dictionaries it is given and,
/// through the MainLoader, GameDataHolder's level groups, achievements, daily rewards, AI players
/// and the Tapjoy and AdColony shop entries.
/// </summary>
public class XMLController : MonoBehaviour
{
	private MainLoader mainLoader;

	public void Init(MainLoader m)
	{
		mainLoader = m;
	}

	public IEnumerator LoadTexts(Dictionary<int, TextItem> texts)
	{
		foreach (XmlElement e in Load("texts").GetElementsByTagName("text"))
		{
			TextItem t = new TextItem();
			t.SetID(Int(e, "id"));
			t.SetName(Str(e, "name"));
			t.SetDescription(Str(e, "text"));
			texts[t.GetID()] = t;
		}
		Debug.Log("[XMLController] Loaded " + texts.Count + " texts");
		yield return null;
	}

	public IEnumerator LoadAllLevels(Dictionary<int, Level> training, Dictionary<int, Level> tournament, Dictionary<int, Level> challenge,
		Dictionary<int, ShopItem> shopItems, Dictionary<int, Nationality> nationalities, Dictionary<int, Ball> balls)
	{
		GameDataHolder data = mainLoader.gameDataHolder;

		XmlElement levels = Load("levels");
		// GetElementsByTagName matches at any depth below the root, so group and level elements
		// are found whether or not levels sit inside their group.
		foreach (XmlElement e in levels.GetElementsByTagName("group"))
		{
			LevelGroup g = new LevelGroup();
			g.id = Int(e, "id");
			g.name = Str(e, "name");
			g.backgroundPath = Str(e, "background");
			g.firstLevelID = Int(e, "first");
			g.pointsToUnlock = Int(e, "points");
			data.levelGroups[g.id] = g;
		}
		foreach (XmlElement e in levels.GetElementsByTagName("level"))
		{
			Level l = ReadLevel(e);
			// Anything that is neither a training nor a tournament level lands in the challenge
			// dictionary; only tournament levels get a TournamentInfo.
			switch (l.levelType)
			{
			case ELevelType.trainingLevel:
				training[l.GetID()] = l;
				break;
			case ELevelType.tournamentLevel:
				l.SetTournamentInfo(new TournamentInfo());
				tournament[l.GetID()] = l;
				break;
			default:
				challenge[l.GetID()] = l;
				break;
			}
		}
		Debug.Log("[XMLController] Loaded " + data.levelGroups.Count + " level groups, " + challenge.Count + " challenge levels, "
			+ training.Count + " training levels, " + tournament.Count + " tournament levels");
		yield return null;

		XmlElement shop = Load("shop");
		foreach (XmlElement e in shop.GetElementsByTagName("item"))
		{
			ShopItem s = ReadShopItem(e);
			shopItems[s.GetID()] = s;
		}
		// shop[...] takes the first child element of that name directly under the root; both must
		// exist, since a null element would fail in ReadShopItem. As they are not tagged item,
		// they stay out of shopItems.
		data.tapjoySettings = ReadShopItem(shop["tapjoy"]);
		data.adColonySettings = ReadShopItem(shop["adColony"]);
		Debug.Log("[XMLController] Loaded " + shopItems.Count + " shop items");
		yield return null;

		foreach (XmlElement e in Load("nationalities").GetElementsByTagName("nationality"))
		{
			Nationality n = new Nationality();
			// Enum.Parse is case-sensitive here; a type name that is not an ENationalityType
			// member throws and ends the coroutine.
			ENationalityType type = (ENationalityType)Enum.Parse(typeof(ENationalityType), Str(e, "type"));
			// Nationality keeps GameItem's empty SetID and SetName, so the ID (the type's value,
			// as Player.nationalityID expects) and the name are set on the fields.
			n.ID = (int)type;
			n.name = Str(e, "name");
			n.SetNationalityType(type);
			n.SetNationalityName(Str(e, "name"));
			n.SetFlag(Resources.Load<Texture2D>(Str(e, "flag")));
			n.SetSuitForMale(Resources.Load<Texture2D>(Str(e, "suitMale")));
			n.SetSuitForFemale(Resources.Load<Texture2D>(Str(e, "suitFemale")));
			// Keyed by the enum value, so two entries with the same type keep only the last.
			nationalities[n.ID] = n;
		}
		Debug.Log("[XMLController] Loaded " + nationalities.Count + " nationalities");
		yield return null;

		foreach (XmlElement e in Load("balls").GetElementsByTagName("ball"))
		{
			Ball b = new Ball(Int(e, "quantity"), Float(e, "score"), Int(e, "effect"), Int(e, "reflect"), Str(e, "icon"), Str(e, "texture"), Str(e, "name"));
			b.SetID(Int(e, "id"));
			balls[b.GetID()] = b;
		}
		Debug.Log("[XMLController] Loaded " + balls.Count + " balls");
		yield return null;

		// No yield separates achievements, daily rewards and players: these three files are read
		// in one step.
		foreach (XmlElement e in Load("achievements").GetElementsByTagName("achievement"))
		{
			AchievementInfo a = new AchievementInfo();
			a.ID = Int(e, "id");
			a.name = Str(e, "name");
			a.description = Str(e, "text");
			a.reward = Reward(e, "reward");
			a.rewardCount = Int(e, "count");
			a.points = Int(e, "points");
			data.achievementInfoDict[a.ID] = a;
		}
		Debug.Log("[XMLController] Loaded " + data.achievementInfoDict.Count + " achievements");

		foreach (XmlElement e in Load("dailyrewards").GetElementsByTagName("reward"))
		{
			DailyReward d = new DailyReward();
			// The day number is the key, so a day listed twice keeps only its last reward.
			d.id = Int(e, "day");
			d.rewardType = Reward(e, "type");
			d.rewardAmount = Int(e, "amount");
			data.dailyRewardDict[d.id] = d;
		}
		Debug.Log("[XMLController] Loaded " + data.dailyRewardDict.Count + " daily rewards");

		foreach (XmlElement e in Load("players").GetElementsByTagName("player"))
		{
			Player p = new Player();
			p.playerName = Str(e, "name");
			p.isHumanPlayer = false;
			p.nationalityType = (ENationalityType)Enum.Parse(typeof(ENationalityType), Str(e, "nationality"));
			// A nationality missing from the nationalities file has no entry here and throws
			// KeyNotFoundException, ending the load.
			p.nationality = nationalities[(int)p.nationalityType];
			p.sex = Int(e, "sex");
			p.shirt = Int(e, "shirt");
			p.hair = Int(e, "hair");
			// The id attribute serves only as the dictionary key; the Player itself is not given
			// it.
			data.players[Int(e, "id")] = p;
		}
		Debug.Log("[XMLController] Loaded " + data.players.Count + " AI players");
		yield return null;
	}

	private Level ReadLevel(XmlElement e)
	{
		Level l = new Level();
		l.levelType = (ELevelType)Enum.Parse(typeof(ELevelType), Str(e, "type"));
		l.SetID(Int(e, "id"));
		l.SetName(Str(e, "name"));
		l.SetDescription(Str(e, "text"));
		l.SetGroupNumber(Int(e, "group"));
		l.SetMainTextureFromPath(Str(e, "texture"));
		l.SetRequieredPoints(Int(e, "reqPoints"));
		// Any non-zero value locks, e.g. locked="2"; a missing attribute reads as 0 and leaves the
		// level unlocked.
		l.isLockedByPoints = Int(e, "locked") != 0;
		l.SetVipUnlockPoints(Int(e, "vip"));
		l.SetTimerUnlockPoints(Int(e, "water"));
		l.SetMaxTries(Int(e, "tries"));
		l.triesLeft = l.tries;
		l.SetCoolDownTime(Float(e, "coolDown"));
		l.SetMaxPlayTime(Float(e, "maxTime"));
		l.SetMaxShots(Int(e, "shots"));
		l.targets = Int(e, "targets");
		l.shieldTurnTime = Float(e, "shieldTurn");
		l.pointsForGold = Int(e, "gold");
		l.pointsForSilver = Int(e, "silver");
		l.pointsForBronze = Int(e, "bronze");
		l.challengeGoldRewardID = Reward(e, "goldReward");
		l.challengeGoldRewardCount = Int(e, "goldCount");
		l.challengeSilverRewardID = Reward(e, "silverReward");
		l.challengeSilverRewardCount = Int(e, "silverCount");
		l.challengeBronzeRewardID = Reward(e, "bronzeReward");
		l.challengeBronzeRewardCount = Int(e, "bronzeCount");
		// Unlike the challenge rewards above, the tournament reward type is passed on as the raw
		// attribute string, empty when missing.
		l.SetTournamentRewardType(Str(e, "tournamentReward"));
		l.SetTournamentReardCount(Int(e, "tournamentCount"));
		return l;
	}

	private ShopItem ReadShopItem(XmlElement e)
	{
		ShopItem s = new ShopItem();
		s.SetID(Int(e, "id"));
		s.SetName(Str(e, "name"));
		s.SetDescription(Str(e, "text"));
		s.SetGroupNumber(Int(e, "group"));
		s.SetMyType(Reward(e, "reward"));
		s.SetPrice(Int(e, "price"));
		s.SetMainTextureFromPath(Str(e, "texture"));
		s.typeID = Int(e, "typeID");
		s.quantity = Int(e, "quantity");
		s.shopIdString = Str(e, "store");
		return s;
	}

	/// <summary>
	/// The root element of Resources/xml/(file).xml.
	/// </summary>
	private XmlElement Load(string file)
	{
		XmlDocument doc = new XmlDocument();
		// The path is relative to Resources and has no extension: Load("shop") reads xml/shop. A
		// missing asset comes back null and throws here.
		doc.LoadXml(Resources.Load<TextAsset>("xml/" + file).text);
		return doc.DocumentElement;
	}

	// A missing attribute reads as empty, 0 or none, so the data files list only what they use.

	private static string Str(XmlElement e, string name)
	{
		return e.GetAttribute(name);
	}

	private static int Int(XmlElement e, string name)
	{
		string s = e.GetAttribute(name);
		// Only an absent or empty attribute gives 0; any other text that is not an integer, such
		// as "1.0", throws FormatException.
		return s == string.Empty ? 0 : int.Parse(s, CultureInfo.InvariantCulture);
	}

	private static float Float(XmlElement e, string name)
	{
		string s = e.GetAttribute(name);
		// Invariant culture: "0.25" reads as 0.25 even where the locale's decimal separator is a
		// comma.
		return s == string.Empty ? 0f : float.Parse(s, CultureInfo.InvariantCulture);
	}

	private static ERewardType Reward(XmlElement e, string name)
	{
		string s = e.GetAttribute(name);
		// The name must match an ERewardType member exactly, case included; an unknown one throws
		// ArgumentException.
		return s == string.Empty ? ERewardType.none : (ERewardType)Enum.Parse(typeof(ERewardType), s);
	}
}
