/*
 * Drives the level-end screen, which is shown for both failed and completed levels. Enabling the
 * object runs the whole sequence: end-of-level ads, clean-up of gameplay visuals and the
 * untouchable streak. Next come setValues, which computes and awards rewards and XP, and
 * setEnemyDetail, which fills the kill counts and staggers the entry tweens. Last is the rate-us
 * check, which reads the level-up flag that setValues sets. Retry leaves by loading a scene, while
 * Next slides in the level map after a delay.
 */
using UnityEngine;
using System;

public class LevelCompleteFailScript : MonoBehaviour
{
	public static event Action OnContinuePressed;

	public RateUsScript rateUs;
    public HudScript hud;
	public PlayerScript player;
	public AudioSource failSound;
	public AudioSource completeSound;
	private EnemySpawnManager spawnManager;

    public TextMesh Title;
    public TextMesh CashText;
    public TextMesh CoinsText;
    public TextMesh PlayerHealthText;
    public TextMesh EnemyScoreText;
    public TextMesh TankScoreText;
    public TextMesh HelicopterScoreText;
	public TextMesh planeScoreText;
	public TextMesh BossSocreText;
    public TextMesh JeepScoreText;
    public TextMesh WinText;
	public TextMesh FailText;
    public GameObject btnRetry;
    public GameObject btnContinue;
		public GameObject levelUpScreen;
    public TextMesh txtLevelCount;
	public GameObject LevelMap;
	public TopBarScript topBar;

    bool IslevelFail = true;

    public AnimateTweenUsingPositionArray[] EnemiesStats;
    public AnimateTweenUsingPositionArray CashTween;
    public AnimateTweenUsingPositionArray CoinsTweens;
    public AnimateTweenUsingPositionArray NextButton;
    public AnimateTweenUsingPositionArray RetryButton;

    int Cash = 200;
    int Coins = 3;
    int PlayerHealth = 100;
    int EnemyScore = 20;
    int TankScore = 3;
    int HelicopterScore = 2;

	public GameObject winMedal;
	public GameObject failMedal;

	// Use this for initialization
	void Start () 
	{
	}

	void OnEnable () 
	{	
        	SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowLevelEndAd ();
		SingeltonBase<NORRELIATapdaqHandler>.Instance.ShowCrossPromotionOnNoInventory(PreferenceManager.getLevelNumber());
		hud.unitDirection.disableAll();
		// Timed missions recycle all remaining units when the screen opens.
		if(Constants.currentMissionType == Constants.MissionType.Timed)
		{
			Constants.RecycleAllUnits();
		}

		// ZoomAim is called only while the scope is zoomed in; otherwise the zoom state is left
		// alone.
		if (player.controlScript.currentZoomState == MouseLook.ZoomState.ZoomIn) 
		{
			player.controlScript.ZoomAim ();
		}

		topBar.gameObject.SetActive(true);
		topBar.gameObject.GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(0,false,0);
		topBar.updateBars();
		topBar.btnBack.SetActive(false);

		Methods.stopSound(player.heartBeatSound);
		player.BloodSplat.SetActive(false);

		// Cleared before setValues so that a level-up from an earlier level cannot block the
		// rate-us prompt below. setValues then stores this level's real result.
		Constants.isLevelUp = false;
		transform.localScale = Vector3.zero;
		// Grows from zero scale to full size over a quarter second with an overshoot ease.
		// Estimated time lets the tween run even while the game is paused.
		LeanTween.scale(this.gameObject,new Vector3(1,1,1),.25f).setEase(LeanTweenType.easeOutBack).setUseEstimatedTime(true);
		// The untouchable count grows only for levels finished without being hit. Achievements
		// unlock exactly when the stored count reaches 1, 5, 10 or 50, so a count of 7 unlocks
		// nothing new.
		if(!Constants.isGotHit)
		{
			PreferenceManager.upgradeUntouchable(1);
			int numUntouch = PreferenceManager.getUntouchable();
			//Untouchable Achievements
			switch (numUntouch) 
			{
				case 1:
					PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_HERO_BY_CHANCE");
					break;
				case 5:
					PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_COUCH_POTATO");
					break;
				case 10:
					PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_NINJA");
					break;
				case 50:
					PlayServicesManager.UnlockAchievement("YOUR_ACHIEVEMENT_ID_INVINCIBLE");
					break;
			}
		}
		setValues();


		Constants.isKillShot = false;
		Constants.totalEnemies = 0;
		Constants.totalSpawn = 0;
		Constants.Current_Scene = Constants.Android_Scene.LEVELFAILCOMPLETE;
        // Counts level ends until the player has rated. At a multiple of SHOW_RATEUS_VALUE the
        // prompt opens, unless this level caused a level-up, in which case the counter drops to 2.
        // Example: with SHOW_RATEUS_VALUE 3, a level-up at count 3 resets the counter to 2, and
        // the next level end brings it back to 3 and shows the prompt.
        if (!PreferenceManager.HasRatedUs)
        {
            Constants.RATEUS_COUNTER += 1;
            if (Constants.RATEUS_COUNTER % Constants.SHOW_RATEUS_VALUE == 0)
            {
                if (!Constants.isLevelUp)
                {
                    rateUs.gameObject.SetActive (true);
                }
                else
                {
                    Constants.RATEUS_COUNTER = 2;
                }
            }
            
        }
	}

