/*
 * Serializable level record for training, challenge and tournament levels. It holds unlock costs,
 * reward and trophy thresholds, a tries-and-cooldown lock, and links to its UI buttons and text
 * meshes. Two locks coexist: isLockedByPoints, lifted by paying premium points through
 * CalculateVipsToUnlock and VipUnlock, and isLockedByTime, driven by TimeLockCheck and
 * StartCoolDown and lifted early by WaterUnlock. Both unlock paths read and write the
 * GameDataHolder and PlayerDataHolder singletons, then save through a GameDataHolder coroutine and
 * refresh PlayerInfoController. Group walks assume each group's levels occupy twelve consecutive
 * IDs starting at its firstLevelID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Level : GameItem
{	
	/// <summary>
	/// Starts locked; VipUnlock clears it along a backward run of levels, and CalculateVipsToUnlock
	/// only charges levels where it is still set.
	/// </summary>
	public bool isLockedByPoints = true;

	public int targets = 0;
	
	public ELevelType levelType;
	
	public float maxPlayTime = 0.0f;
	
	public float coolDownTime = 0.0f;
	
	public int requiredPoints = 0;
	
	public int costToUnlockPremium = 0;

	
	public int costToUnlockWater = 0;
	
	public int rewardID = 0;
	
	public int rewardCount = 0;
	
	public int maxShots = 0;
	
	public Dictionary<int, Level> subLevelsList = new Dictionary<int, Level>();
	
	public int pointsForGold = 0;
	
	public int pointsForSilver = 0;
	
	public int pointsForBronze = 0;
	
	public float shieldTurnTime = 0.0f;
	
	public ERewardType challengeGoldRewardID;
	
	public int challengeGoldRewardCount = 0;
	
	public ERewardType challengeSilverRewardID;
	
	public int challengeSilverRewardCount = 0;

	public ERewardType challengeBronzeRewardID;
	
	public int challengeBronzeRewardCount = 0;
	
	public int triesLeft = 0;
	
	public float playedSeconds = 0.0f;
	
	public float playedTotalSeconds = 0.0f;
	
	public int scoreGoals = 0;
	
	public int scoreSaves = 0;
	
	public int scoreTrophies = 0;
	
	//progress percent
	public float progresPercent = 0.0f;
	//Sum of VIPs requiered to unlock all subsequent levels in the same group
	public int sumOfCostVip = 0;
	
	/// <summary>
	/// End of the time lock. The default value lies in the past, so TimeLockCheck sees a negative
	/// span and treats it as no cooldown.
	/// </summary>
	public DateTime coolDownTimePoint = new DateTime ();
	
	public bool isLockedByTime = false;
	
	public DateTime playedTime;

	public int isWon;
	
	/// <summary>
	/// Remaining cooldown, recomputed by TimeLockCheck and zeroed by WaterUnlock.
	/// </summary>
	public TimeSpan span;
	
	/// <summary>
	/// Full tries allowance; triesLeft is refilled to it when a cooldown ends or is skipped with
	/// water.
	/// </summary>
	public int tries;

	public int currentTries;
	
	public Texture2D texture;

	public int buttonPlayID;
	public int buttonLockID;
	public int trophyItemID = 0;

	public TextMesh timerTM;

	public bool isMother = false;

	public TextMesh scoreShotsTM;
	public TextMesh scoreSavedTM;

	public bool isGroupParent = false;
	public int group = 0;

	/// <summary>
	/// Read-only alias of group.
	/// </summary>
	public int group_id
	{
		get
		{
			return this.group;
		}
	}

	public TournamentInfo tournamentInfo;
	public string tournamentRewardType;
	public int tournamentRewardCount;

	public override void SetID(int i)
	{
		ID = i;
	}

	public override void SetName(string n)
	{
		name = n;
	}

	public override void SetDescription(string n)
	{
		mainText = n;
	}

	public void SetMaxPlayTime(float t)
	{
		maxPlayTime = t;
	}

	public void SetCoolDownTime(float t)
	{
		coolDownTime = t;
	}

	public void SetRequieredPoints(int p)
	{
		requiredPoints = p;
	}

	/// <summary>
	/// An empty argument keeps the current texturePath, so calling with no argument reloads the
	/// existing path.
	/// </summary>
	public void SetMainTextureFromPath(string p = "")
	{
		if(p != string.Empty)
		{
			texturePath = p;
		}

		texture = Resources.Load("textures/UISystem/"+texturePath, typeof(Texture2D)) as Texture2D;
	}

	public void SetMaxTries(int t)
	{
		tries = t;
	}

	public void SetVipUnlockPoints(int t)
	{
		costToUnlockPremium = t;
	}

	public void SetTimerUnlockPoints(int t)
	{
		costToUnlockWater = t;
	}

	public void SetGroupNumber(int i)
	{
		group = i;
	}

	public void SetGroupInfo(bool i)
	{
		isGroupParent = i;
	}

	public void SetTournamentRewardType(string t)
	{
		tournamentRewardType = t;
	}

	public void SetTournamentReardCount(int i)
	{
		tournamentRewardCount = i;
	}

	public void SetMaxShots(int i)
	{    
		maxShots = i;
	}
	public void SetTimerTM(TextMesh t)
	{
		timerTM = t;
	}

	public void SetButtonPlayID(int i)
	{
		buttonPlayID = i;
	}

	public void SetButtonLockID(int i)
	{
		buttonLockID = i;
	}

	public void SetTrophyItemID(int i)
	{
		trophyItemID = i;
	}

	public void SetScoreShotsTM(TextMesh s)
	{
		scoreShotsTM = s;
	}

	public void SetScoreSavedTM(TextMesh s)
	{
		scoreSavedTM = s;
	}

	public void SetTournamentInfo(TournamentInfo t)
	{
		tournamentInfo = t;
	}
	
	public TextMesh GetTimerTM()
	{
		return timerTM;
	}
	
	public int GetButtonPlayID()
	{
		return buttonPlayID;
	}
	
	public int GetButtonLockID()
	{
		return buttonLockID;
	}

	public int GetTrophyItemID()
	{
		return trophyItemID;
	}

	public TextMesh GetScoreShotsTM()
	{
		return scoreShotsTM;
	}

	public TextMesh GetScoreSavedTM()
	{
		return scoreSavedTM;
	}

	public Texture GetTexture()
	{
        // While texture is null, the fallback below loads by texturePath on every call and does
        // not store the result in texture.
        if (texture != null)
        {
            return texture;
        }

		// we might not have linked the resources in the Inspector, load it the dirty way
        return Resources.Load<Texture>( "Textures/UISystem/" + texturePath );
	}

	public string GetLevelTextureAsString()
	{
		return texturePath;
	}

	public int GetGroupNumber()
	{
		return group;
	}

	public bool GetGroupInfo()
	{
		return isGroupParent;
	}

	public TournamentInfo GetTournamentInfo()
	{
		return tournamentInfo;
	}

	public int GetTournamentRewardCount()
	{
		return tournamentRewardCount;
	}

	public string GetTournamentRewardName()
	{
		return tournamentRewardType;
	}

	/// <summary>
	/// Skips the time lock by paying costToUnlockWater bottles, restoring all tries and clearing
	/// the cooldown. Returns false with no changes if the player has too few bottles.
	/// </summary>
	public bool WaterUnlock()	
	{
		if ( PlayerDataHolder.instance.waterBottles >= costToUnlockWater)
		{
			// The analytics value is the whole seconds still left on the cooldown at the moment of
			// skipping.
			AnalGooglePlug.SendEventtoGoogle("Levels_unlock_water", "level_" + ID, ((int)(coolDownTimePoint - System.DateTime.Now).TotalSeconds).ToString(), 0 );
			
			isLockedByTime = false;
			triesLeft = tries;
			
			coolDownTimePoint = default(System.DateTime);
			span = new System.TimeSpan(0);

			PlayerDataHolder.instance.waterBottles -= costToUnlockWater;

			// Level data and the player's currency are saved separately, the first through a
			// coroutine on GameDataHolder and the second directly.
			GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData() );

			PlayerDataHolder.instance.SaveVIPWaterScoreData();

			PlayerInfoController.UpdateAll();

			return true;
		}
		return false;
	}

	public bool HasEnoughVipsToUnlock()
	{
		return PlayerDataHolder.instance.premiumPoints >= CalculateVipsToUnlock();
	}

	public bool HasEnoughWaterToSkip()
	{
		return PlayerDataHolder.instance.waterBottles >= costToUnlockWater;
	}

	/// <summary>
	/// Charges the total from CalculateVipsToUnlock and clears isLockedByPoints walking back from
	/// this level. Returns false with no changes if premium points fall short.
	/// </summary>
	public bool VipUnlock()  //equivalent waterUnlock
	{

		int sumVip = CalculateVipsToUnlock();

		if ( PlayerDataHolder.instance.premiumPoints >= sumVip )

		{
			UnityEngine.Debug.Log("Trying to unlock levels by VIPs, ID:" + ID + " levelType:" + levelType);

			switch( levelType )
			{
			case ELevelType.trainingLevel:

				// Training levels are unlocked from this one back to the first open one.
				for (int i = ID; i >= 0 ; --i)
				{
					// The ID is used directly as the index into trainingLevels, and the walk ends
					// at the first level already open.
					if( ! GameDataHolder.instance.trainingLevels[ i ].isLockedByPoints )
					{
						break;
					}

					GameDataHolder.instance.trainingLevels[ i ].isLockedByPoints = false;
				}
				
				break;

			case ELevelType.challengeLevel:
			{
				// Stays -1 for the analytics event if no level was unlocked.
				int lastUnlockedLevel = -1;

				// Walks groups from this one down to group 0, starting at this level in its own
				// group and at firstLevelID + 11 in earlier groups.
				for (int g = group; g >= 0; --g)
				{
					int i = ID;
					if( g != group )
					{
						i = GameDataHolder.instance.levelGroups[g].firstLevelID + 11;
					}
	
					for ( ; i >= GameDataHolder.instance.levelGroups[g].firstLevelID; --i)
					{	
						UnityEngine.Debug.Log("unlocking level with ID: " + i);

						// Stops the group's walk at an open level or one the score already
						// exceeds; break leaves only the inner loop, so earlier groups are still
						// walked. Example: at score 300, a locked level needing 250 ends its
						// group's walk.
						if( ! GameDataHolder.instance.challengeLevels[ i ].isLockedByPoints || PlayerDataHolder.instance.globalScore > GameDataHolder.instance.challengeLevels[ i ].requiredPoints )
						{
							break;
						}
						// Ends as the lowest ID unlocked, which goes to the analytics event.
						lastUnlockedLevel = i;

						GameDataHolder.instance.challengeLevels[ i ].isLockedByPoints = false;
					}
				}

				AnalGooglePlug.SendEventtoGoogle("Levels_unlock_vip", "level_" + ID, lastUnlockedLevel.ToString(), 0 );
			}
				break;

			case ELevelType.tournamentLevel:

				// Tournament levels are unlocked from this one back to the first open one.
				for (int i = ID; i >= 0 ; --i)			
				{
					if( ! GameDataHolder.instance.tournamentLevels[ i ].isLockedByPoints )
					{
						break;
					}
					
					GameDataHolder.instance.tournamentLevels[ i ].isLockedByPoints = false;
				}
				break;

			default:
				UnityEngine.Debug.LogError("Invalid level type: " + levelType);
				break;
			}
			
			// Deducted once after the unlock loops, for the full sum computed before them.
			PlayerDataHolder.instance.premiumPoints -= sumVip;
			GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
			PlayerDataHolder.instance.SaveVIPWaterScoreData();
			PlayerInfoController.UpdateAll();
			
			return true;
		} 
		return false;
	}

	/// <summary>
	/// Returns true while the level is time locked. forceLock starts a cooldown regardless of
	/// tries, and save false skips the GameDataHolder save. Example: with triesLeft 0, no running
	/// cooldown and coolDownTime 600, a lock ending 600 seconds from now starts and the result is
	/// true; if StartCoolDown refuses, the result is false.
	/// </summary>
	public bool TimeLockCheck(bool forceLock = false, bool save = true)
	{
		UnityEngine.Debug.Log(string.Format(
			" {3} ----- triesLeft: {0} ----- isLockedByTime: {1} ----- coolDownTimePoint: {2}", triesLeft, isLockedByTime, coolDownTimePoint, ID));


		bool retLevelLock = false;
		// A cooldown still in the future marks the level locked even if isLockedByTime was
		// cleared.
		span = coolDownTimePoint.Subtract(System.DateTime.Now);         
		if(span.TotalSeconds>0)
			isLockedByTime=true;


		// Out of tries with no running cooldown, or forced, so a cooldown starts now.
		if( ( triesLeft <= 0 && !isLockedByTime) || forceLock ) // lock to 0 tries 

		{
			if( StartCoolDown() )
			{
				retLevelLock = true;
			}
		} 
		else if ( triesLeft <= 0 && isLockedByTime )
		{			
			// Out of tries while a cooldown runs: locked until the span reaches zero, then tries
			// are refilled and every lock field is reset.
			span = coolDownTimePoint.Subtract(System.DateTime.Now);            			
			retLevelLock = true;
			
			if (span.TotalSeconds <= 0)
			{
				coolDownTimePoint = default(System.DateTime);

				triesLeft = tries;
				
				isLockedByTime = false;
				span = default(System.TimeSpan);
				retLevelLock = false;
				
			}        
		} 
		if (save)
		{
			GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
		}
		
		// With triesLeft above zero neither branch runs, so the result is false even while a
		// cooldown is pending.
		return retLevelLock;
	}
	
	/// <summary>
	/// Returns false and sets nothing when the level has no cooldown or its group is fully
	/// completed, so such levels never time-lock.
	/// </summary>
	public bool StartCoolDown()
	{
		if( coolDownTime <= 0.0f || GameDataHolder.instance.levelGroups[group].allCompleted)
		{
			return false;
		}
		
		// Example: a coolDownTime of 600 puts the end point ten minutes ahead of the local clock.
		coolDownTimePoint = System.DateTime.Now.AddSeconds(coolDownTime);
		isLockedByTime = true;
		
		return true;
	}

	/// <summary>
	/// Negative once the cooldown has passed; the default coolDownTimePoint gives a large negative
	/// span.
	/// </summary>
	public TimeSpan CompreTimeInLockDown()
	{
		return coolDownTimePoint - System.DateTime.Now;

	}

	/// <summary>
	/// Sets playedTime to the moment the play time limit runs out, maxPlayTime seconds from now.
	/// </summary>
	public void SetMaxGamePlayTime()
	{		
		playedTime = System.DateTime.Now.AddSeconds(maxPlayTime);
	}
	
	public override string ToString()
	{
		return string.Format("Level {0}:{1} - reqPoints={2}, costVip:{3}, costWater:{4}, " +
	               "rewardID:{5}, reqGold:{6}, reqSilver:{7}, reqBronze:{8}, maxShots:{9}, " +
	               "glodRewardNum:{10}, silverRewardNum:{11}. bronzeRewardNum:{12}, texturePath:{13}, " +
	               "scoreTrophies:{14}",
	               ID, 					   name, 					   requiredPoints, costToUnlockPremium, costToUnlockWater, 
	               rewardID, pointsForGold, pointsForSilver, pointsForBronze, maxShots, 
	               challengeGoldRewardCount, challengeSilverRewardCount, challengeBronzeRewardCount, texturePath, scoreTrophies);
	}

    /// <summary>
    /// Sums the premium cost of still-locked levels of this type, walking back from this one until it
    /// meets an open or score-reached level. Example: levels needing 500 and 400 with costs 3 and
    /// 2, at a score of 300, give 5.
    /// </summary>
    public int CalculateVipsToUnlock()
    {   
        int sumVip = 0;
		
		// Groups are walked as in VipUnlock, from this level back to its group's firstLevelID,
		// then each earlier group from firstLevelID + 11 down.
		for ( int g = group; g >= 0 ; --g)			
		{
			int i = GameDataHolder.instance.levelGroups[ g].firstLevelID + 11;
			if( g == group )
			{
				i = ID;
			}

			Level lev;
			for (int j = i; j >= GameDataHolder.instance.levelGroups[ g ].firstLevelID; --j)
			{
				// Looks the ID up for this level's own levelType, so only levels of the same kind
				// are priced.
				lev = GameDataHolder.instance.GetLevel(j, levelType);

				if( lev.requiredPoints > PlayerDataHolder.instance.globalScore && lev.isLockedByPoints)
				{
					sumVip += lev.costToUnlockPremium;
				}
				else
				{
					// Break ends only the current group's walk, and earlier groups are still
					// summed. Example: if group 1 starts at ID 12 and this is ID 14, IDs 14, 13
					// and 12 are checked, then 11 down to 0.
					break;
				}
			}                       
		}
		return sumVip;
    }
}
