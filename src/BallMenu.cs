/*
 * Builds and toggles the in-level ball picker. Start lays out a row of icons under ballSelection:
 * Basic first, then one for each ball type with a positive count. Outside training levels the
 * counts come from the player's stock; in training levels they come from the tutorial controller's
 * tutorialBalls. The static Open and Close act on the last BallMenu to run Start, swapping the
 * picker with the menu icon and turning swipe input off and back on.
 */
using UnityEngine;

public class BallMenu : MonoBehaviour
{
    public GameObject ballSelection;
    public GameObject ballMenuIcon;
    public GameObject ballIconPrefab;

    /// <summary>
    /// Set in Start; Open and Close dereference it, so a BallMenu must have started first.
    /// </summary>
    private static BallMenu _instance;

	private void Start()
    {
        ballMenuIcon.SetActive(true);
        ballSelection.SetActive(false);

        _instance = this;

        // Icons step 150 units to the right: Basic sits at +150, the next icon at +300, then +450.
        // Only types that get an icon take a slot.
        Vector3 pos = new Vector3(150, 0, 0);
        GameObject icon = Instantiate(ballIconPrefab, transform.position + pos, Quaternion.identity) as GameObject;
        pos.x += 150;

        icon.GetComponentInChildren<BallIconHelper>().Setup(BallType.Basic);
        icon.transform.parent = ballSelection.transform;

        if (GameDataHolder.instance.currentLevelTypePlaying != ELevelType.trainingLevel)
        {
            foreach (BallType ballType in PlayerDataHolder.instance.player.myBalls.Keys)
            {
                if (PlayerDataHolder.instance.player.GetBallAmount(ballType) <= 0)
                    continue;

                icon = Instantiate(ballIconPrefab, transform.position + pos, Quaternion.identity) as GameObject;
                pos.x += 150;

                icon.GetComponentInChildren<BallIconHelper>().Setup(ballType);
                icon.transform.parent = ballSelection.transform;
            }
        }
        else
        {
            LevelControllerTutorial lct = LevelController.instance as LevelControllerTutorial;

	        foreach (BallType ballType in lct.tutorialBalls.Keys)
	        {
	            if (lct.tutorialBalls[ballType] <= 0)
	                continue;

	            icon = Instantiate(ballIconPrefab, transform.position + pos, Quaternion.identity) as GameObject;
                pos.x += 150;

	            icon.GetComponentInChildren<BallIconHelper>().Setup(ballType);
	            icon.transform.parent = ballSelection.transform;
            }
        }
    }

    public static void Open()
    {
    	// In training levels the picker stays shut while the tutorial's allowed ball is Basic.
    	if (GameDataHolder.instance.currentLevelTypePlaying == ELevelType.trainingLevel)
    	{
    		if (BallIconHelper.tutorialAllowedBall == BallType.Basic)
    			return;
		}

        SwipeCatcher.inputEnabled = false;

        _instance.ballSelection.SetActive(true);
        _instance.ballMenuIcon.SetActive(false);
    }

    public static void Close()
    {
		// Outside training, swipe always comes back. In training it comes back only with
		// dontDisableSwipe or when the current tutorial ball is the allowed one; otherwise it
		// stays off after closing.
		if (GameDataHolder.instance.currentLevelTypePlaying != ELevelType.trainingLevel
			|| (LevelController.instance as LevelControllerTutorial).dontDisableSwipe
			|| LevelControllerTutorial.ballType == BallIconHelper.tutorialAllowedBall)
		{
        	SwipeCatcher.inputEnabled = true;
		}

        _instance.ballSelection.SetActive(false);
        _instance.ballMenuIcon.SetActive(true);
    }
}