	void ShowMopub()
	{
		Debug.Log ("****************AdMobShow");
	}
	void setValues()
	{
		Invoke ("ShowMopub", 2.5f);

        // This local float shadows the PlayerHealth field. The unclamped value goes to
        // calculateStagebonus; only the displayed text is clamped at zero.
        float PlayerHealth = player.getHealth();

		spawnManager = GameObject.FindGameObjectWithTag ("SpawnManager").GetComponent<EnemySpawnManager> ();
		// The kill bonus is always paid, and stage completion cash is added only when the level
		// was not lost. Example: killBonus 40 plus completion cash 150 gives 190 on success and 40
		// on failure.
		int cash = (Constants.killBonus ) + ((Constants.isGameOver) ? 0 : spawnManager.getLevelManager ().calculateStageCompletionCash ());
		Debug.Log ("Total Coins By HeadSHots" + Constants.totalCoinsByHeadShots) ;
		int coins = spawnManager.getLevelManager ().calculateStagebonus (PlayerHealth) + Constants.totalCoinsByHeadShots;


		CashText.text = cash.ToString ();
		CoinsText.text = coins.ToString ();

		if (PlayerHealth < 0)
			PlayerHealth = 0;
		PlayerHealthText.text = PlayerHealth.ToString ();

		if (Constants.isGameOver) 
		{
			Constants.eventRegistrationString += ":LevelFail";
			SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Fail");
			
			Methods.playSound(failSound);
			failMedal.SetActive(true);
			winMedal.SetActive(false);
			// A failed level pays no coins: the coin text set above is overwritten with 0, while
			// cash still holds the kill bonus.
			coins = 0;
			Title.text = "LEVEL FAILED";
			WinText.gameObject.SetActive (false);
			btnRetry.SetActive (true);
			LeanTween.moveLocalY (btnRetry, -141f, 1f).setUseEstimatedTime(true);
			btnContinue.SetActive (false);
			FailText.gameObject.SetActive (true);
			CoinsText.text = coins.ToString ();
        } 
		else 
		{
			Constants.eventRegistrationString += ":LevelComplete";
			SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);
			SingeltonBase<GAManager>.Instance.LogDesignEvent("Level"+PreferenceManager.getLevelNumber().ToString()+":Success");
			// The mission type counter advances only on a completed level.
			PreferenceManager.MissionTypeCounter += 1;

			Methods.playSound(completeSound);
			PlayServicesManager.SubmitScore(PreferenceManager.getLevelNumber(), "YOUR_LEADERBOARD_ID");


			winMedal.SetActive(true);
			failMedal.SetActive(false);
		}

		// XP comes from the kills counted in LMC.g_enemiesKilled, which is zeroed right after so
		// the next level starts its own count. updateXpLevel then decides whether a level-up
		// happened.
		STATCONSTANTS.calculateAndSaveXp (LMC.g_enemiesKilled, 0);
		LMC.g_enemiesKilled = 0;
		Constants.isLevelUp = STATCONSTANTS.updateXpLevel();

		// Currency is awarded after both branches, so a failed level adds 0 coins but still adds
		// its cash.
		PreferenceManager.incrementPlayerCoins (coins);
		PreferenceManager.incrementPlayerCash (cash);

		topBar.updateBars();

