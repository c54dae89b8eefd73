using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller of the training level. The player shoots at TutorialTarget objects with the
/// training's own shots and balls, while the tutorial UI's pages go on one by one: a page is left
/// when a shot hits a target (on a special-ball page, only with the ball that page asks for); a miss
/// shows the failure page. The training ends after the last page or when the shots run out (or on
/// Retreat): tutorial part 1 is stored as done and the menu comes back through BackFromLevel's
/// tutorial path, which starts part 2.
/// </summary>
public class LevelControllerTutorial : LevelController
{
	/// <summary>
	/// The balls offered in the ball menu of the training, instead of the player's stock. Using one
	/// takes nothing from the player.
	/// </summary>
	public Dictionary<BallType, int> tutorialBalls = new Dictionary<BallType, int>
		                                                 {
			                                                 { BallType.Bonus, 1 },
			                                                 { BallType.Fat, 1 },
			                                                 { BallType.Small, 1 },
		                                                 };

	/// <summary>
	/// True while the page is not a special-ball page: closing the ball menu then gives the swipe
	/// back whatever ball was chosen.
	/// </summary>
	public bool dontDisableSwipe = true;

	public float restTimerTime = 3f;

	public int targetsHit;

	private static BallType _ballType;

	private Animator animShooter;
	private bool targetHitThisShot;
	private BallType shotBall;
	private bool handWasShown;
	private bool finished;

	/// <summary>
	/// The ball chosen for the next shot. Changes are ignored while a shot is in flight.
	/// </summary>
	public static BallType ballType
	{
		get
		{
			return _ballType;
		}
		set
		{
			if (instance.canShoot)
			{
				_ballType = value;

				_instance.ball.renderer.material.mainTexture = TextureHelper.GetBallTexture(value);
				switch (value)
				{
					case BallType.Small:
						_instance.ball.localScale = new Vector3(0.75f, 0.75f, 0.75f);
						break;

					case BallType.Fat:
						_instance.ball.localScale = new Vector3(1.5f, 1.5f, 1.5f);
						break;

					default:
						_instance.ball.localScale = Vector3.one;
						break;
				}
			}
		}
	}

	private void Awake()
	{
		Init();
	}

	public override void Init()
	{
		_instance = this;
		_ballType = BallType.Basic;
		BallIconHelper.tutorialAllowedBall = BallType.Basic;
		singleHitAims = 0;
		SwipeCatcher.inputEnabled = false;

		mainLoader = MainLoader.Instance;
		if (mainLoader != null && mainLoader.gameDataHolder.trainingLevels.ContainsKey(mainLoader.gameDataHolder.currentLevelID))
		{
			thisLevel = mainLoader.gameDataHolder.trainingLevels[mainLoader.gameDataHolder.currentLevelID];
			shotsLeft = thisLevel.maxShots;
		}
		Debug.Log("[Tutorial] Training level, shots: " + shotsLeft);

		if (shooter != null)
		{
			animShooter = shooter.GetComponent<Animator>();
			shooterStartPosition = shooter.localPosition;
			shooterStartRotation = shooter.rotation;
		}

		if (__PrefabHelper.instance != null)
		{
			var fade = Instantiate(__PrefabHelper.instance.fadePlane) as GameObject;
			fade.transform.parent = Camera.main.transform;
			fade.transform.localPosition = Vector3.forward;
		}

		SoundControler.Instance.PlaySound("msc_stadiumCrowdIdle_01", true);

		StartCoroutine(StartTraining());
	}

	private IEnumerator StartTraining()
	{
		// SwipeCatcher sets its instance in its Start.
		yield return null;
		SwipeCatcher.instance.Init(this);

		FadeControl.Fade(new Color(0, 0, 0, 0), 0.5f);
		yield return new WaitForSeconds(0.7f);
		FadeControl.Finish();

		// The training's UI is the in-game UI with the tutorial pages (their arrows point at its shot
		// counter and ball menu). It comes after the loading screen's late input release, since its
		// first page holds the input until a tap.
		if (MainLoader.instance)
		{
			Instantiate(MainLoader.instance.tutorialUI);
		}

		yield return new WaitForEndOfFrame();

		ShotsHelper.UpdateShotsLeft(shotsLeft);
		SwipeCatcher.inputEnabled = true;
		PauseButton.pauseEnabled = true;
	}

	public override void Shoot(CurveParams c)
	{
		singleHitAims = 0;

		if (!canShoot || finished)
		{
			return;
		}

		canShoot = false;
		shotBall = ballType;
		targetHitThisShot = false;

		// Bonus balls cost no shot.
		if (ballType != BallType.Bonus)
		{
			shotsLeft--;
			ShotsHelper.UpdateShotsLeft(shotsLeft);
		}
		Debug.Log("[Tutorial] Shot with " + shotBall + ", shots left: " + shotsLeft);

		// The hand hides while the ball flies.
		if (InGameTutorialUIController.tutorial != null)
		{
			handWasShown = InGameTutorialUIController.tutorial.renderer.enabled;
			InGameTutorialUIController.tutorial.renderer.enabled = false;
		}

		StartCoroutine(ReactTimer());
		StartCoroutine(ShootAfterAnimation(c));
	}

