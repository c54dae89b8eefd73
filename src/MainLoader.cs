/*
 * Starts the game once per app run. Awake keeps the first instance alive across scene loads,
 * destroys any later copy, and sets up services and ad reward callbacks. Start then runs an
 * ordered chain of coroutines: it creates the controllers and the data holders, initialises both,
 * loads and saves game data, builds the UI updater, loads a scene additively, waits briefly for an
 * entry ad, and finally enables input, credits Tapjoy points and resumes an unfinished tutorial.
 * Each step is awaited, so every later step can rely on objects that an earlier step created.
 */
using UnityEngine;
using System.Collections;

public class MainLoader : MonoBehaviour {
	public GameObject inGameUI;
	public GameObject tutorialUI;

	private static MainLoader _instance;
	/// <summary>
	/// instance and Instance are two spellings of one accessor; both return the object stored in
	/// Awake, and both are null before that.
	/// </summary>
	public static MainLoader instance{
		get{return _instance;}
	}

	public static MainLoader Instance{
		get{return _instance;}
	}

	public XMLController xmlController;
	public PlayerPrefsController playerPrefsController;
	public GamePlayController gamePlayController;
	
	public GameDataHolder gameDataHolder;
	public PlayerDataHolder playerDataHolder;
	
	public UIItemsUpdater uiUpdater;
	
	void Awake () {
		// Stops the device screen from dimming for the whole session.
		Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;
		// A second copy that comes from a scene reload destroys itself and stops here.
		if (instance) {
			DestroyImmediate(transform.gameObject);

			// The copy hides the loading screen itself, because only the first instance runs the
			// Start chain that hides it in WaitForAd.
			Loader.instance.HideLoader(false, true, false);
			return;
		}
		else {
			// The object survives scene loads, and setting _instance lets every later copy's Awake
			// find it and destroy itself.
			GameObject.DontDestroyOnLoad(this.transform.gameObject);
			_instance = this;

			Loader.instance.ShowLoader();
		}
		// Uses 3 when the key has never been written.
		PlayerPrefsController.versionCode = PlayerPrefs.GetInt("com.zensazo_entertainment.football2014.versionCode", 3);
		
		PlayerPrefsController.Init();

		RatingManager.Init();
		Notifications.Set();
		GameServices.Init();
		DailyRewards.Init();
		
		// After each sign-in, achievements recorded in prefs are reported from a coroutine that
		// runs on GameDataHolder.instance.
		GPSCallback.SignedInEvent += () => {
			GameDataHolder.instance.StartCoroutine(Achievements.ReportAchievesFromPrefs());
		};
		
		Achievements.Init();
		StoreManager.Init();
		AdManager.Init();
		AdColonyManager.SetAppVersion(GameDataHolder.adColonyAppVersion);
		AdColonyManager.SetAppID(GameDataHolder.adColonyAppID);
		AdColonyManager.SetZoneID(GameDataHolder.adColonyZoneID);
		AdColonyManager.SetZoneID(GameDataHolder.adColonyV4VC_ID);
		// Bottles are added only when the reward succeeds, but the data is saved and the info
		// displays are refreshed in either case.
		AdColonyManager.SetRewardCallback((bool result, string currency, int amount) => {
			if (result == true)
			{
				PlayerDataHolder.instance.waterBottles += amount;
			}
			PlayerDataHolder.instance.SaveVIPWaterScoreData();
			PlayerInfoController.UpdateAll();
			
		});
			// When an ad finishes, escape is re-enabled, a thanks popup is shown and the purchase
			// is sent to analytics with the V4VC amount.
			AdColonyManager.onFinishedCB = () => { MainMenuController.escapeEnabled = true; PopupHelper.AdColonyThanks(); AnalGooglePlug.SendEventtoGoogle("Shop_bought", "AdColony", AdColony.GetV4VCAmount().ToString(), 0L);};
			// Input and escape stay off while an ad plays, so the menu cannot react underneath it.
			AdColonyManager.onStartedCB = () => { MainMenuController.inputEnabled = false; MainMenuController.escapeEnabled = false; };
			AdColonyManager.Init();

		ScreenHelper.SetupOrientation();
	}
	
