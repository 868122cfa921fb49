using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, each driven through the examples/Play scenes as a player would.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        Game.Fresh();
    }

    [Fact]
    public void MainMenuOpensTheLevelMapOnTheSavedLevelAndPlayLoadsTheStage()
    {
        PreferenceManager.setLevelNumber(2);
        Game.Menus();
        Game.Tap("MainMenu/btnPlay", "OnPlayButtonPressed");
        Assert.True(Game.Active("LevelMap"));
        Assert.False(Game.Get<Collider>("LevelMap/Level1").enabled);
        Assert.True(Game.Get<Collider>("LevelMap/Level2").enabled);
        Game.Tap("TopBar/btnBack", "onBackPressed");
        Assert.False(Game.Active("LevelMap"));

        Game.Tap("MainMenu/btnPlay", "OnPlayButtonPressed");
        Game.Tap("LevelMap/Level2", "onLevelButton");
        Game.Run(0.1f);
        Assert.NotNull(Game.Find("Player"));
        Assert.Null(Game.Find("MainMenu"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StoreFromTheMenuBuysAndSelectsGunsAndClosesBackToTheMenu()
    {
        PlayerPrefs.SetInt("Coins", 400);
        Game.Menus();
        Game.Tap("MainMenu/btnStore", "OnStoreButtonPressed");
        Assert.False(Game.Active("MainMenu"));
        Assert.True(Game.Active("Store/Lock2"));
        Game.Tap("Store/btnNext", "onNextGun");
        Game.Tap("Store/btnGun", "onGunButton");
        Assert.Equal(250, PreferenceManager.getPlayerCoins());
        Assert.True(PreferenceManager.getIsGunUnLocked(2));
        Assert.Equal(2, PreferenceManager.getSelectedGun());
        Assert.False(Game.Active("Store/Lock2"));

        Game.Tap("Store/btnNext", "onNextGun");
        Game.Tap("Store/btnGun", "onGunButton");
        Assert.False(PreferenceManager.getIsGunUnLocked(3));
        Assert.Equal(250, PreferenceManager.getPlayerCoins());
        Game.Tap("Store/btnPrev", "onPrevGun");
        Game.Tap("Store/btnPrev", "onPrevGun");
        Game.Tap("Store/btnGun", "onGunButton");
        Assert.Equal(1, PreferenceManager.getSelectedGun());

        Game.Tap("Store/btnClose", "onClose");
        Assert.True(Game.Active("MainMenu"));
        Assert.False(Game.Active("Store"));
        Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);
    }

    [Fact]
    public void SignInThenLeaderboardAndAchievementsShowWhatWasReported()
    {
        Game.Menus();
        Game.Tap("MainMenu/btnSignIn", "OnLoginPressed");
        Assert.True(PreferenceManager.HasLogIn);
        Assert.False(Game.Active("MainMenu/btnSignIn"));
        PlayServicesManager.SubmitScore(7, "YOUR_LEADERBOARD_ID");
        Game.Tap("MainMenu/btnLeaderboard", "OnLeaderBoardPressed");
        Assert.True(Game.Logged("Social:   YOUR_LEADERBOARD_ID: 7"));
        Game.Tap("MainMenu/btnAchievements", "OnAchievementsPressed");
        Assert.Contains(Engine.Lines, line => line.StartsWith("Social: achievements UI"));
    }

    [Fact]
    public void OneTimeOfferOffersCoinsWithoutEnoughAndSellsGunThreeAtTheFlooredPrice()
    {
        Game.Menus();
        Assert.Equal("87", Game.Text("OneTimeOffer/txtDiscountedPrice"));
        Game.Tap("OneTimeOffer/btnBuy", "OnBuy");
        Assert.True(Game.Active("OneTimeOffer/CoinBuyPanel"));
        Assert.True(Game.Logged("Showing Coin Offer 100\t Required Were 87"));
        Assert.False(PreferenceManager.getIsGunUnLocked(3));

        Game.Tap("OneTimeOffer/btnClose", "OnClose");
        Assert.False(Game.Active("OneTimeOffer/CoinBuyPanel"));
        PreferenceManager.incrementPlayerCoins(100);
        Game.Tap("OneTimeOffer/btnBuy", "OnBuy");
        Assert.Equal(13, PreferenceManager.getPlayerCoins());
        Assert.True(PreferenceManager.getIsGunUnLocked(3));
        Assert.Equal(3, PreferenceManager.getSelectedGun());
        Assert.False(Game.Find("Store/Lock3").activeSelf);
        Game.Tap("OneTimeOffer/BoughtDialog/btnContinue", "OnContinue");
        Assert.False(Game.Active("OneTimeOffer"));
    }

    [Fact]
    public void ClosingTheOfferAsksFirstAndOnlyNoClosesIt()
    {
        Game.Menus();
        Game.Tap("OneTimeOffer/btnClose", "OnClose");
        Game.Tap("OneTimeOffer/WarningDialog/btnYes", "OnCloseYes");
        Assert.True(Game.Active("OneTimeOffer"));
        Game.Tap("OneTimeOffer/btnClose", "OnClose");
        Game.Tap("OneTimeOffer/WarningDialog/btnNo", "OnCloseNo");
        Assert.False(Game.Active("OneTimeOffer"));
        Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);
    }

    [Fact]
    public void FiringTutorialRunsFromTheWelcomeToAWonResultScreen()
    {
        Game.FiringTutorial();
        Assert.True(PreferenceManager.getGameFiringTutorialShowin());
        Assert.True(Game.Active("LevelComplete"));
        Assert.True(Game.Active("LevelComplete/WinMedal"));
        Assert.Equal("3/8", Game.Text("LevelComplete/EnemyScoreText"));
        Assert.Equal(Game.Text("LevelComplete/CoinsText"), PreferenceManager.getPlayerCoins().ToString());
        Assert.Equal(30, PreferenceManager.getXp());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NextOpensTheMapOnLevelTwoAndTheAirstrikeTutorialRunsInTheSameScene()
    {
        Game.FiringTutorial();
        Game.Tap("LevelComplete/btnContinue", "OnNext");
        Game.Run(4f);
        Assert.True(Game.Active("LevelMap"));
        Assert.Equal(2, PreferenceManager.getLevelNumber());
        Assert.True(Game.Get<Collider>("LevelMap/Level2").enabled);

        Game.Tap("LevelMap/Level2", "onLevelButton");
        Game.Run(2f);
        Game.Tap("Tutorial/Welcome/btnContinue", "OnWelcomeContinuePressed");
        Game.Run(12f);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("enemy").Length);
        Game.Tap("HUD/HudItems/btnAirstrike", "onAirstrikePressed");
        Game.Run(6f);
        Assert.Equal("You can move", Game.Text("Tutorial/TipPanel/Msg"));
        Game.Move(-1f, 0.25f);
        Game.Move(1f, 0.25f);
        Game.Run(3f);
        Game.Tap("Tutorial/CrouchUpDialog/btnContinue", "OnCrouchUpContinuePressed");
        Game.Turn(-55f);
        Game.Fire(8f);
        Game.Run(4f);
        Game.Tap("Tutorial/CompleteDialog/btnContinue", "onTutorialContinuePressed");
        Game.Run(4f);
        Assert.True(PreferenceManager.getGameTutorialShowin());
        Assert.True(Game.Active("LevelComplete/WinMedal"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlainStageSpawnsThePlannedZombiesAndPaysForTheKillsOnTheResultScreen()
    {
        Game.Stage(4);
        Assert.Equal(4, LMC.g_enemyUnitsRemaining);
        Engine.KeyDown(KeyCode.Z);
        bool killShot = false;
        for (int i = 0; i < 900 && !Game.Active("LevelComplete"); i++)
        {
            Engine.RunFrames(1, Engine.FrameTime);
            killShot |= Game.Find("Player/Camera/KillShotBullet").activeSelf;
        }
        Assert.True(killShot);
        Assert.Equal(3, Constants.kill_count_male);
        Assert.Equal(1, Constants.kill_count_Female);
        int cash = int.Parse(Game.Text("LevelComplete/CashText"));
        Assert.True(cash > 0);
        Assert.Equal(cash, PreferenceManager.getPlayerCash());
        Assert.Equal(2 + Constants.totalCoinsByHeadShots, int.Parse(Game.Text("LevelComplete/CoinsText")));
        Assert.True(Constants.totalCoinsByHeadShots > 0);
        Assert.Equal(40, PreferenceManager.getXp());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LostStageRetriesWithEnergyAndGoesToTheMenuWithout()
    {
        PlayerPrefs.SetFloat("PlayerHealth", 10f);
        Game.Stage(4);
        Game.Run(40f);
        Assert.True(Constants.isGameOver);
        Assert.True(Game.Active("LevelComplete/btnRetry"));
        Assert.Equal("0", Game.Text("LevelComplete/CoinsText"));
        Game.Tap("LevelComplete/btnRetry", "OnRetry");
        Game.Run(0.1f);
        Assert.Equal(90f, PreferenceManager.getEnergy(), 0);
        Assert.NotNull(Game.Find("Player"));

        Game.Run(2f);
        Game.Tap("Store/btnClose", "onClose");
        Game.Run(40f);
        Engine.ApplicationPause(true);
        PreferenceManager.setEnergy(5f);
        Engine.ApplicationPause(false);
        Game.Tap("LevelComplete/btnRetry", "OnRetry");
        Game.Run(0.1f);
        Assert.True(Game.Logged("Not Enough Energy"));
        Assert.NotNull(Game.Find("MainMenu"));
    }

    [Fact]
    public void EachPowerWorksOnceAStage()
    {
        Game.Stage(5);
        Game.Run(3f);
        Game.Tap("HUD/HudItems/btnLaser", "onLaserPressed");
        Game.Run(1f);
        Assert.Equal(1, Constants.total_kill);

        Game.Tap("HUD/HudItems/btnMines", "onMinesPressed");
        Assert.NotNull(Object.FindObjectOfType<MineItemScript>());
        Game.Run(12f);
        Assert.Null(Object.FindObjectOfType<MineItemScript>());
        Assert.Equal(2, Constants.total_kill);

        int living = System.Array.FindAll(Object.FindObjectsOfType<EnemyScript>(), e => e.health > 0).Length;
        Assert.True(living > 0);
        Game.Tap("HUD/HudItems/btnAirstrike", "onAirstrikePressed");
        Game.Run(2f);
        Assert.Equal(2 + living, Constants.total_kill);
        Game.Tap("HUD/HudItems/btnAirstrike", "onAirstrikePressed");
        Assert.Empty(Object.FindObjectsOfType<Explosion>());

        Game.Player.setDamage(30f, LMC.UnitId.Soldier);
        Game.Player.setDamage(30f, LMC.UnitId.Soldier);
        Assert.Equal("70", Game.Text("HUD/HudItems/HealthText"));
        Game.Tap("HUD/HudItems/btnHealthUp", "onHealthUpPressed");
        Assert.Equal("100", Game.Text("HUD/HudItems/HealthText"));
        Game.Tap("HUD/HudItems/btnInVul", "onInVulPressed");
        Game.Player.setDamage(30f, LMC.UnitId.Soldier);
        Assert.Equal(100f, Game.Player.getHealth());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void JoystickMovesThePlayerSidewaysWithinItsLimit()
    {
        Game.Stage(4);
        Vector3 start = Game.Player.transform.position;
        Game.Move(1f, 0.5f);
        Assert.True(Game.Player.transform.position.x > start.x + 1.5f);
        Game.Move(1f, 2f);
        Assert.True(Game.Player.transform.position.x < start.x + 3f);
        Game.Move(-1f, 1f);
        Assert.True(Game.Player.transform.position.x < start.x + 0.5f);
    }

    [Fact]
    public void ZoomAimNarrowsTheViewAndTheSecondTapWidensIt()
    {
        Game.Stage(4);
        Camera camera = Game.Get<Camera>("Player/Camera");
        Game.Tap("Player/Camera", "ZoomAim");
        Game.Run(0.5f);
        Assert.Equal(33f, camera.fieldOfView, 1);
        Assert.Equal(MouseLook.ZoomState.ZoomIn, Game.Get<MouseLook>("Player/Camera").currentZoomState);
        Game.Tap("Player/Camera", "ZoomAim");
        Game.Run(0.5f);
        Assert.Equal(60f, camera.fieldOfView, 1);
    }
}
