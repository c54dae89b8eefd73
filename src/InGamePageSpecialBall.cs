/*
 * Tutorial page that steers the player toward allowedBall. While enabled it blocks swipe input and
 * tells BallIconHelper which ball is allowed. Each frame it shows the full backdrop until that
 * ball becomes the tutorial's current ball. With the ball menu open, an arrow points at the
 * allowed ball; with the menu closed, arrow 0 shows until the ball is chosen, and after that every
 * arrow is hidden.
 */
using UnityEngine;

public class InGamePageSpecialBall : MonoBehaviour
{
	public BallType allowedBall;
	public GameObject ballMenuInner;
	public GameObject bgFull;
	
	public GameObject[] arrows;
	
	private bool alreadySelected;
	
	void Awake()
	{
		OnEnable();
	}

	void OnEnable()
	{
		SwipeCatcher.inputEnabled = false;
		BallIconHelper.tutorialAllowedBall = allowedBall;
		arrows[0].SetActive(true);	
		bgFull.SetActive(true);
	}
	
	void Update()
	{
		if (LevelControllerTutorial.ballType == allowedBall)
		{
			alreadySelected = true;
		}
		else
		{
			alreadySelected = false;
		}
		if (alreadySelected)
		{
			bgFull.SetActive(false);
		}
		else
		{
			bgFull.SetActive(true);
		}
		if (ballMenuInner.activeSelf)
		{
			SwitchArrow(true);
		}
		else if (!alreadySelected)
		{
			SwitchArrow(false);
		}
		else
		{
			arrows[0].SetActive(false);
			arrows[1].SetActive(false);
			arrows[2].SetActive(false);
			arrows[3].SetActive(false);	
		}
	}
	
	/// <summary>
	/// With the menu open, Bonus uses arrow 1, Fat uses arrow 2 and Small uses arrow 3; any other
	/// type leaves all four arrows off.
	/// </summary>
	void SwitchArrow(bool menuOpen)
	{
		if (menuOpen)
		{
			arrows[0].SetActive(false);
			arrows[1].SetActive(false);
			arrows[2].SetActive(false);
			arrows[3].SetActive(false);
			switch(allowedBall)
			{
				case BallType.Bonus:
					arrows[1].SetActive(true);
					break;
					
				case BallType.Small:
					arrows[3].SetActive(true);
					break;
					
				case BallType.Fat:
					arrows[2].SetActive(true);
					break;
			}
		}
		else
		{
			arrows[1].SetActive(false);
			arrows[2].SetActive(false);
			arrows[3].SetActive(false);	
			arrows[0].SetActive(true);
		}
	}
}