	// Use this for initialization
	IEnumerator Start ()
	{
		AnalGooglePlug.Init();
		AnalGooglePlug.RegisterPlay();
		
		// Sound is set up with this object as its host, and menu music starts looping before
		// loading begins.
		SoundControler.Instance.Init(this);
		StartCoroutine(SoundControler.Instance.PlayTwoSoundsLooped("msc_menu1", "msc_menu2", 0.75f, 0.75f));
		
		// Each step is awaited, so InitControllers and InitDataHolders find the components that
		// LoadControllers and LoadDataHolders attached.
		yield return StartCoroutine(LoadControllers());
		// The interstitial is cached here so it can load during the remaining steps; WaitForAd
		// polls for it later.
		AdManager.CacheInterstitial("YOUR_ADMOB_INTERSTITIAL_ID");
		
		yield return StartCoroutine(LoadDataHolders());
		
		yield return StartCoroutine(InitControllers());
		yield return StartCoroutine(InitDataHolders());

		Loader.instance.UpdateLoadingText();
		yield return StartCoroutine(gameDataHolder.LoadAllData());
		Loader.instance.UpdateLoadingText();

		yield return StartCoroutine(LoadUpdaters());

		Loader.instance.UpdateLoadingText();
		uiUpdater.FirstRunUpdate();

		yield return StartCoroutine(GameDataHolder.instance.SaveData());

		Loader.instance.UpdateLoadingText();
		// Adds the scene at build index 6 without unloading anything, so this object and its child
		// holders stay alive.
		yield return Application.LoadLevelAdditiveAsync(6);
		Loader.instance.UpdateLoadingText();
		// Interstitials are allowed just before WaitForAd, which may show one.
		AdManager.canShowInterstitial = true;
		yield return StartCoroutine(WaitForAd());

		gameDataHolder.currentLevelTypePlaying = ELevelType.mainMenu;


		// Gameplay input is always enabled, but menu input and escape are enabled only once the
		// tutorial part 1 flag is nonzero; otherwise they keep their current values.
		GamePlayController.inputEnabled = true;
		if (SecurePrefs.GetInt(TutorialController.tutorialPart1PrefsString, 0) != 0)
		{
			MainMenuController.inputEnabled = true;
			MainMenuController.escapeEnabled = true;
		}



		// Every award is added, saved and refreshed, even when it is zero; analytics is told only
		// about positive amounts.
		TapjoyWrapper.pointsAwardedCB = (int points) => {
			PlayerDataHolder.instance.waterBottles += points;
			PlayerDataHolder.instance.SaveVIPWaterScoreData();
			PlayerInfoController.UpdateAll();
			if (points > 0)
			{
				AnalGooglePlug.SendEventtoGoogle("Shop_bought", "Tapjoy", points.ToString(), 0L);
			}
		};

		yield return StartCoroutine(TapjoyGetBalance());

		// When part 1 is done but part 2 is not, a won result for level 0 at list position 0 is
		// built and BackFromLevel is run as if that level had just ended. FindObjectOfType needs a
		// BackFromLevel in the loaded scenes.
		if (SecurePrefs.GetInt(TutorialController.tutorialPart2PrefsString, 0) == 0 && SecurePrefs.GetInt(TutorialController.tutorialPart1PrefsString, 0) != 0)
		{
			Debug.Log("[Tutorial] Part 2 was not completed, restarting");
			GameDataHolder.instance.lastResults = new LevelResults();
			GameDataHolder.instance.lastResults.levelID = 0;
			GameDataHolder.instance.levelListPosition = 0;
			GameDataHolder.instance.lastResults.won = true;
			

			StartCoroutine(FindObjectOfType<BackFromLevel>().Run(true));

			yield return new WaitForSeconds(0.5f);
			// canProceed is released half a second after BackFromLevel.Run starts.
			BackFromLevel.canProceed = true;

			
		}
	}

