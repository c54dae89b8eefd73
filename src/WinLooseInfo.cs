/*
 * Builds the end-of-level results screen in Awake from GameDataHolder.instance.lastResults, which
 * must be set before this object is created. It shows cups and aim and shot counts. On a win it
 * also shows the rewards, merged by type into a layout chosen by how many distinct types there
 * are. Awake then loads scene 6 additively, and Wait hands control to BackFromLevel once it
 * appears. While this object exists, infoPresent is true and interstitials are blocked; OnDestroy
 * clears both.
 */
using UnityEngine;
using System.Collections;

public class WinLooseInfo : MonoBehaviour
{
	public  Texture	    	cupGold;
	public  Texture	    	cupGray;

	public  TextMesh		winlooseText;
	public  TextMesh		aimsText;
	public  TextMesh		inShotsText;
	public  Renderer[]		cups;
	public  Renderer		reward1;
	public  Renderer		reward2;
	public  Renderer		reward3;
	public  Renderer		reward1v2;
	public  Renderer		reward2v2;
	public  TextMesh		reward1num;
	public  TextMesh		reward2num;
	public  TextMesh		reward3num;
	public  TextMesh		reward1v2num;
	public  TextMesh		reward2v2num;
	public  TextMesh		claimContinueText;
	public  GameObject		rewards;
	public  GameObject		gained;

	public static bool		infoPresent = false;
	
	private ERewardType		_reward1Type;
	private ERewardType 	_reward2Type;
	private ERewardType 	_reward3Type;
	
	private int 			_reward1num;
	private int				_reward2num;
	private int				_reward3num;
	
