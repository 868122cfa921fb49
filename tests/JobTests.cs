/*
 * Plays whole features end to end: menus, store, offers, tutorials, stages, powers, aiming,
 * firing, HUD markers, tweens, ads and billing. It uses the Game helpers, which tap scene objects
 * by path, hold keys and run frames. Checks read scene objects, PreferenceManager values, static
 * Constants counters and the engine's log lines. Game.Fresh in the constructor gives every test a
 * new player with no saved progress. Game.Stage marks both tutorials done and sets the IsEnemy1 to
 * IsEnemy7 keys before entering a level from the map. A few tests build bare components on new
 * GameObjects instead of loading a scene.
 */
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
        // With level 2 saved, level 2's button takes taps and level 1's does not.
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
        // A tenth of a second after the level is chosen, the stage scene has replaced the menu.
        Game.Run(0.1f);
        Assert.NotNull(Game.Find("Player"));
        Assert.Null(Game.Find("MainMenu"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StoreFromTheMenuBuysAndSelectsGunsAndClosesBackToTheMenu()
    {
        // The player starts with 400 coins. Gun 2 costs 150, leaving 250, and is selected at once.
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

        // Gun 3 costs more than the 250 left, so the tap neither unlocks it nor spends anything.
        Game.Tap("Store/btnNext", "onNextGun");
        Game.Tap("Store/btnGun", "onGunButton");
        Assert.False(PreferenceManager.getIsGunUnLocked(3));
        Assert.Equal(250, PreferenceManager.getPlayerCoins());
        Game.Tap("Store/btnPrev", "onPrevGun");
        Game.Tap("Store/btnPrev", "onPrevGun");
        // Back on gun 1, already owned, the tap only selects it.
        Game.Tap("Store/btnGun", "onGunButton");
        Assert.Equal(1, PreferenceManager.getSelectedGun());

        Game.Tap("Store/btnClose", "onClose");
        Assert.True(Game.Active("MainMenu"));
        Assert.False(Game.Active("Store"));
        Assert.Equal(Constants.Android_Scene.MENU, Constants.Current_Scene);
    }

    [Fact]
    public void SignInThenLeaderboardShowsTheLevelOfAWonStageAndAchievementsShow()
    {
        Game.Stage(4);
        // Winning stage 4 is what the leaderboard later reports as 4. After Next and Back, signing
        // in stores the login and hides its button.
        Methods.getHud().lvlComplete();
        Game.Tap("LevelComplete/btnContinue", "OnNext");
        Game.Run(3.5f);
        Game.Tap("TopBar/btnBack", "onBackPressed");
        Game.Run(0.1f);
        Game.Tap("MainMenu/btnSignIn", "OnLoginPressed");
        Assert.True(PreferenceManager.HasLogIn);
        Assert.False(Game.Active("MainMenu/btnSignIn"));
        Game.Tap("MainMenu/btnLeaderboard", "OnLeaderBoardPressed");
        // The board lists every score of the process, the newest last.
        Assert.Equal("Social:   YOUR_LEADERBOARD_ID: 4", Engine.Lines[Engine.Lines.Count - 1]);
        Game.Tap("MainMenu/btnAchievements", "OnAchievementsPressed");
        Assert.Contains(Engine.Lines, line => line.StartsWith("Social: achievements UI"));
    }

    [Fact]
    public void OneTimeOfferOffersCoinsWithoutEnoughAndSellsGunThreeAtTheFlooredPrice()
    {
        Game.Menus();
        // With no coins, Buy opens the coin panel and logs a coin offer for the 87 required, and
        // the gun stays locked.
        Assert.Equal("87", Game.Text("OneTimeOffer/txtDiscountedPrice"));
        Game.Tap("OneTimeOffer/btnBuy", "OnBuy");
        Assert.True(Game.Active("OneTimeOffer/CoinBuyPanel"));
        Assert.True(Game.Logged("Showing Coin Offer 100\t Required Were 87"));
        Assert.False(PreferenceManager.getIsGunUnLocked(3));

        Game.Tap("OneTimeOffer/btnClose", "OnClose");
        Assert.False(Game.Active("OneTimeOffer/CoinBuyPanel"));
        // With 100 coins the purchase goes through: 100 minus 87 leaves 13, and gun 3 is unlocked
        // and selected. Its store lock is checked with activeSelf because the store is not shown.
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
        // Yes on the warning keeps the offer open; only No closes it, leaving the menu scene
        // current.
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
        // The tutorial ends won, with the enemy score at 3/8. Every coin the player holds comes
        // from this result, and XP reaches 30.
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
        // Next unlocks level 2 on the map. Its tutorial then steps through the welcome, the
        // airstrike, the move tip, the crouch dialog and a final volley.
        Game.Tap("LevelComplete/btnContinue", "OnNext");
        Game.Run(4f);
        Assert.True(Game.Active("LevelMap"));
        Assert.Equal(2, PreferenceManager.getLevelNumber());
        Assert.True(Game.Get<Collider>("LevelMap/Level2").enabled);

        Game.Tap("LevelMap/Level2", "onLevelButton");
        Game.Run(2f);
        Game.Tap("Tutorial/Welcome/btnContinue", "OnWelcomeContinuePressed");
        Game.Run(12f);
        // Three enemies must be present before the airstrike step.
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
        // Fire stays held while frames run one at a time, up to 900, until the result screen
        // appears. The kill-shot bullet is sampled after every frame, so an activation that ends
        // before the result still counts.
        Engine.KeyDown(KeyCode.Z);
        bool killShot = false;
        for (int i = 0; i < 900 && !Game.Active("LevelComplete"); i++)
        {
            Engine.RunFrames(1, Engine.FrameTime);
            killShot |= Game.Find("Player/Camera/KillShotBullet").activeSelf;
        }
        Assert.True(killShot);
        // All four planned units die: three male and one female.
        Assert.Equal(3, Constants.kill_count_male);
        Assert.Equal(1, Constants.kill_count_Female);
        int cash = int.Parse(Game.Text("LevelComplete/CashText"));
        // Four kills at 5 or 6 each, plus (3 x 10 + 60) x 0.5 to 0.7 for the stage.
        Assert.InRange(Constants.killBonus, 20, 24);
        Assert.InRange(cash - Constants.killBonus, 45, 62);
        Assert.Equal(cash, PreferenceManager.getPlayerCash());
        // Coins are 2 for the stage plus one per headshot kill, and at least one kill was a
        // headshot. XP rises to 40.
        Assert.Equal(2 + Constants.totalCoinsByHeadShots, int.Parse(Game.Text("LevelComplete/CoinsText")));
        Assert.True(Constants.totalCoinsByHeadShots > 0);
        Assert.Equal(40, PreferenceManager.getXp());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LostStageRetriesWithEnergyAndGoesToTheMenuWithout()
    {
        // With health at 10, the stage's enemies end it within 40 s. Retry then costs 10 energy,
        // taking 100 to 90, and loads the stage again.
        PlayerPrefs.SetFloat("PlayerHealth", 10f);
        Game.Stage(4);
        Game.Run(40f);
        Assert.True(Constants.isGameOver);
        Assert.True(Game.Active("LevelComplete/btnRetry"));
        Assert.False(Game.Active("HUD/LowHealth"));
        Assert.Equal("0", Game.Text("LevelComplete/CoinsText"));
        Game.Tap("LevelComplete/btnRetry", "OnRetry");
        Game.Run(0.1f);
        Assert.Equal(90f, PreferenceManager.getEnergy(), 0);
        Assert.NotNull(Game.Find("Player"));

        Game.Run(2f);
        Game.Tap("Store/btnClose", "onClose");
        Game.Run(40f);
        // Energy is set to 5 between a pause and a resume. At 5, Retry logs the shortage and
        // returns to the main menu.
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
        // The laser, used 3 s in, kills one enemy within a second.
        Game.Tap("HUD/HudItems/btnLaser", "onLaserPressed");
        Game.Run(1f);
        Assert.Equal(1, Constants.total_kill);

        // Mines are laid at once and gone after 12 s, having made the second kill.
        Game.Tap("HUD/HudItems/btnMines", "onMinesPressed");
        Assert.NotNull(Object.FindObjectOfType<MineItemScript>());
        Game.Run(12f);
        Assert.Null(Object.FindObjectOfType<MineItemScript>());
        Assert.Equal(2, Constants.total_kill);

        // Every enemy still alive is counted, then one airstrike kills them all. A second
        // airstrike tap creates no explosion.
        int living = System.Array.FindAll(Object.FindObjectsOfType<EnemyScript>(), e => e.health > 0).Length;
        Assert.True(living > 0);
        Game.Tap("HUD/HudItems/btnAirstrike", "onAirstrikePressed");
        Game.Run(2f);
        Assert.Equal(2 + living, Constants.total_kill);
        Game.Tap("HUD/HudItems/btnAirstrike", "onAirstrikePressed");
        Assert.Empty(Object.FindObjectsOfType<Explosion>());

        // The first 30 damage only empties the 20 armor, and the second takes 30 health, so 70
        // shows. Health-up restores 100, and under the shield a further hit costs nothing.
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
        // Half a second to the right moves more than 1.5, two more seconds stay within 3 of the
        // start, and a second to the left brings it back under 0.5.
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
        // Each ZoomAim tap toggles the view: 0.5 s after the first it is 33 degrees, and after the
        // second it is 60 again.
        Game.Tap("Player/Camera", "ZoomAim");
        Game.Run(0.5f);
        Assert.Equal(33f, camera.fieldOfView, 1);
        Assert.Equal(MouseLook.ZoomState.ZoomIn, Game.Get<MouseLook>("Player/Camera").currentZoomState);
        Game.Tap("Player/Camera", "ZoomAim");
        Game.Run(0.5f);
        Assert.Equal(60f, camera.fieldOfView, 1);
    }

    [Fact]
    public void HoldingFireEmptiesTheClipThenReloadsAndFiresOn()
    {
        Game.Stage(4);
        ObraTiaGunScript gun = Game.Get<ObraTiaGunScript>("Player/Camera/Guns/Gun1");
        Engine.KeyDown(KeyCode.Z);
        // totalFires counts within the current clip, so holding fire stops it at exactly clipSize
        // before the reload.
        Game.RunUntil(() => Constants.totalFires >= gun.clipSize, 5f);
        Assert.Equal(gun.clipSize, Constants.totalFires);
        float waited = 0f;
        for (; waited < 5f && Constants.totalFires == gun.clipSize; waited += Engine.FrameTime)
        {
            Game.Run(Engine.FrameTime);
        }
        // The next shot is the new clip's first, after the reload time.
        Assert.Equal(1, Constants.totalFires);
        Assert.InRange(waited, gun.reloadTime, gun.reloadTime + 2 * gun.fireRate);

        // Taps fill the same clip; held fire after them reloads too.
        Engine.KeyUp(KeyCode.Z);
        for (int i = 0; i < 30 && Constants.totalFires < gun.clipSize; i++)
        {
            Game.Tap("Player/Camera", "OnTap");
            // Each tap waits one fire interval plus a frame, so every tap falls after the gun's
            // fire interval.
            Game.Run(gun.fireRate + Engine.FrameTime);
        }
        Assert.Equal(gun.clipSize, Constants.totalFires);
        // Held fire on a full clip reloads and fires the new clip's first shot within 3 s.
        Engine.KeyDown(KeyCode.Z);
        Game.RunUntil(() => Constants.totalFires == 1, 3f);
    }

    [Fact]
    public void FirstEnemyOfANewTypePausesOnItsPopUpWithTheArrowToItsSide()
    {
        Game.Stage(4);
        // The key is unset after Game.Stage set it, so the first zombie of that type counts as
        // new. The view is turned 30 degrees right before it comes.
        PlayerPrefs.SetInt("IsEnemy1", 0);
        Game.Turn(30f);
        Game.Run(2f);
        Assert.True(Game.Active("HUD/NewUnits"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Female Zombie", Game.Text("HUD/NewUnits/UnitName"));
        // Straight ahead of the start point, so left of where the player now aims.
        Assert.True(Game.Active("HUD/NewUnits/LeftArrow"));
        Assert.False(Game.Active("HUD/NewUnits/RightArrow"));
        // Yes resumes time, and 1.6 s later the pop-up is gone.
        Game.Tap("HUD/NewUnits/btnYes", "onYes");
        Assert.Equal(1f, Time.timeScale);
        Game.Run(1.6f);
        Assert.False(Game.Active("HUD/NewUnits"));
    }

    [Fact]
    public void SkullShowsOnTheSideOfAnEnemyOutOfViewAndHidesInView()
    {
        Game.Stage(4);
        Game.Run(2f);
        // The skull's scale shows its state. It is zero while the enemy is in view, mirrored at x
        // minus 290 when the enemy is off to the left, and normal at x 290 when it is off to the
        // right.
        Transform skull = Object.FindObjectOfType<SkullDistance>().transform;
        Assert.Equal(Vector3.zero, skull.localScale);
        Game.Turn(90f);
        Assert.Equal(new Vector3(-1f, 1f, 1f), skull.localScale);
        Assert.Equal(-290f, skull.localPosition.x);
        Game.Turn(-180f);
        Assert.Equal(Vector3.one, skull.localScale);
        Assert.Equal(290f, skull.localPosition.x);
        Game.Turn(90f);
        Assert.Equal(Vector3.zero, skull.localScale);
    }

    [Fact]
    public void ShotBarrelBlowsUpAndItsBlastKillsTheZombieWalkingPast()
    {
        Game.Stage(4);
        // 5.8 s in, a small turn left lines up the barrel as the zombie passes it. A 0.1 s burst
        // blows the barrel up, and its blast makes the first kill, a female one.
        Game.Run(5.8f);
        Game.Turn(-12f);
        Assert.Equal(0, Constants.total_kill);
        Game.Fire(0.1f);
        Assert.False(Game.Active("Barrel1"));
        Assert.Equal(1, Constants.kill_count_Female);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void GunAnimationCallsKickEachGunBackAndReturnIt()
    {
        // Built without a scene, with Gun2 starting at z 1.9 and the parent at minus 0.07119.
        GunAnimScript anim = new GameObject("Guns").AddComponent<GunAnimScript>();
        anim.Gun1Parent = new GameObject("Gun1");
        anim.Gun2Parent = new GameObject("Gun2");
        anim.Gun2Parent.transform.localPosition = new Vector3(0f, 0f, 1.9f);
        anim.transform.localPosition = new Vector3(0f, 0f, -0.07119f);
        anim.Gun1Call();
        anim.Gun2Call();
        anim.Gun4Call();
        // At 0.15 s Gun2 is kicked back to 1.85. By 0.35 s it is back at 1.9, while Gun1 sits at
        // minus 0.0377 and the parent at minus 0.07259. By 0.5 s Gun1 and the parent are back at 0
        // and minus 0.07119. Every value is checked to 4 decimals.
        Game.Run(0.15f);
        Assert.Equal(1.85f, anim.Gun2Parent.transform.localPosition.z, 4);
        Game.Run(0.2f);
        Assert.Equal(1.9f, anim.Gun2Parent.transform.localPosition.z, 4);
        Assert.Equal(-0.0377f, anim.Gun1Parent.transform.localPosition.z, 4);
        Assert.Equal(-0.07259f, anim.transform.localPosition.z, 4);
        Game.Run(0.15f);
        Assert.Equal(0f, anim.Gun1Parent.transform.localPosition.z, 4);
        Assert.Equal(-0.07119f, anim.transform.localPosition.z, 4);
    }

    [Fact]
    public void EachStageSwitchMovesToTheNextDayNightSettingWrapping()
    {
        Game.Stage(4);
        // Stage 4 starts at night, and the stage reached through Next shows day.
        Assert.True(Game.Active("DayNightCycle/Night"));
        Assert.False(Game.Active("DayNightCycle/Day"));
        Methods.getHud().lvlComplete();
        Game.Next();
        Assert.True(Game.Active("DayNightCycle/Day"));
        Assert.False(Game.Active("DayNightCycle/Night"));
    }

    [Fact]
    public void PositionTweenReachesItsTargetAfterItsTimeAndSwitchesOffWhenAsked()
    {
        AnimateTweenUsingPositionArray tween = new GameObject("Panel").AddComponent<AnimateTweenUsingPositionArray>();
        tween.positionTarget = new Vector3[] { Vector3.zero, new Vector3(0f, 600f, 0f) };
        // The tween targets index 1, at y 600. Halfway through, after 0.5 s plus half of its time,
        // it lies between the ends and is still on. 0.05 s after the rest of the time it sits at
        // 600 and is switched off.
        tween.MoveToPostion(1, true, 0.5f);
        Game.Run(0.5f + tween.time / 2f);
        Assert.InRange(tween.transform.localPosition.y, 1f, 599f);
        Assert.True(tween.gameObject.activeSelf);
        Game.Run(tween.time / 2f + 0.05f);
        Assert.Equal(600f, tween.transform.localPosition.y);
        Assert.False(tween.gameObject.activeSelf);
    }

    [Fact]
    public void ResultScreenShowsNoAdOnceAdsAreRemoved()
    {
        Game.Stage(4);
        Methods.getHud().lvlComplete();
        Game.Next();
        // Next after a result shows an ad. Once AdsRemoved is set, a second result and Next add no
        // further ShowAd line.
        Assert.True(Game.Logged("NORRELIATapdaqHandler: ShowAd"));
        PlayerPrefs.SetInt("AdsRemoved", 1);
        Methods.getHud().lvlComplete();
        Game.Tap("LevelComplete/btnContinue", "OnNext");
        Assert.Single(Engine.Lines.FindAll(line => line == "NORRELIATapdaqHandler: ShowAd"));
    }

    [Fact]
    public void UntouchableCountsAWonStageWithoutAHitAndNotOneWhereAnAttackLanded()
    {
        Game.Stage(4);
        Methods.getHud().lvlComplete();
        // A won stage without a hit counts one untouchable stage. The next stage runs until an
        // attack changes the armor, and winning it leaves the count at 1.
        Assert.Equal(1, PreferenceManager.getUntouchable());
        Game.Next();
        Game.RunUntil(() => Game.Text("HUD/HudItems/ArmorText") != "20", 30f);
        Assert.NotEqual("20", Game.Text("HUD/HudItems/ArmorText"));
        Methods.getHud().lvlComplete();
        Assert.Equal(1, PreferenceManager.getUntouchable());
    }

    [Fact]
    public void LevelThreeFromTheResultMapLoadsTheStageSceneAgain()
    {
        Game.Stage(2);
        GameObject player = Game.Find("Player");
        Methods.getHud().lvlComplete();
        Game.Next();
        Assert.Equal(3, PreferenceManager.getLevelNumber());
        // The reload destroyed the old player object, which Unity's object comparison then reports
        // as false, and a new one exists.
        Assert.False(player);
        Assert.NotNull(Game.Find("Player"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LevelUpPopUpShowsOnALevelUpAndOnYesSlidesItAwayAndOff()
    {
        // 100 XP makes this win a level-up to level 2. OK slides the pop-up to y 600 and switches
        // it off within a second.
        PreferenceManager.setXp(100);
        Game.Stage(4);
        Methods.getHud().lvlComplete();
        Assert.True(Game.Active("LevelComplete/LevelUp"));
        Assert.Equal("2", Game.Text("LevelComplete/LevelUp/LevelCount"));
        Game.Tap("LevelComplete/LevelUp/btnOk", "OnYes");
        Game.Run(1f);
        Assert.False(Game.Find("LevelComplete/LevelUp").activeSelf);
        Assert.Equal(600f, Game.Find("LevelComplete/LevelUp").transform.localPosition.y);
    }

    [Fact]
    public void ConsumeAsksBillingToConsumeTheTestPurchase()
    {
        Game.Menus();
        // The consume handler sits on the MainMenu object and logs a consume request for the test
        // purchase.
        Game.Tap("MainMenu", "OnConsume");
        Assert.True(Game.Logged("GoogleIAB: consumeProduct android.test.purchased"));
    }
}