	private IEnumerator ShootAfterAnimation(CurveParams c)
	{
		endPos = c.endPos;
		endPos.y = Mathf.Clamp(endPos.y, 0.1f, float.PositiveInfinity);

		if (animShooter != null)
		{
			animShooter.SetInteger("triggerInt", 1);
			yield return new WaitForSeconds(0.95f);
		}

		SoundControler.Instance.PlaySound("snd_ballKick", false);
		ball.GetComponent<BallControll>().ShootBall(c);

		if (animShooter != null)
		{
			while (animShooter.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.98f)
			{
				yield return null;
			}
			animShooter.SetInteger("triggerInt", 2);
		}
	}

	/// <summary>
	/// Called by a TutorialTarget that the ball touched; counts once a shot.
	/// </summary>
	public void TargetHit()
	{
		if (targetHitThisShot || canShoot)
		{
			return;
		}

		targetHitThisShot = true;
		Debug.Log("[Tutorial] Target hit");
		SoundControler.Instance.PlaySound("snd_ballTarget", false);
		SoundControler.Instance.PlaySound("snd_crowdGoal", false);
	}

	private IEnumerator ReactTimer()
	{
		yield return new WaitForSeconds(restTimerTime);

		ResetStats();
		canShoot = true;
		ballType = BallType.Basic;
	}

	protected override void ResetStats()
	{
		ball.GetComponent<BallControll>().Reset();
		if (shooter != null)
		{
			shooter.localPosition = shooterStartPosition;
			shooter.rotation = shooterStartRotation;
		}

		EvaluateShot();
	}

	private void EvaluateShot()
	{
		InGameTutorialUIController ui = InGameTutorialUIController.instance;
		int page = ActivePage(ui.tutorialInfo);
		InGamePageSpecialBall specialPage = page >= 0 ? ui.tutorialInfo[page].GetComponent<InGamePageSpecialBall>() : null;

		if (targetHitThisShot && (specialPage == null || shotBall == specialPage.allowedBall))
		{
			targetsHit++;
			NextPage(ui.tutorialInfo, page);
		}
		else
		{
			Debug.Log("[Tutorial] Missed on page " + page);
			if (handWasShown && InGameTutorialUIController.tutorial != null)
			{
				InGameTutorialUIController.tutorial.renderer.enabled = true;
			}
			// A special-ball page needs its ball chosen again.
			if (specialPage != null)
			{
				SwipeCatcher.inputEnabled = false;
			}
			if (shotsLeft > 0 && ui.failedPage != null)
			{
				ui.failedPage.SetActive(true);
			}
		}

		if (shotsLeft <= 0)
		{
			EndTraining();
		}
	}

	private int ActivePage(GameObject[] pages)
	{
		for (int i = 0; i < pages.Length; i++)
		{
			if (pages[i].activeSelf)
			{
				return i;
			}
		}
		return -1;
	}

	private void NextPage(GameObject[] pages, int page)
	{
		if (page >= 0)
		{
			pages[page].SetActive(false);
		}

		int next = page + 1;
		if (next >= pages.Length)
		{
			EndTraining();
			return;
		}

		Debug.Log("[Tutorial] Training page " + next);
		dontDisableSwipe = pages[next].GetComponent<InGamePageSpecialBall>() == null;
		pages[next].SetActive(true);
	}

	/// <summary>
	/// Retreat from the pause popup ends the training.
	/// </summary>
	public override void Loose()
	{
		EndTraining();
	}

	private void EndTraining()
	{
		if (finished)
		{
			return;
		}
		finished = true;

		Debug.Log("[Tutorial] Training over, targets hit: " + targetsHit);
		SwipeCatcher.inputEnabled = false;
		PauseButton.pauseEnabled = false;

		SecurePrefs.SetInt(TutorialController.tutorialPart1PrefsString, 1);
		SecurePrefs.Save();

		SoundControler.Instance.StopSound("msc_stadiumCrowdIdle_01");

		// The menu opens on the first level, as after a won level 0.
		GameDataHolder.instance.lastResults = new LevelResults();
		GameDataHolder.instance.lastResults.levelID = 0;
		GameDataHolder.instance.lastResults.won = true;
		GameDataHolder.instance.levelListPosition = 0;

		// Runs on the persistent holder, since this level goes away.
		GameDataHolder.instance.StartCoroutine(BackToMenu());
	}

	private static IEnumerator BackToMenu()
	{
		// The level finishes this frame before the menu replaces it.
		yield return null;
		MainMenuController.escapeEnabled = false;
		Application.LoadLevel(6);

		BackFromLevel backFromLevel;
		while ((backFromLevel = FindObjectOfType<BackFromLevel>()) == null)
		{
			yield return null;
		}

		GameDataHolder.instance.StartCoroutine(backFromLevel.Run(true));

		// As MainLoader does, Run is left to start before it may go on.
		yield return new WaitForSeconds(0.5f);
		BackFromLevel.canProceed = true;
	}
}
