/*
 * Stores and restores game state (achievements, level groups, levels, texts, balls, shop items,
 * nationalities, score counters, player and analytics data) through SecurePrefs, each record under
 * a key built from a fixed prefix plus an ID. The static versionCode decides where loads read
 * from. At 3 or below, values are read from plain PlayerPrefs and written back into SecurePrefs,
 * so each such load also migrates its entry. Above 3, values come from SecurePrefs alone. Init
 * reads versionCode, so it has to be assigned first; left at its default of 0, it counts as old
 * data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//wrapper for PlayerPrefs class
public class PlayerPrefsController : MonoBehaviour
{
    /// <summary>
    /// Version of the stored data. Nothing in this class assigns it. A value of 3 or lower selects
    /// the PlayerPrefs-to-SecurePrefs copy paths, and so does the default of 0.
    /// </summary>
    public static int versionCode;

    /// <summary>
    /// Integer keys that GenerateHashes copies, each paired with the value written when PlayerPrefs
    /// lacks it. waterBottles falls back to -1, which SaveGameData later treats as unset and
    /// replaces with 0.
    /// </summary>
    private static readonly Dictionary<string, int> allKeysInt = new Dictionary<string, int>
    {
        {"ads_enabled", 0},
        {"ChallengesCnt", 0},
        {"GlobalLosesCnt", 0},
        {"fs6cnt", 0},
        {"fs2state", 0},
        {"fs3state", 0},
        {"LaunchesCnt", 0},
        {"TNT", 0},
        {"BoxHits", 0},
        {"RateSessions", 0},
        {"HasRated", 0},
        {"shop.purchase_counter", 0},
        {"globalScore", 0},
        {"waterBottles", -1},
        {"premiumPoints", 0},
        {"player.startItems.balls.bonus", 0},
        {"player.startItems.balls.small", 0},
        {"player.startItems.balls.fat", 0}
    };

    /// <summary>
    /// String keys copied the same way as the integer table; PlayerData and AnalyticsData fall back
    /// to an empty string.
    /// </summary>
    private static readonly Dictionary<string, string> allKeysString = new Dictionary<string, string>
    {
        {"Achievs", 1.ToString()},
        {"PlayerData", string.Empty},
        {"AnalyticsData", string.Empty}
    };

    /// <summary>
    /// Copies every listed key from PlayerPrefs into SecurePrefs, writing the table default when a
    /// key is missing, so afterwards every listed key has an entry.
    /// </summary>
    private static void GenerateHashes()
    {
        Debug.Log("[SecurePrefs] Please wait while generating hashes for all the keys in player prefs...");

        foreach (var key in allKeysInt)
        {
            Debug.Log("[SecurePrefs] Converting " + key.Key);
            SecurePrefs.SetInt(key.Key,
                PlayerPrefs.GetInt(key.Key, key.Value));
        }

        foreach (var key in allKeysString)
        {
            Debug.Log("[SecurePrefs] Converting " + key.Key);
            SecurePrefs.SetString(key.Key,
                PlayerPrefs.GetString(key.Key, key.Value));
        }

        PlayerPrefs.Save();
    }

    public static void Init()
    {
        Debug.Log("[PlayerPrefs] Init");

        // An existing globalScore in plain PlayerPrefs marks data left by an earlier run, so both
        // tutorial parts are flagged as done before the migration below.
        if (PlayerPrefs.HasKey("globalScore") && versionCode <= 3)
        {
            SecurePrefs.SetInt(TutorialController.tutorialPart1PrefsString, 1);
            SecurePrefs.SetInt(TutorialController.tutorialPart2PrefsString, 1);
            SecurePrefs.SetInt("tutorial.VIP", 2);
            SecurePrefs.Save();
        }

        // Only the two fixed key tables are migrated here; per-record keys such as levels, balls,
        // texts and nationalities are migrated one at a time by their load methods.
        if (versionCode <= 3)
        {
            GenerateHashes();
        }

        // Records the version reported by VersionCodeCheckerAndroid in plain PlayerPrefs on every
        // Init, whichever branches ran above.
        PlayerPrefs.SetInt("com.zensazo_entertainment.football2014.versionCode", VersionCodeCheckerAndroid.GetVersionCode());
    }

    public void SaveAchievementInfo(AchievementInfo acI)
    {
        SecurePrefs.SetInt("AchievementInfo.unlocked." + acI.ID, acI.unlocked ? 1 : 0);
        SecurePrefs.SetInt("AchievementInfo.claimed." + acI.ID, acI.rewardClaimed ? 1 : 0);
    }
    /// <summary>
    /// for each achievementInfo we save
    /// unlocked/not
    /// claimed/not
    /// </summary>
    public AchievementInfo LoadAchievementInfo(int id)
    {
        // Old data: each flag is read from PlayerPrefs, where a missing key reads as 0 and so as
        // false, and is then copied to SecurePrefs.
        if (versionCode <= 3)
        {
            GameDataHolder.instance.achievementInfoDict[id].unlocked =
                PlayerPrefs.GetInt("AchievementInfo.unlocked." + id) == 0 ? false : true;
            GameDataHolder.instance.achievementInfoDict[id].rewardClaimed =
                PlayerPrefs.GetInt("AchievementInfo.claimed." + id) == 0 ? false : true;

            SecurePrefs.SetInt("AchievementInfo.unlocked." + id, GameDataHolder.instance.achievementInfoDict[id].unlocked ? 1 : 0);
            SecurePrefs.SetInt("AchievementInfo.claimed." + id, GameDataHolder.instance.achievementInfoDict[id].rewardClaimed ? 1 : 0);
            PlayerPrefs.Save();
        }
        else
        {
            GameDataHolder.instance.achievementInfoDict[id].unlocked =
                SecurePrefs.GetInt("AchievementInfo.unlocked." + id) == 0 ? false : true;
            GameDataHolder.instance.achievementInfoDict[id].rewardClaimed =
                SecurePrefs.GetInt("AchievementInfo.claimed." + id) == 0 ? false : true;
        }
        
        // Returns the shared entry held in GameDataHolder that was just updated, so callers see
        // and change that same object.
        return GameDataHolder.instance.achievementInfoDict[id];
    }

    /// <summary>
    /// Each field goes under its own key, a field prefix followed by the group id; for id 2, the
    /// name is stored under LevelGroupName2.
    /// </summary>
    public void SaveLevelGroup(LevelGroup lvGroup)
    {
        SecurePrefs.SetString("LevelGroupName" + lvGroup.id, lvGroup.name);
        SecurePrefs.SetString("LevelGroupBG" + lvGroup.id, lvGroup.backgroundPath);
        SecurePrefs.SetInt("LevelGroupID" + lvGroup.id, lvGroup.id);
        SecurePrefs.SetInt("LevelGroupPoints" + lvGroup.id, lvGroup.pointsToUnlock);
        SecurePrefs.SetInt("LevelGroupFirst" + lvGroup.id, lvGroup.firstLevelID);
    }

    //level has ID, type and some other attributes, we save all the attributes
    public void SaveLevelData(Level l)
    {
        SecurePrefs.SetString(string.Empty + l.levelType + l.GetID(), GlobalHelper.LevelToString(l));
    }


    public Level LoadLevelData(ELevelType type, int ID)
    {
        Debug.Log("[PlayerPrefs] LoadLevelData");

        // Any ID above the challengeLevels count returns null at once, whatever the requested
        // type.
        if (ID > GameDataHolder.instance.challengeLevels.Count)
        {
            return null;
        }

        Level level;
        // Picks the level held in GameDataHolder as the base that the stored string then fills;
        // only challenge levels have one, and other types continue with null.
        switch (type)
        {
            case ELevelType.challengeLevel:
                try
                {
                    level = GameDataHolder.instance.challengeLevels[ID];
                }
                catch (KeyNotFoundException)
                {
                    Debug.LogWarning("[PlayerPrefs] Level not initialized from XML: " + ID);
                    level = null;
                }
                break;
            case ELevelType.trainingLevel:
            case ELevelType.tournamentLevel:
                level = null;
                Debug.LogError("tournament and training levels not implemented yet!");
                break;
            default:
                level = null;
                Debug.LogError("Wrong level type: " + type);
                break;
        }
        Debug.Log("[PlayerPrefs] versionCode: " + versionCode);
        string sLevel;
        // The key is the enum name followed by the ID, so challengeLevel with ID 7 reads
        // challengeLevel7. On old data, the string is copied into SecurePrefs even when it is
        // empty.
        if (versionCode <= 3)
        {
            sLevel = PlayerPrefs.GetString(string.Empty + type + string.Empty + ID, string.Empty);
            Debug.Log("[PlayerPrefs] " + sLevel);

            SecurePrefs.SetString(string.Empty + type + String.Empty + ID, sLevel);
        }
        else
        {
            sLevel = SecurePrefs.GetString(string.Empty + type + String.Empty + ID, String.Empty);
        }

        // Nothing stored: the level from GameDataHolder is returned unchanged, or null for types
        // without one.
        if (sLevel == String.Empty)
        {
            Debug.LogWarning("level was not in player prefs! " + ID);
            return level;
        }
        else
        {
            Debug.Log("[PlayerPrefs] " + level);
            // level is passed by ref, so StringToLevel can fill the held level or replace the
            // reference, including a null one.
            GlobalHelper.StringToLevel(ref level, sLevel);
            return level;
        }

    }

    public void SaveTextData(int ID, string s)
    {
        SecurePrefs.SetString("Text" + ID, s);
    }


    public string LoadTextData(int ID)
    {
        string text = string.Empty;
        // The old-data branch always writes its result back, so a missing text is stored as an
        // empty string; the new-data branch returns an empty string when the key is absent.
        if (versionCode <= 3)
        {
            text = PlayerPrefs.GetString("Text" + ID, String.Empty);
            SecurePrefs.SetString("Text" + ID, text);
        }
        else if (SecurePrefs.HasKey("Text" + ID))
        {
            text = SecurePrefs.GetString("Text" + ID);
        }
       
        return text;
    }



    public void SaveBallData(Ball b)
    {
        SecurePrefs.SetString("Ball" + b.GetID(), GlobalHelper.BallToString(b));
    }


    public Ball LoadBallData(int ID)
    {
        Ball ball = null;
        // ball starts as null, so StringToBall builds the result from the string alone. With new
        // data and no key, the method returns null.
        if (versionCode <= 3)
        {
            string sBall = PlayerPrefs.GetString("Ball" + ID, string.Empty);
            SecurePrefs.SetString("Ball" + ID, sBall);
            ball = GlobalHelper.StringToBall(ball, sBall);
        }
        else if (SecurePrefs.HasKey("Ball" + ID))
        {
            string sBall = SecurePrefs.GetString("Ball" + ID);
            ball = GlobalHelper.StringToBall(ball, sBall);
        }
        return ball;
    }

    public void SaveShopItemData(ShopItem s)
    {
        SecurePrefs.SetString("ShopItem" + s.GetID(), GlobalHelper.ShopItemToString(s));
    }

    public void SaveNationalityData(Nationality n)
    {
        SecurePrefs.SetString("Nationality" + n.GetID(), GlobalHelper.NationalityToString(n));
    }
    public Nationality LoadNationalityData(int ID)
    {
        Nationality nat = null;
        // Old data is looked up in plain PlayerPrefs, where the old-data branch below reads it.
        if (versionCode <= 3 ? PlayerPrefs.HasKey("Nationality" + ID) : SecurePrefs.HasKey("Nationality" + ID))
        {
            if (versionCode <= 3)
            {
                string sNat = PlayerPrefs.GetString("Nationality" + ID, string.Empty);
                SecurePrefs.SetString("Nationality" + ID, sNat);
                nat = GlobalHelper.StringToNationality(nat, sNat);
            }
            else
            {
                string sNat = SecurePrefs.GetString("Nationality" + ID);
                nat = GlobalHelper.StringToNationality(nat, sNat);
            }
        }
        else
        {
            // Reached when the key is missing from the store that versionCode selects; the method
            // then returns null.
            Debug.LogError("No nationality in player prefs!");
        }
        return nat;
    }


    public GameDataArgs LoadGameData()
    {
        GameDataArgs args = new GameDataArgs();

        // Reads SecurePrefs only; old values reach it through the table migration in Init. Missing
        // keys give 0.
        args.globalScore = SecurePrefs.GetInt("globalScore", 0);
        args.waterBottles = SecurePrefs.GetInt("waterBottles", 0);
        args.premiumPoints = SecurePrefs.GetInt("premiumPoints", 0);
        Debug.Log("Loaded main data from player prefs:( globalScore: " + args.globalScore 
            + ", waterBottles: " + args.waterBottles + ", premiumPoints: " + args.premiumPoints + ")");
        return args;
    }

    public void SaveGameData(GameDataArgs g)
    {
        SecurePrefs.SetInt("globalScore", g.globalScore);
        // A stored -1, or no stored value at all, replaces the caller's waterBottles with 0 before
        // saving, and the caller sees the change through g. For example, with nothing stored, a
        // g.waterBottles of 5 is saved as 0. Once any value other than -1 is stored, g is saved as
        // given.
        if (SecurePrefs.GetInt("waterBottles", -1) == -1)
        {
            g.waterBottles = 0;
        }
        SecurePrefs.SetInt("waterBottles", g.waterBottles);
        SecurePrefs.SetInt("premiumPoints", g.premiumPoints);
        Debug.Log("Main data saved to player prefs:(globalScore: " + g.globalScore
            + ", waterBottles: " + g.waterBottles + ", premiumPoints: " + g.premiumPoints + ")");
    }

    public void SavePlayerData(Player p)
    {
        SecurePrefs.SetString("PlayerData", GlobalHelper.PlayerToString(p));
    }

    public Player LoadPlayerData()
    {
        Player player = null;

        if (SecurePrefs.HasKey("PlayerData"))
        {
            string sPlayer = SecurePrefs.GetString("PlayerData");
            Debug.Log("Got player data string from player prefs. Will insert to player:"
                + sPlayer + "(" + player + ")");
            // player is still null here, so StringToPlayer works from the string alone; with no
            // PlayerData key, the method returns null.
            player = GlobalHelper.StringToPlayer(player, sPlayer);
        }

        return player;
    }

    public static void SaveAnalitycsData(AnalData p)
    {
        SecurePrefs.SetString("AnalyticsData", GlobalHelper.AnalDataToString(p));
    }

    public static AnalData LoadAnalyticsData()
    {
        AnalData p = null;

        // Returns null when no analytics string has been stored.
        if (SecurePrefs.HasKey("AnalyticsData"))
        {
            string sP = SecurePrefs.GetString("AnalyticsData");
            p = GlobalHelper.StringToAnalData(sP);
        }

        return p;
    }
}


/// <summary>
/// Plain holder for the three counters that LoadGameData and SaveGameData move in and out of
/// SecurePrefs.
/// </summary>
public class GameDataArgs
{
    public int globalScore;
    public int waterBottles;
    public int premiumPoints;
}
