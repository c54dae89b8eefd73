/*
 * Runs one challenge level. Init loads the level record, spends a try, spawns the level's blocker
 * prefab and registers its shield and trash targets in activeBlockers. It then plays an intro
 * camera animation, which a click or Escape can cut short, before input is enabled. Each accepted
 * shot goes through Shoot, which starts ReactTimer and ShootAfterAnimation in parallel, and
 * contacts arrive through GameTrigger.BallContact in reactOnContact. ReactTimer, the play timer
 * and Loose all lead to EvaluateGame, which decides win or loss, pays trophies through GetRewards,
 * fills results and loads the results scene.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

public class LevelControllerChallenge : LevelController
{
	private const int trainingTimer = 0;

	public Animator animShooter;

	public Animator animKeeper;

	public Transform startShooterMarker;

	public Transform startShootingShooterMarker;

	/// <summary>
	/// Blocker prefabs indexed by level ID; LoadLevelBlockers instantiates only the entry for the
	/// current level, or for manualBlockersActiveNumber when there is no MainLoader.
	/// </summary>
	public Transform[] blockers = new Transform[1];

	public Transform myCamera;

	public Transform fakeBall;

	/// <summary>
	/// Counts shield and trash contacts in reactOnContact and is reported as results.aims.
	/// </summary>
	private int aimsTakenOut;

	/// <summary>
	/// The camera pose is captured in Init and restored by ResetPositionAfterAnimations and
	/// ResetStats; FollowBall also eases from it.
	/// </summary>
	private Vector3 cameraStartPos;

	private Quaternion cameraStartRot;

	private int mainUIPopUpID;

	private int mainUIHolderID;

	private int maxShotsID;

	private int buttonID;

	private int winTexID;

	private int rewardIcon1;

	private int rewardIcon2;

	private int rewardIcon3;

	/// <summary>
	/// Time.time at Init; StartTimer measures playedSeconds from it.
	/// </summary>
	public float startTime;

	/// <summary>
	/// Shoot accepts shots only while this is continuePlay; once EvaluateGame sets won or lost, the
	/// level ends and the results scene loads.
	/// </summary>
	private EGamePlayWinState gameWinState;

	/// <summary>
	/// Set by a TNT contact, by timer expiry or by Loose; in EvaluateGame it forces a loss and
	/// blocks a win.
	/// </summary>
	public bool timeOut;

	public bool isWon;

	/// <summary>
	/// Keyed by the IDs LoadLevelBlockers assigns; reactOnContact removes hit targets, so an empty
	/// dictionary means every target is down.
	/// </summary>
	public Dictionary<int, Blocker> activeBlockers = new Dictionary<int, Blocker>();

	public int manualBlockersActiveNumber;

	public float restTimerTime = 3f;

	private bool blockTNTreaction;

	/// <summary>
	/// True once a shield or trash target was hit during the current shot; ResetStats clears it,
	/// and while it is set, TNT contacts neither play miss sounds nor set timeOut.
	/// </summary>
	private bool scored;

	private static BallType _ballType;

	/// <summary>
	/// Special balls fired this level, sent to analytics at level end; Shoot also adds types
	/// missing from these initial keys, while Basic is never counted.
	/// </summary>
	private Dictionary<BallType, int> usedBalls = new Dictionary<BallType, int>
		                                              {
			                                              { BallType.Bonus, 0 }, 
			                                              { BallType.Small, 0 }, 
			                                              { BallType.Fat, 0 }, 
		                                              };

	/// <summary>
	/// GetRewards raises scoreTrophies, so the value from the start of the level is what tells
	/// EvaluateGame whether a perfect score is new.
	/// </summary>
	private int startingBestScore;

	/// <summary>
	/// Instance IDs already counted, so an object that reports more than once adds only once to the
	/// persisted TNT counter; destroyedBoxes does the same for boxes.
	/// </summary>
	private HashSet<int> blownUpInstanceIDs = new HashSet<int>();

	private HashSet<int> destroyedBoxes = new HashSet<int>();

	/// <summary>
	/// Static so other code can read and change the selected ball; the setter also restyles the
	/// ball object to match.
	/// </summary>
	public static BallType ballType
	{
		get
		{
			return _ballType;
		}
		set
		{
			// Changes are ignored while a shot is in flight, because Shoot clears canShoot before
			// the ball leaves.
			if (instance.canShoot)
			{
				_ballType = value;

				_instance.ball.renderer.material.mainTexture = TextureHelper.GetBallTexture(value);
				Vector3 v3;
				switch (value)
				{
						// Small only shrinks the ball to 0.75 and leaves its position as it is.
						case BallType.Small:
						_instance.ball.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
						break;
						
						// Fat and every type except Small sit 0.3 below the start position, however
						// often a type is set. ReactTimer resets to Basic after every shot.
						case BallType.Fat:
						_instance.ball.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
						v3 = _instance.ballStartPosition;
						v3.y -= 0.3f;
						 _instance.ball.transform.position = v3;
						break;

						default:
						v3 = _instance.ballStartPosition;
						v3.y -= 0.3f;
						_instance.ball.transform.position = v3;
						_instance.ball.transform.localScale = Vector3.one;
						break;
				}
				
			}
		}
	}

	/// <summary>
	/// Full-path hash compared with AnimatorStateInfo.nameHash to detect when the shooter reaches
	/// idle after the intro.
	/// </summary>
	private static int idleAnimName = Animator.StringToHash("Base Layer.idle");

	public static bool targetShieldExists = true;

	/// <summary>
	/// Filled by GetRewards (reward fields) and PrepareResults (outcome fields), then handed to
	/// GameDataHolder.
	/// </summary>
	private LevelResults results = new LevelResults();

	private void Awake()
	{
		Init();
	}

	/// <summary>
	/// Sets up shared state, level data, actors and the intro; the order matters because
	/// LoadLevelBlockers needs mainLoader, and the ballType setter needs ballStartPosition.
	/// </summary>
	public override void Init()
	{
		// Static fields keep their values across scene loads, so they are reset here for each new
		// level.
		targetShieldExists = true;
		_ballType = BallType.Basic;
		singleHitAims = 0;

		// set some stuff for global use
		_instance = this;

		// Swipes stay disabled until ControlStartCamera finishes the intro.
		SwipeCatcher.inputEnabled = false;

		if (__PrefabHelper.instance != null)
		{
			// The fade plane sits one unit in front of the main camera so that FadeControl can
			// cover the view.
			var fade = Instantiate(__PrefabHelper.instance.fadePlane) as GameObject;
			fade.transform.parent = Camera.main.transform;
			fade.transform.localPosition = Vector3.forward;
		}

		aimsTakenOut = 0;
		
		SoundControler.Instance.PlaySound("msc_stadiumCrowdIdle_01",true);

		// Defaults when no MainLoader exists: no level record and 100 shots.
		thisLevel = null;
		shotsLeft = 100;
		mainLoader = MainLoader.Instance;
		// mainLoader must be assigned first, because LoadLevelBlockers chooses the prefab index by
		// whether it exists.
		LoadLevelBlockers();

		if (mainLoader != null)
		{
			Debug.Log("mian loader is not null somehow...");
			thisLevel = MainLoader.Instance.gameDataHolder.challengeLevels[MainLoader.Instance.gameDataHolder.currentLevelID];
			// GetRewards later raises thisLevel.scoreTrophies, which is why the starting value is
			// kept.
			startingBestScore = thisLevel.scoreTrophies;
			shotsLeft = thisLevel.maxShots;


			// Tries are refilled only for a level that has never accumulated play time; otherwise
			// this session spends one of the remaining tries. Example: tries 3 on first play gives
			// triesLeft 2.
			if (thisLevel.playedTotalSeconds <= 0)
			{
				Debug.Log("Setting tries left !");
				thisLevel.triesLeft = thisLevel.tries;
			}
			// Saving right away stores the spent try and the reset playedSeconds even if the level
			// is quit.
			thisLevel.triesLeft--;

			startTime = Time.time;
			thisLevel.playedSeconds = 0;
			thisLevel.playedTotalSeconds += 0.01f; // to fix a bug when levle will be resumed - wil[ count the time from the pervios play round]

			Debug.Log("Level playing : type: challenge, level nr:" + thisLevel.GetID() + ", tries left: " + thisLevel.triesLeft + ", time left: " + (thisLevel.maxPlayTime - thisLevel.playedSeconds) + ", played seconds: " + thisLevel.playedSeconds + ", total time played: " + thisLevel.playedTotalSeconds);
			Debug.Log("Points for win: " + thisLevel.pointsForGold + "," + thisLevel.pointsForSilver + "," + thisLevel.pointsForBronze + ", this level won trophies:" + thisLevel.scoreTrophies);
			Debug.Log("rewards:" + thisLevel.challengeGoldRewardID + "(" + thisLevel.challengeGoldRewardCount + ")" + thisLevel.challengeSilverRewardID + "(" + thisLevel.challengeSilverRewardCount + ")" + thisLevel.challengeBronzeRewardID + "(" + thisLevel.challengeBronzeRewardCount + ")");

			MainLoader.Instance.playerPrefsController.SaveLevelData(thisLevel);
		}

		if (thisLevel != null)
		{
			// The countdown runs only for tournament or training level types.
			if (MainLoader.Instance.gameDataHolder.currentLevelTypePlaying == ELevelType.tournamentLevel || MainLoader.Instance.gameDataHolder.currentLevelTypePlaying == ELevelType.trainingLevel)
			{
				StartCoroutine(StartTimer());
			}
		}

		// Every ball contact reported by GameTrigger is routed to reactOnContact.
		GameTrigger.BallContact += reactOnContact;

		if (SwipeCatcher.instance != null)
		{
			SwipeCatcher.instance.Init(this);
		}
		if (shooter != null)
		{
			if (mainLoader != null)
			{
				// The shooter is replaced by the object the player data prepares from the prefab
				// list, and its Animator is then read from that object.
				shooter = mainLoader.playerDataHolder.player.PreparePlayerObject(shooter.gameObject, __PrefabHelper.instance.playerPrefabs);
			}

			animShooter = shooter.GetComponent<Animator>();
		}
		if (ball != null)
		{
			// ballStartPosition is the base from which the ballType setter lowers non-Small balls.
			ballStartPosition = ball.position;
		}
		if (shooter != null)
		{
			shooterStartPosition = startShootingShooterMarker.transform.localPosition;

			shooterStartRotation = shooter.rotation;
		}
		if (keeper != null)
		{
			animKeeper = keeper.GetComponent<Animator>();
		}

		// store camera data
		if (myCamera != null)
		{
			cameraStartPos = myCamera.position;
			cameraStartRot = myCamera.localRotation;
		}

		// set initial ball types
		try
		{
			// A texture failure is only logged, so setup continues.
			ball.renderer.material.mainTexture = TextureHelper.GetBallTexture(BallType.Basic);
		}
		catch (Exception e)
		{
			Debug.LogWarning(e.Message);
		}

		StartCoroutine(ControlStartCamera());


		if (GameDataHolder.instance)
		{
			// Clears the previous level's results so nothing stale reaches the results screen.
			GameDataHolder.instance.lastResults = new LevelResults();
			GameDataHolder.instance.lastResults.won = false;
			GameDataHolder.instance.lastResults.score = 0;
			GameDataHolder.instance.lastResults.levelID = thisLevel.ID;
		}

		if (thisLevel != null)
		{
			// One-based challenge number for AdManager.
			AdManager.lastChallengeNo = thisLevel.ID + 1;
		}
	}

	/// <summary>
	/// Creates the in-game UI and waits until the end of the frame so the shot counter exists
	/// before ShotsHelper writes to it.
	/// </summary>
	private IEnumerator PrepareChallengeUI()
	{
		if (MainLoader.instance)
		{
			Instantiate(MainLoader.instance.inGameUI);
		}

		// Waiting for the end of the frame gives the new UI a frame to come up before it is
		// addressed.
		yield return new WaitForEndOfFrame();

		ShotsHelper.UpdateShotsLeft(shotsLeft);
	}

	/// <summary>
	/// Intro sequence: hide the real ball, show the fake one, run the camera animation for a
	/// second, poll until the shooter is idle, then reset positions, fade in, build the UI and
	/// enable all input flags at the end.
	/// </summary>
	private IEnumerator ControlStartCamera()
	{
		// preapre objects
		if (ball != null)
		{
			ball.transform.gameObject.SetActive(false);
		}
		if (shooter != null && fakeBall != null)
		{
			shooter.GetComponent<FakwBallRelease>().ShowFakeBall(fakeBall);
		}

		// start cam anim
		animShooter.SetInteger("cameraAnimationInt", 1);

		// start cancel timer
		StartCoroutine(UserInput());

		// cameraAnimationInt stays 1 for one second and is then cleared, so the animator does not
		// restart the intro.
		yield return new WaitForSeconds(1);

		// turn off animation trigger
		animShooter.SetInteger("cameraAnimationInt", 0);

		// wait until idle anim has started
		while (true)
		{
			AnimatorStateInfo stateInfo = animShooter.GetCurrentAnimatorStateInfo(0);
			// The loop yields each frame until the idle state is current, so the positions are
			// reset only after the intro has finished.
			if (stateInfo.nameHash == idleAnimName)
			{
				ResetPositionAfterAnimations();
				break;
			}
			yield return null;
		}

		// close anim
		animShooter.SetInteger("cameraAnimationInt", 0);

		// destroy fake ball
		if (shooter != null)
		{
			shooter.GetComponent<FakwBallRelease>().DestroyFakeBall();
		}

		// start swipe control script
		SwipeCatcher.instance.Init(this);
		// wait one frame to make sure it enabled script

		yield return null;

		FadeControl.Fade(new Color(0, 0, 0, 0), 0.5f);
		yield return new WaitForSeconds(0.7f);
		FadeControl.Finish();

		yield return StartCoroutine(PrepareChallengeUI());

		yield return null;

		// The tutorial is shown only on level 0.
		if (GameDataHolder.instance != null && GameDataHolder.instance.currentLevelID == 0)
		{
			InGameUIClickController.tutorial.SetActive(true);
		}

		MainMenuController.inputEnabled = true;
		GamePlayController.inputEnabled = true;
		SwipeCatcher.inputEnabled = true;
		PauseButton.pauseEnabled = true;
	}

	/// <summary>
	/// Puts shooter and camera back into the playing pose with a fixed field of view of 20 and near
	/// clip of 0.2, and shows the real ball again; both the skip path and the normal intro end
	/// here.
	/// </summary>
	public void ResetPositionAfterAnimations()
	{
		shooter.localPosition = startShootingShooterMarker.transform.localPosition;
		myCamera.transform.localPosition = cameraStartPos;
		myCamera.transform.localRotation = cameraStartRot;
		// The field of view and near clip are set outright here rather than restored from stored
		// values.
		myCamera.camera.fieldOfView = 20;
		myCamera.camera.nearClipPlane = 0.2f;

		if (ball != null)
		{
			ball.transform.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Skip handler for the intro: it checks for a click or Escape only while
	/// GamePlayController.inputEnabled is true and acts once, then stops.
	/// </summary>
	private IEnumerator UserInput()
	{
		while (true)
		{
			// wait for it ...
			while (!GamePlayController.inputEnabled)
			{
				yield return null;
			}

			// After a 0.7 second fade to black, the fake ball is removed, the animator jumps
			// ahead, camera animations are cancelled and positions are reset.
			if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape))
			{
				FadeControl.Fade(Color.black, 0.35f);
				yield return new WaitForSeconds(0.7f);

				Debug.Log("reseting animation");
				if (shooter != null)
				{
					shooter.GetComponent<FakwBallRelease>().DestroyFakeBall();
				}

				yield return null;

				// jump to playing state
				animShooter.SetInteger("cameraAnimationInt", 2);

				// kill the camera anims
				Camera.main.SendMessage("CancelAnim");

				ResetPositionAfterAnimations();

				yield break;
			}
			yield return null;
		}
	}


	/// <summary>
	/// A shot is taken only when canShoot is set and the game is still running; clearing canShoot
	/// first blocks a second shot and freezes ballType until ReactTimer ends.
	/// </summary>
	public override void Shoot(CurveParams c)
	{
		singleHitAims = 0;

		// Calls made while a shot is in flight or after the level has ended do nothing here.
		if (canShoot && gameWinState == EGamePlayWinState.continuePlay)
		{
			canShoot = false;

			if(ballType != BallType.Basic)
				usedBalls[ballType] = (usedBalls.ContainsKey(ballType) ? usedBalls[ballType] : 0) + 1;

			// Bonus balls cost no shot. Example: with 5 shots left, a Bonus shot keeps 5, while a
			// Fat shot leaves 4 and also removes one Fat ball from the inventory.
			if (ballType != BallType.Bonus)
			{
				shotsLeft--;
				ShotsHelper.UpdateShotsLeft(shotsLeft);
			}

			// Any special ball is taken from the player's stock and saved immediately, before the
			// kick happens.
			if (ballType != BallType.Basic)
			{
				PlayerDataHolder.instance.player.RemoveBall(ballType, 1);
				GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
			}
			try
			{
				InGameUIClickController.tutorial.SetActive(false);
			}
			catch (Exception)
			{
			}
			
			SpecialBallControl();

			// ReactTimer ends the shot 3 seconds later whatever the ball does, while
			// ShootAfterAnimation plays the kick in parallel.
			StartCoroutine(ReactTimer());
			StartCoroutine(ShootAfterAnimation(c));
		}
	}

	void SpecialBallControl()
	{
	}

	/// <summary>
	/// Plays the kick, launches the ball about 0.95 seconds in, starts the camera follow, waits
	/// until the animation is 98% done and switches to the rest animation.
	/// </summary>
	private IEnumerator ShootAfterAnimation(CurveParams c)
	{
		// animate the shooter to shoot animation
		animShooter.SetInteger("triggerInt", 1);

		// calc shoot position
		float range = Mathf.Abs(Camera.main.transform.localPosition.z);
		// The aim point is the mouse position projected 11.5 units beyond the camera's z distance,
		// with y kept at 0.1 or above.
		endPos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, range + 11.5f));
		endPos.y = Mathf.Clamp(endPos.y, 0.1f, float.PositiveInfinity);

		// wait for shooter to start shooting
		float t = 0;
		float xDifference = shooterStartPosition.x - shooter.localPosition.x;
		Debug.Log("Shooter start position:" + shooterStartPosition + ", current: " + shooter.localPosition + " , diff: " + xDifference);
		// Uses scaled Time.deltaTime, so pausing with timeScale also delays the kick.
		while (t < 0.95f) // 0.95f is just before the animation is over
		{
			t += Time.deltaTime;
			yield return null;
		}

		// shoot ball
		SoundControler.Instance.PlaySound("snd_ballKick", false);

		ball.GetComponent<BallControll>().ShootBall(c);

		StartCoroutine(FollowBall());


		// wait for animation to finish
		while (animShooter.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.98f)
		{
			yield return null;
		}

		// set resting animation
		animShooter.SetInteger("triggerInt", 2);

		// On level 0, while targetShieldExists stays true, the tutorial returns 1.5 seconds after
		// the kick.
		if (targetShieldExists && GameDataHolder.instance.currentLevelID == 0)
		{
			yield return new WaitForSeconds(1.5f);
			InGameUIClickController.tutorial.SetActive(true);
		}
	}

	/// <summary>
	/// Adds one to the persisted TNT counter per blown-up instance; because the switch matches
	/// exact totals, each achievement is queued only on the hit that reaches 10, 25 or 60.
	/// </summary>
	public override void TNTCounterIncrease(int instanceID)
	{
		if (blownUpInstanceIDs.Contains(instanceID))
		{
			return;
		}
		blownUpInstanceIDs.Add(instanceID);
		int value = SecurePrefs.GetInt("TNT", 0);
		value++;
		Debug.Log("[Achiev] Increasing TNT hit counter, new value:" + value);

		SecurePrefs.SetInt("TNT", value);
		SecurePrefs.Save();

		// Example: a stored 9 becomes 10, which queues TNT1, marks entry 400 unlocked and saves.
		switch (value)
		{
			case 10:
				Debug.Log("[Achiev] Queuing achievement, id: 400");
				// The analytics event is sent only on first unlock, but queueing and saving happen
				// whenever the total is reached.
				if (GameDataHolder.instance.achievementInfoDict[400].unlocked == false)
				{
					AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked", "400", string.Empty, 0);
				}
				Achievements.Queue(AchievID.TNT1);
				GameDataHolder.instance.achievementInfoDict[400].unlocked = true;
				GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
				break;
			case 25:
				Debug.Log("[Achiev] Queuing achievement, id: 401");
				if (GameDataHolder.instance.achievementInfoDict[401].unlocked == false)
				{
					AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked", "401", string.Empty, 0);
				}
				Achievements.Queue(AchievID.TNT2);
				GameDataHolder.instance.achievementInfoDict[401].unlocked = true;
				GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
				break;
			case 60:
				Debug.Log("[Achiev] Queuing achievement, id: 402");
				if (GameDataHolder.instance.achievementInfoDict[402].unlocked == false)
				{
					AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked", "402", string.Empty, 0);
				}
				Achievements.Queue(AchievID.TNT3);
				GameDataHolder.instance.achievementInfoDict[402].unlocked = true;
				GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
				break;
		}
	}

	/// <summary>
	/// Same scheme as TNTCounterIncrease for destroyed boxes, with thresholds 25, 50 and 100 mapped
	/// to achievement entries 300 to 302.
	/// </summary>
	public override void BoxCounterIncrease(int instanceID)
	{
		if (destroyedBoxes.Contains(instanceID))
		{
			return;
		}
		destroyedBoxes.Add(instanceID);
		int value = SecurePrefs.GetInt("BoxHits", 0);
		value++;
		Debug.Log("[Achiev] Changing box hit value, new value: " + value);

		SecurePrefs.SetInt("BoxHits", value);
		SecurePrefs.Save();

		switch (value)
		{
			case 25:
				if (GameDataHolder.instance.achievementInfoDict[300].unlocked == false)
				{
					AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked", "300", string.Empty, 0);
				}
				Debug.Log("[Achiev] Queuing achievement, id: 300");
				Achievements.Queue(AchievID.Cartons1);
				GameDataHolder.instance.achievementInfoDict[300].unlocked = true;
				GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
				break;
			case 50:
				Debug.Log("[Achiev] Queuing achievement, id: 301");
				if (GameDataHolder.instance.achievementInfoDict[301].unlocked == false)
				{
					AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked", "301", string.Empty, 0);
				}
				Achievements.Queue(AchievID.Cartons2);
				GameDataHolder.instance.achievementInfoDict[301].unlocked = true;
				GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
				break;
			case 100:
				Debug.Log("[Achiev] Queuing achievement, id: 302");
				if (GameDataHolder.instance.achievementInfoDict[302].unlocked == false)
				{
					AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked", "302", string.Empty, 0);
				}
				Achievements.Queue(AchievID.Cartons3);
				GameDataHolder.instance.achievementInfoDict[302].unlocked = true;
				GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
				break;
		}
	}

	/// <summary>
	/// Handles every contact: shield and trash count as taken targets, and a TNT box ends the level
	/// unless a target was already hit in this shot; the other types only choose sounds.
	/// </summary>
	public void reactOnContact(Blocker blocker)
	{
		if (blocker.blockerType == Type.ShieldBig || blocker.blockerType == Type.ShieldMedium || blocker.blockerType == Type.ShieldSmall || blocker.blockerType == Type.Trash)
		{
			SoundControler.Instance.PlaySound("snd_ballTarget", false);
			SoundControler.Instance.PlaySound("snd_crowdGoal", false);
			aimsTakenOut++;
			scored = true;

			// The target is removed once by its ID, while aimsTakenOut increases on every contact,
			// including repeats.
			if (activeBlockers.ContainsKey(blocker.ID))
			{
				activeBlockers.Remove(blocker.ID);
			}
		}

		// scored may already be true from an earlier contact in the same shot, which suppresses
		// the miss reactions below.
		if (!scored)
		{
			if (blocker.blockerType == Type.Baloon)
				SoundControler.Instance.PlaySound("snd_crowdMiss", false);

			// timeOut makes the next EvaluateGame a loss, which happens when ReactTimer ends the
			// shot.
			if (blocker.blockerType == Type.BoxTNTBig || blocker.blockerType == Type.BoxTNTMedium || blocker.blockerType == Type.BoxTNTSmall)
			{
				SoundControler.Instance.PlaySound("snd_ballHitBox", false);
				SoundControler.Instance.PlaySound("snd_crowdMiss", false);
				timeOut = true;
			}
		}

		if (blocker.blockerType == Type.Gate)
			SoundControler.Instance.PlaySound("snd_ballGate", false);

		// Boxes and balloons get their own hit sound, plus the crowd miss sound when no target was
		// hit yet.
		if (blocker.blockerType == Type.BoxSmall || blocker.blockerType == Type.BoxMedium || blocker.blockerType == Type.BoxBig ||
		    blocker.blockerType == Type.Baloon)
		{
			if (blocker.blockerType == Type.BoxSmall || blocker.blockerType == Type.BoxMedium || blocker.blockerType == Type.BoxBig)
			{
				SoundControler.Instance.PlaySound("snd_ballHitBox", false);
			}
			else
			{
				SoundControler.Instance.PlaySound("snd_ballTargetballoon", false);
			}
			if (!scored)
			{
				SoundControler.Instance.PlaySound("snd_crowdMiss", false);
			}
		}
	}

	/// <summary>
	/// Runs at the end of each shot; the evaluation runs before the reset so it sees the finished
	/// shot's state, and it may load the results scene.
	/// </summary>
	protected override void ResetStats()
	{
		// EvaluateGame runs first, before shooter, camera and ball are moved back.
		EvaluateGame();

		Debug.Log("resetting stats");
		myCamera.position = cameraStartPos;
		myCamera.localRotation = cameraStartRot;
		ball.GetComponent<BallControll>().Reset();
		shooter.position = shooterStartPosition;
		shooter.rotation = shooterStartRotation;
		reset = false;

		scored = false;
	}

	/// <summary>
	/// Waits 3 seconds of scaled time after a shot, then evaluates and resets the scene for the
	/// next one.
	/// </summary>
	private IEnumerator ReactTimer()
	{
		float t = 3f;

		while (t > 0)
		{
			t -= Time.deltaTime;
			yield return null;
		}

		// ResetStats evaluates the shot before canShoot is restored, so a finished level never
		// reopens shooting.
		ResetStats();
		// canShoot must be true before ballType is set, because the setter ignores changes while
		// canShoot is false; this is what restores the Basic ball.
		canShoot = true;
		ballType = BallType.Basic;
	}

	/// <summary>
	/// Instantiates the current level's blocker prefab at z 11.4 and registers its direct children
	/// whose GameTrigger holds a shield or trash blocker, numbering them in child order. Example:
	/// children shield, box, trash get IDs 0 and 1, and the box is not registered.
	/// </summary>
	private void LoadLevelBlockers()
	{
		int currentIDLevel = 0;
		if (mainLoader != null)
		{
			currentIDLevel = MainLoader.Instance.gameDataHolder.currentLevelID;
		}
		else
		{
			currentIDLevel = manualBlockersActiveNumber;
		}

		activeBlockers = new Dictionary<int, Blocker>();
		Transform instantiatedBlockers = null;
		// Without a prefab for this index, instantiatedBlockers stays null.
		if (blockers.Length > currentIDLevel && blockers[currentIDLevel] != null)
		{
			Vector3 posibleBlockerPos = new Vector3(0, 0, 11.4f);
			instantiatedBlockers = Instantiate(blockers[currentIDLevel], posibleBlockerPos, Quaternion.identity) as Transform;
		}

		LevelBlockersAnimation lba = instantiatedBlockers.GetComponent<LevelBlockersAnimation>();
		if (lba != null)
		{
			lba.Init();
		}

		int activeBlockersCounter = 0;

		Debug.Log("Blockers] Will register blockers now. Blockers count():" + blockers.Length);

		foreach (Transform t in instantiatedBlockers.transform)
		{
			Blocker blocker = null;
			GameTrigger trigger = t.GetComponent<GameTrigger>();
			if (trigger != null)
			{
				blocker = trigger.blocker;
			}

			if (blocker != null)
			{
				// Only shields and trash are targets; boxes, TNT, balloons and gates do not need
				// to be cleared for a win.
				if (blocker.blockerType == Type.ShieldSmall || blocker.blockerType == Type.ShieldMedium || blocker.blockerType == Type.ShieldBig || blocker.blockerType == Type.Trash)
				{
					// Using the current count as the ID gives 0, 1, 2 and so on, and the same ID
					// is written back into the blocker so that reactOnContact can find it.
					int id = activeBlockers.Count;
					activeBlockers[id] = blocker;

					blocker.ID = id;

					activeBlockersCounter++;
				}
			}
		}

		Debug.Log("Registered " + activeBlockersCounter + " blockers");
	}

	/// <summary>
	/// Moves the camera during a shot until canShoot returns; the Quick ball keeps the camera
	/// still.
	/// </summary>
	private IEnumerator FollowBall()
	{
		// A Quick ball returns at once, so the camera stays where it is during the shot.
		if(ballType == BallType.Quick)
			yield break;
		// get current pos
		Vector3 curentPos = myCamera.localPosition;

		// get new pos
		Vector3 endPos = new Vector3(0, 0, 0);
		// This local endPos hides the inherited one that ShootAfterAnimation set; only its z
		// (+3.5) and y (+3) are used, and x keeps its current value.
		endPos.z = curentPos.z + 3.5f;
		endPos.y = curentPos.y + 3f;
		endPos.x = curentPos.x + 20;

		float maxSeconds = 10f;
		float currentTime = 0f;

		// Each frame, elapsed time, the camera start value, the target and 10 seconds go to
		// GlobalHelper.CubicEaseOut; the loop ends when ReactTimer sets canShoot.
		while (!canShoot)
		{
			currentTime += Time.deltaTime;
			curentPos.z = GlobalHelper.CubicEaseOut(currentTime, cameraStartPos.z, endPos.z, maxSeconds);
			curentPos.y = GlobalHelper.CubicEaseOut(currentTime, cameraStartPos.y, endPos.y, maxSeconds);

			myCamera.localPosition = curentPos;

			// The camera looks at the ball's x and z at its own height, so it turns to follow
			// without tilting.
			myCamera.LookAt(new Vector3(ball.transform.localPosition.x, myCamera.localPosition.y, ball.transform.localPosition.z));

			yield return null;
		}
	}

	/// <summary>
	/// Counts down the remaining play time and shows it in UI item 0. Example: maxPlayTime 60 with
	/// 45 seconds played shows 15 seconds; at zero it sets timeOut and evaluates.
	/// </summary>
	private IEnumerator StartTimer()
	{
		Time.timeScale = 1;

		float difTime = thisLevel.maxPlayTime - thisLevel.playedSeconds;

		while (difTime > 0)
		{
			// get time past
			thisLevel.playedTotalSeconds += Time.deltaTime;
			// playedSeconds is measured from startTime in game time, while playedTotalSeconds adds
			// each frame's delta across all sessions.
			thisLevel.playedSeconds = Time.time - startTime;

			difTime = thisLevel.maxPlayTime - thisLevel.playedSeconds;
			UIItemsController.Instance.uiItemsDict[0].GetText().GetTextMesh().text = GlobalHelper.ConvertFlotToTime(difTime);

			yield return null;
		}

		// Evaluating with timeOut set always ends in a loss unless the level was already won.
		timeOut = true;
		EvaluateGame();
		Debug.Log("time ended");
	}

	/// <summary>
	/// Ends the level as a loss by setting the same flag a timer expiry would.
	/// </summary>
	public override void Loose()
	{
		timeOut = true;
		EvaluateGame();
	}
    
	/// <summary>
	/// Decides the outcome, and when the level is over, records results and analytics and loads the
	/// results scene; while it stays continuePlay it changes nothing.
	/// </summary>
	private void EvaluateGame()
	{
		// An already won level only pays rewards again and returns without loading the results
		// scene.
		if (gameWinState == EGamePlayWinState.won)
		{
			Debug.Log("win");
			GetRewards();
			return;
		}

		// Timeout is checked before the win test, and a win also requires timeOut to be false, so
		// the two cannot both apply.
		if (timeOut)
		{
			Debug.Log("timeout");
			gameWinState = EGamePlayWinState.lost;
			AdManager.IncrementLosesCount();
		}

		// Example: 0 shots left with two targets still registered is a loss; 0 shots left with
		// none registered falls through to the win.
		if (shotsLeft <= 0 && activeBlockers.Count > 0)
		{
			Debug.Log("lost");
			gameWinState = EGamePlayWinState.lost;
			AdManager.IncrementLosesCount();
		}

		// A win needs every registered shield or trash target removed and no timeout, even if
		// shots have run out.
		if (activeBlockers.Count <= 0 && !timeOut)
		{
			Debug.Log("win");
			gameWinState = EGamePlayWinState.won;
		}

		if (gameWinState == EGamePlayWinState.won)
		{
			GetRewards();
		}

		//  CHALLENGE GAME END MANAGMENT
		if (gameWinState != EGamePlayWinState.continuePlay)
		{
			// The level group rechecks its completion using the trophies GetRewards may just have
			// raised.
			GameDataHolder.instance.levelGroups[thisLevel.group].RecheckCompleted();

			PrepareResults();

			// Only ball types fired at least once are reported, with their counts.
			foreach (BallType ballKey in usedBalls.Keys)
			{
				if (usedBalls[ballKey] > 0)
				{
					AnalGooglePlug.SendEventtoGoogle("Special_ball_used", "ball_" + (int)ballKey, "level_" + thisLevel.ID, usedBalls[ballKey]);
				}
			}

			// A session perfect score counts only when 3 trophies are new for this level.
			if (results.score == 3 && startingBestScore < 3)
			{
				GameDataHolder.sessionPerfectScores++;
			}
            
			if (GameDataHolder.instance != null)
			{
				GameDataHolder.instance.lastResults = results;
			}
            
			MainMenuController.escapeEnabled = false;
			// Loading the results scene ends this level's controller.
			Application.LoadLevel((int)ELevels.results);
		}
	}

	/// <summary>
	/// Converts the outcome into results, where fewer shots earn a higher score; example with gold
	/// 3, silver 5 and bronze 8: 4 shots scores 2, 9 shots scores 0, and a loss always scores 0.
	/// </summary>
	private void PrepareResults()
	{
		if (thisLevel == null)
		{
			return;
		}

		results.won = gameWinState == EGamePlayWinState.won;
		results.aims = aimsTakenOut;
		results.shots = thisLevel.maxShots - shotsLeft;
		// The thresholds are checked from the best band down, so the first one the shot count fits
		// gives the score.
		results.score = results.won
			                ? results.shots <= thisLevel.pointsForGold
				                  ? 3
				                  : results.shots <= thisLevel.pointsForSilver
					                    ? 2
					                    : results.shots <= thisLevel.pointsForBronze ? 1 : 0
			                : 0;

		// By this point GetRewards has already updated scoreTrophies for a win, so bestScore
		// includes this round.
		results.bestScore = thisLevel.scoreTrophies;
		results.levelID = thisLevel.ID;
	}

	/// <summary>
	/// Pays trophy tiers by shots used; the tiers add up, and each one pays only if the level's
	/// saved trophies are below it, so a replay pays only newly reached tiers. Example: saved 1
	/// trophy, gold threshold 3, and 3 shots taken pays silver and gold, each adding one global
	/// score.
	/// </summary>
	private void GetRewards()
	{
		Debug.Log("[Level Cotrol]: rewards evaluation:");

		if (thisLevel == null || mainLoader == null)
		{
			Debug.Log("[Level cotrol] No level or mainLoader active. Abort alocating rewards!");
			return;
		}


		// Counts both regular and special shots taken; Bonus shots are not included, because they
		// do not lower shotsLeft.
		int shotsTook = thisLevel.maxShots - shotsLeft;
		Debug.Log("[Level Cotrol]: rewards evaluation. Shots fiered: " + shotsTook);

		// Reaching the bronze threshold marks the challenge complete with its one-based number.
		if (shotsTook <= thisLevel.pointsForBronze)
		{
			Achievements.CompleteChallenge(thisLevel.ID + 1);

			for (var i = 0; i < GameDataHolder.instance.levelGroups.Count; i++)
			{
				// A level whose ID equals its group's firstLevelID + 11 unlocks the achievement
				// entry keyed by that group's index.
				if (thisLevel.ID == GameDataHolder.instance.levelGroups[i].firstLevelID + 11)
				{
					AnalGooglePlug.SendEventtoGoogle("Achievements_unlocked", GameDataHolder.instance.achievementInfoDict[i].ID + string.Empty, string.Empty, 0);
					GameDataHolder.instance.achievementInfoDict[i].unlocked = true;
					GameDataHolder.instance.StartCoroutine(GameDataHolder.instance.SaveData());
				}
			}

			// Each tier adds one trophy to the global score and then pays its reward: water goes
			// to the second score, vipCard to the third, and higher values are cast to BallType
			// and added as balls.
			if (thisLevel.scoreTrophies < 1)
			{
				mainLoader.playerDataHolder.ChangeGlobalScores(1, 0, 0);

				thisLevel.scoreTrophies = 1;
				results.rewardBronzeNum = thisLevel.challengeBronzeRewardCount;
				results.rewardBronzeType = thisLevel.challengeBronzeRewardID;

				if (thisLevel.challengeBronzeRewardID == ERewardType.water)
				{
					mainLoader.playerDataHolder.ChangeGlobalScores(0, thisLevel.challengeBronzeRewardCount, 0);
				}
				if (thisLevel.challengeBronzeRewardID == ERewardType.vipCard)
				{
					mainLoader.playerDataHolder.ChangeGlobalScores(0, 0, thisLevel.challengeBronzeRewardCount);
				}
				// if it's balls
				if (thisLevel.challengeBronzeRewardID > ERewardType.vipCard)
				{
					// Reward IDs above vipCard are read as BallType values, which ties the two
					// enums' numbering together.
					mainLoader.playerDataHolder.ChangeBalls((BallType)thisLevel.challengeBronzeRewardID, thisLevel.challengeBronzeRewardCount);
					AnalGooglePlug.SendEventtoGoogle("Special_ball_received", "ball_" + thisLevel.challengeBronzeRewardID, string.Empty, thisLevel.challengeBronzeRewardCount);
				}
			}
		}
    
		// Tiers are checked from bronze upward, so scoreTrophies rises step by step and each lower
		// tier pays first.
		if (shotsTook <= thisLevel.pointsForSilver)
		{
			if (thisLevel.scoreTrophies < 2)
			{
				mainLoader.playerDataHolder.ChangeGlobalScores(1, 0, 0);

				thisLevel.scoreTrophies = 2;
				results.rewardSilverNum = thisLevel.challengeSilverRewardCount;
				results.rewardSilverType = thisLevel.challengeSilverRewardID;

				if (thisLevel.challengeSilverRewardID == ERewardType.water)
				{
					mainLoader.playerDataHolder.ChangeGlobalScores(0, thisLevel.challengeSilverRewardCount, 0); 
				}
				if (thisLevel.challengeSilverRewardID == ERewardType.vipCard)
				{
					mainLoader.playerDataHolder.ChangeGlobalScores(0, 0, thisLevel.challengeSilverRewardCount);
				}
				// if it's balls
				if (thisLevel.challengeSilverRewardID > ERewardType.vipCard)
				{
					mainLoader.playerDataHolder.ChangeBalls((BallType)thisLevel.challengeSilverRewardID, thisLevel.challengeSilverRewardCount);
					AnalGooglePlug.SendEventtoGoogle("Special_ball_received", "ball_" + thisLevel.challengeSilverRewardID, string.Empty, thisLevel.challengeSilverRewardCount);
				}
			}
		}

		// The gold tier pays only for a shot count at or below pointsForGold, on top of any lower
		// tiers paid above.
		if (shotsTook <= thisLevel.pointsForGold)
		{
			if (thisLevel.scoreTrophies < 3)
			{
				mainLoader.playerDataHolder.ChangeGlobalScores(1, 0, 0);
				thisLevel.scoreTrophies = 3;
				results.rewardGoldNum = thisLevel.challengeGoldRewardCount;
				results.rewardGoldType = thisLevel.challengeGoldRewardID;

				if (thisLevel.challengeGoldRewardID == ERewardType.water)
				{
					mainLoader.playerDataHolder.ChangeGlobalScores(0, thisLevel.challengeGoldRewardCount, 0);
				}
				if (thisLevel.challengeGoldRewardID == ERewardType.vipCard)
				{
					mainLoader.playerDataHolder.ChangeGlobalScores(0, 0, thisLevel.challengeGoldRewardCount);
				}
				// if it's balls
				if (thisLevel.challengeGoldRewardID > ERewardType.vipCard)
				{
					mainLoader.playerDataHolder.ChangeBalls((BallType)thisLevel.challengeGoldRewardID, thisLevel.challengeGoldRewardCount);
					AnalGooglePlug.SendEventtoGoogle("Special_ball_received", "ball_" + thisLevel.challengeGoldRewardID, string.Empty, thisLevel.challengeGoldRewardCount);
				}
			}
		}

		if (mainLoader != null)
		{
			// The raised trophies are saved with the level record, so a replay does not pay them
			// again.
			MainLoader.Instance.playerPrefsController.SaveLevelData(thisLevel);
		}
	}
}