		if(Constants.isLevelUp)
		{
            levelUpScreen.SetActive(true);
			txtLevelCount.text = PreferenceManager.getXpLevel().ToString();
            // Replaces the event string rather than appending to it, so the level-up event is
            // logged on its own.
            Constants.eventRegistrationString = ":LevelUp";
            SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.eventRegistrationString);
		}
		
		setEnemyDetail();
        topBar.updateCashAndGems();
	}

	/// <summary>
	/// Fills the kill and boss rows and plays the entry tweens. On a lost level, the game is
	/// resumed here and paused again 3 seconds later by pauseAgain.
	/// </summary>
	void setEnemyDetail()
	{
		if (Constants.isGameOver) {
			Methods.resumeGame();
			Invoke ("pauseAgain", 3);
		}

		// Each stat row starts 0.2 seconds after the one before it: row 0 at once, row 4 after 0.8
		// seconds. Cash and coins follow at 1.3 seconds and the button at 2.0.
		for (int i = 0; i < EnemiesStats.Length; i++)
		{
			EnemiesStats[i].MoveToPostion(0,false,i/5.0f);
		}

		// Timed missions show plain kill counts, including the tank and plane rows. Other missions
		// show kills over totals and leave the tank and plane texts untouched. Level 1 uses a
		// fixed male total of 8.
		if (Constants.currentMissionType == Constants.MissionType.Timed) 
		{
			EnemyScoreText.text = Constants.kill_count_male.ToString ();
			TankScoreText.text = Constants.kill_count_tank.ToString ();
			HelicopterScoreText.text = Constants.kill_count_Fat.ToString ();
			planeScoreText.text = Constants.kill_count_plane.ToString ();
			JeepScoreText.text = Constants.kill_count_Female.ToString ();

		} else
		{
			if (PreferenceManager.getLevelNumber () == 1) {
				EnemyScoreText.text = Constants.kill_count_male + "/8";
			} else {
				EnemyScoreText.text = Constants.kill_count_male + "/" + Constants.total_count_male;
			}
			HelicopterScoreText.text = Constants.kill_count_Fat + "/" + Constants.total_count_fat;
			JeepScoreText.text = Constants.kill_count_Female + "/" + Constants.total_count_female;
		}
		// Every tenth level is a boss level: level 20 shows 1/1 on success and 0/1 on failure,
		// while level 21 shows 0/0.
		if (PreferenceManager.getLevelNumber () % 10 == 0) {
			if (Constants.isGameOver) {
				BossSocreText.text = "0/1";
			} else {
				BossSocreText.text = "1/1";
			}
		}
		else
		{
			BossSocreText.text = "0/0";
		}

		CashTween.MoveToPostion(0,false,1.3f);
		CoinsTweens.MoveToPostion(0,false,1.3f);

		if (Constants.isGameOver) 
		{
			RetryButton.MoveToPostion(0,false,2.0f);
		} 
		else 
		{
			NextButton.MoveToPostion(0,false,2.0f);	
		}

	}

	void pauseAgain()
	{
		Methods.pauseGame ();
	}

	public void OnRetry()
    {
        // Retrying spends energy. Without energy the player goes back to the Menus scene instead.
        // With energy, game state is reset and the game resumed before the ad and the LoadingScene
        // load.
        if (EnergyHandler.Instance.isEnergyAvailable())
        {
			Constants.UNITS_IN_SCENE = 0;
			EnergyHandler.Instance.consumeEnergyForLevel ();
			Constants.isGotHit = false;
            Constants.IsStoreFirstTime = true;
            Constants.reset();
            Methods.resumeGame();

			AdManager.ShowAd();
						
			Constants.Current_Scene = Constants.Android_Scene.LOADING;
            Methods.LoadScene("LoadingScene");

        } else
        {
            Debug.Log("Not Enough Energy");
			Constants.Current_Scene = Constants.Android_Scene.MENU;
			Methods.LoadScene("Menus");
        }
	}

	public void OnNext()
    {
		resetanimations();
		// The stored level moves forward by one before the ad is shown. The level map opens after
		// 3 seconds, once the reverse tweens started by resetanimations have had their delays.
		PreferenceManager.setLevelNumber(PreferenceManager.getLevelNumber() + 1);
		Constants.UNITS_IN_SCENE = 0;
        AdManager.ShowAd ();
		Invoke("loadLevelMap",3);
	}

	/// <summary>
	/// Sends each tween to position 1 with the same delays used in setEnemyDetail. Only NextButton
	/// is reversed, not RetryButton.
	/// </summary>
	void resetanimations()
	{
		for (int i = 0; i < EnemiesStats.Length; i++)
		{
			EnemiesStats[i].MoveToPostion(1,false,i/5.0f);
		}
		CashTween.MoveToPostion(1,false,1.3f);
		CoinsTweens.MoveToPostion(1,false,1.3f);

		NextButton.MoveToPostion(1,false,2.0f);
		
	}
	
    /// <summary>
    /// Hides this screen, places the level map at local x -1000 and slides it to -211.9 over half a
    /// second, keeping its y and z.
    /// </summary>
    void loadLevelMap()
	{
		Constants.isGotHit = false;
		gameObject.SetActive (false);		
		Vector3 orgPos = LevelMap.transform.localPosition;
		LevelMap.transform.localPosition = new Vector3 (-1000, orgPos.y, orgPos.z);
		LevelMap.SetActive (true);
		LeanTween.moveLocalX (LevelMap, -211.9f, .5f);

	}
}