	/// <summary>
	/// Polls every 0.5 s. totalTime reaches 5.5 on the eleventh check, which is the first value
	/// above 5, so the wait lasts at most about 5.5 s. The loader is hidden in either case, and the
	/// ad is shown one frame later only when it was cached in time.
	/// </summary>
	IEnumerator WaitForAd ()
	{
		bool timeout = false;
		float totalTime = 0;
		Debug.Log("[BURSTLY] Start waiting for ad...");

		while (!AdManager.interstitialCached)
		{
			yield return new WaitForSeconds(0.5f);
			Loader.instance.UpdateLoadingText();
			totalTime += 0.5f;
			
			if (totalTime > 5f)
			{
				Debug.LogWarning("[BURSTLY] wating for ad timed out");
				timeout = true;
				break;
			}
		}
		Loader.instance.HideLoader(true, true, false);
		if (!timeout)
		{
			yield return null;
			Debug.Log("[BURSTLY] showing entry ad");
			AdManager.TryShowInterstitial("YOUR_ADMOB_INTERSTITIAL_ID");
		}
	}

	/// <summary>
	/// Yields a frame at a time while the status is Connecting. Fail only logs a warning, and any
	/// other status runs the balance helper.
	/// </summary>
	IEnumerator TapjoyGetBalance () {

		TapjoyWrapper.TapjoyStatus status;
		while ((status = TapjoyWrapper.instance.GetConnectionStatus()) == TapjoyWrapper.TapjoyStatus.Connecting)
		{
			yield return null;
		}

		if (status == TapjoyWrapper.TapjoyStatus.Fail)
		{
			Debug.LogWarning("Cannot connect to tapjoy");
		}
		else
		{
			yield return StartCoroutine(TapjoyWrapper.instance.TapjoyBalanceHelper()); 
		}

	}

	/// <summary>
	/// Each controller sits on its own child GameObject, so it persists with this DontDestroyOnLoad
	/// root.
	/// </summary>
	IEnumerator LoadControllers () {
		GameObject xmlObject = new GameObject("XmlController");
		xmlController = xmlObject.AddComponent<XMLController>();
		xmlObject.transform.parent = transform;

		GameObject playerPrefsObject = new GameObject("PlayerPrefsController");
		playerPrefsController = playerPrefsObject.AddComponent<PlayerPrefsController>();
		playerPrefsObject.transform.parent = transform;

		GameObject gamePlayObject = new GameObject("GamePlayController");
		gamePlayController = gamePlayObject.AddComponent<GamePlayController>();
		gamePlayObject.transform.parent = transform;

		Debug.Log("[Loading sequencer] : 1. Controllers loaded: " + xmlController + ", " + playerPrefsController + ", " + gamePlayController + ". ");
		yield return null;
	}
	
	IEnumerator LoadDataHolders () {
		GameObject gameDataObject = new GameObject("GameDataHolder");
		gameDataHolder = gameDataObject.AddComponent<GameDataHolder>();
		gameDataObject.transform.parent = transform;

		GameObject playerObject = new GameObject("PlayerDataHolder");
		playerDataHolder = playerObject.AddComponent<PlayerDataHolder>();
		playerObject.transform.parent = transform;

		Debug.Log("[Loading sequencer] : 2. Holders loaded: " + gameDataHolder + ", " + playerDataHolder + ".");
		yield return null;
	}
	
	/// <summary>
	/// playerPrefsController gets no Init call here; the static PlayerPrefsController.Init already
	/// ran in Awake.
	/// </summary>
	IEnumerator InitControllers () {
		xmlController.Init(this);
		gamePlayController.Init(this);

		Debug.Log("[Loading sequencer] : 3. Controllers Initialized.");
		yield return null;
	}
	
	IEnumerator InitDataHolders () {
		gameDataHolder.Init(this);
		playerDataHolder.Init(this);
		
		Debug.Log("[Loading sequencer] : 4. Data Holders Initialized.");
		yield return null;
	}

	/// <summary>
	/// The updater is created and initialised here; FirstRunUpdate is called on it in Start only
	/// after this step finishes.
	/// </summary>
	IEnumerator LoadUpdaters () {
		GameObject itemsUpdater = new GameObject("ItemsUpdater");
		uiUpdater = itemsUpdater.AddComponent<UIItemsUpdater>();
		itemsUpdater.transform.parent = transform;
		uiUpdater.Init(this);

		Debug.Log("[Loading sequencer] : 7. Updaters Created and Initialized.");
		yield return null;
	}
}
