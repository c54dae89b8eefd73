/*
 * Fills a level-info panel from one level's data in Awake. The level comes from levelThis, or from
 * GameDataHolder's current level when none is assigned in the scene. Each of three rows shows the
 * same target count, a shot limit, and a reward icon with its count. The second reward slot of
 * every row is then hidden, and an optional preview image is loaded.
 */
using UnityEngine;

public class LevelInfoController : MonoBehaviour {

    public bool showBanner = false;
    public LevelHelper
        levelThis;

    /// <summary>
    /// Rows 1, 2 and 3 show the gold, silver and bronze challenge in that order. All six texts and
    /// the reward fields below are used without null checks, so each must be assigned.
    /// </summary>
    public TextMesh req1aims, req1shots,
            req2aims, req2shots,
            req3aims, req3shots;

    public Renderer reward1_1;
    public TextMesh reward1_1cnt;
    public Renderer reward1_2;
    public TextMesh reward1_2cnt;
    public Renderer reward2_1;
    public TextMesh reward2_1cnt;
    public Renderer reward2_2;
    public TextMesh reward2_2cnt;
    public Renderer reward3_1;
    public TextMesh reward3_1cnt;
    public Renderer reward3_2;
    public TextMesh reward3_2cnt;

    public Renderer levelImage;
    public TextMesh levelName;

	void Awake () 
    {
        if (levelThis == null)
        {
            levelThis = GameDataHolder.instance.currentLevelHelper;
        }

        if(levelName != null)
        {
            levelName.text = levelThis.l.name;    
        }

        Debug.Log("preparing level info...");

        req1aims.text = req2aims.text = req3aims.text = levelThis.l.targets.ToString();

        // For example, a pointsForGold of 5 gives "in 5 shots or less".
        req1shots.text = "in " + levelThis.l.pointsForGold + " shots or less";
        req2shots.text = "in " + levelThis.l.pointsForSilver + " shots or less";
        req3shots.text = "in " + levelThis.l.pointsForBronze + " shots or less";

        reward1_1.material.mainTexture = IconsHelper.GetRewardIcon(levelThis.l.challengeGoldRewardID);
        reward1_1cnt.text = "x" + levelThis.l.challengeGoldRewardCount.ToString();
        reward2_1.material.mainTexture = IconsHelper.GetRewardIcon(levelThis.l.challengeSilverRewardID);
        reward2_1cnt.text = "x" + levelThis.l.challengeSilverRewardCount.ToString();
        reward3_1.material.mainTexture = IconsHelper.GetRewardIcon(levelThis.l.challengeBronzeRewardID);
        reward3_1cnt.text = "x" + levelThis.l.challengeBronzeRewardCount.ToString();

        // Each row shows a single reward, so the second icon and its count are switched off.
        reward2_2.gameObject.SetActive(false);
        reward2_2cnt.gameObject.SetActive(false);

        reward3_2.gameObject.SetActive(false);
        reward3_2cnt.gameObject.SetActive(false);

        reward1_2.gameObject.SetActive(false);
        reward1_2cnt.gameObject.SetActive(false);

        if (levelImage != null)
        {
            // Loads through Resources, so texturePath is relative to Textures/UISystem and carries
            // no file extension.
            levelImage.material.mainTexture = Resources.Load<Texture>("Textures/UISystem/" + levelThis.l.texturePath);
        }
	}
}