	void Awake()
	{
		infoPresent = true;
		AdManager.canShowInterstitial = false;

		LevelResults lastResults = GameDataHolder.instance.lastResults;

		// One cup turns gold for each point of bestScore, so bestScore 2 gives gold, gold, gray.
		cups[0].material.mainTexture = (lastResults.bestScore > 0) ? cupGold : cupGray;
		cups[1].material.mainTexture = (lastResults.bestScore > 1) ? cupGold : cupGray;
		cups[2].material.mainTexture = (lastResults.bestScore > 2) ? cupGold : cupGray;
		
		aimsText.text = lastResults.aims.ToString();
		inShotsText.text = string.Format("/ {0} shots", lastResults.shots);
		
		if (lastResults.won)
		{
			winlooseText.text = "You Won !";
			// Counts per reward type, indexed by the enum value; REWARD_TYPES_COUNT or more would
			// overflow this array.
			int[] rewards = new int[(int)ERewardType.REWARD_TYPES_COUNT];

			// Gold assigns its slot while silver and bronze add to theirs, so tiers that share a
			// type merge. Example: gold 2 and silver 1 of one type plus bronze 3 of another give
			// counts 3 and 3, which is two distinct types.
			if (lastResults.rewardGoldNum > 0)
				rewards[(int)lastResults.rewardGoldType] = lastResults.rewardGoldNum;
			if (lastResults.rewardSilverNum > 0)
				rewards[(int)lastResults.rewardSilverType] += lastResults.rewardSilverNum;
			if (lastResults.rewardBronzeNum > 0)
				rewards[(int)lastResults.rewardBronzeType] += lastResults.rewardBronzeNum;

			// Every slot is hidden first, so only the layout picked below is visible. These checks
			// skip slots left unassigned.
			if (reward1)
				reward1.transform.parent.gameObject.SetActive(false);
			if (reward2)
				reward2.transform.parent.gameObject.SetActive(false);
			if (reward3)
				reward3.transform.parent.gameObject.SetActive(false);
			if (reward1v2)
				reward1v2.transform.parent.gameObject.SetActive(false);
			if (reward2v2)
				reward2v2.transform.parent.gameObject.SetActive(false);

			int rewardNum = 0;
			int totalRewardsCount = 0;
			int rewardTypesCount = 0;
			for (int i=0; i<rewards.Length; i++)
			{
				if (rewards[i] > 0)
				{
					rewardTypesCount++;
				}
			}
			// Zero types, or more than three, match no case, so no slot shows and
			// totalRewardsCount stays 0.
			switch(rewardTypesCount)
			{
				// A single type uses the middle slot of the three-slot row.
				case 1:
					reward2.transform.parent.gameObject.SetActive(true);
					for (int i=0; i<rewards.Length; i++)
					{
						if (rewards[i] > 0)
						{
							totalRewardsCount += rewards[i];
							reward2.material.mainTexture = IconsHelper.GetRewardIcon((ERewardType)i);
							reward2num.text = rewards[i].ToString();
							break;
						}
					}
					break;
				
				case 2:
					// Types fill the slots in enum order, lowest value first; the three-type case
					// does the same.
					for (int i=0; i<rewards.Length; i++)
					{
						if (rewards[i] > 0)
						{
							totalRewardsCount += rewards[i];
							switch(rewardNum)
							{
								case 0:
									reward1v2.transform.parent.gameObject.SetActive(true);
									reward1v2.material.mainTexture = IconsHelper.GetRewardIcon((ERewardType)i);
									reward1v2num.text = rewards[i].ToString();
									break;
								
								case 1:
									reward2v2.transform.parent.gameObject.SetActive(true);
									reward2v2.material.mainTexture = IconsHelper.GetRewardIcon((ERewardType)i);
									reward2v2num.text = rewards[i].ToString();
									break;
								
								default:
									Debug.LogError("number of rewards exceeded 3!");
									break;
							}
							rewardNum++;
						}
					}
					break;
				
				
				case 3:
					for (int i=0; i<rewards.Length; i++)
					{
						if (rewards[i] > 0)
						{
							totalRewardsCount += rewards[i];
							switch(rewardNum)
							{
								case 0:
									reward1.transform.parent.gameObject.SetActive(true);
									reward1.material.mainTexture = IconsHelper.GetRewardIcon((ERewardType)i);
									reward1num.text = rewards[i].ToString();
									break;
								
								case 1:
									reward2.transform.parent.gameObject.SetActive(true);
									reward2.material.mainTexture = IconsHelper.GetRewardIcon((ERewardType)i);
									reward2num.text = rewards[i].ToString();
									break;
								
								case 2:
									reward3.transform.parent.gameObject.SetActive(true);
									reward3.material.mainTexture = IconsHelper.GetRewardIcon((ERewardType)i);
									reward3num.text = rewards[i].ToString();
									break;
								
								default:
									Debug.LogError("number of rewards exceeded 3!");
									break;
							}
							rewardNum++;
						}
					}
					break;
			}
			// With any reward to hand out the button reads Claim; otherwise it reads Continue and
			// the gained object is shown.
			if (totalRewardsCount > 0)
			{
				claimContinueText.text = "Claim";	
				gained.SetActive(false);	
			}
			else
			{
				claimContinueText.text = "Continue";	
				gained.SetActive(true);
			}
		}
		else
		{
			winlooseText.text = "You Lost !";
			rewards.SetActive(false);
			claimContinueText.text = "Continue";
		}

		ClaimContinueButton.lastLevelID = GameDataHolder.instance.lastResults.levelID;
		AnalGooglePlug.SendLevelsEndEvent(lastResults.levelID, lastResults.score);
		AnalyticsOnEnable.dontSendFlag = true;
		MainMenuController.inputEnabled = false;

		Application.LoadLevelAdditive(6);
		StartCoroutine(Wait());
	}

	/// <summary>
	/// Polls each frame, first for the object tagged controllers and then for its BackFromLevel
	/// component, because the additively loaded scene is not ready in the same frame as Awake. Run
	/// is started on GameDataHolder.instance, so it keeps going even if this object is destroyed.
	/// </summary>
	IEnumerator Wait()
	{
		GameObject controllers;
		while ((controllers = GameObject.FindWithTag("controllers")) == null)
			yield return null;
		
		BackFromLevel backFromLevel;
		while ((backFromLevel = controllers.GetComponent<BackFromLevel>()) == null)
			yield return null;
		
		GameDataHolder.instance.StartCoroutine(backFromLevel.Run(false));

	}
	
	void OnDestroy()
	{
		infoPresent = false;
		AdManager.canShowInterstitial = true;
	}
}
