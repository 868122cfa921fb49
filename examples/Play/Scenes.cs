/*
 * Builds each scene by creating GameObjects and wiring the game's components to each other through
 * their fields, the way a saved scene would. Register hands BuildMenus and BuildStage to Engine
 * under their scene names. Each builder makes its objects through small helpers, such as Make,
 * Screen, Placeholder, Prefab, Button and Tween, which fix where an object stands and whether it
 * starts active. A component that another takes as an argument is built first, and links that
 * point back to it are set afterwards.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using TouchControlsKit.SpriteRender;

/// <summary>
/// Builds the game's two scenes in code, as their scene files would: "Menus" (main menu, level map,
/// store, top bar, one-time offer) and "LoadingScene" (the stage: player, camera and guns, HUD,
/// tutorial, two start points with their spawners, result screen and in-game level map). Objects
/// that only hold art are blank placeholders. Screens stand at y = 1000, away from the stage, so no
/// shot or trigger reaches them. Prefabs are inactive roots that the pools clone.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Screen puts each root here. Make sets every child to local zero, so a screen's children
    /// stand at y 1000 as well unless they are moved.
    /// </summary>
    const float UI_HEIGHT = 1000f;

    /// <summary>
    /// Each builder runs when Engine loads the scene of that name; Program.Main loads "Menus".
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Menus", BuildMenus);
        Engine.RegisterScene("LoadingScene", BuildStage);
    }

    static void BuildMenus()
    {
        // Both builders make their own EnergyHandler, so each scene has one.
        Make("EnergyHandler").AddComponent<EnergyHandler>();
        // The top bar comes first because the store and the level map take it. The map gets null
        // for the result screen, because this scene has none.
        TopBarScript topBar = BuildTopBar();
        StoreScript store = BuildStore(topBar);
        store.gameObject.SetActive(false);
        LevelSelection levelMap = BuildLevelMap(topBar, store, null);

        MainMenu menu = Screen("MainMenu").AddComponent<MainMenu>();
        menu.StorePrefab = store.gameObject;
        menu.SigIn_Btn = Button("btnSignIn", menu.transform);
        menu.btnPlay = Button("btnPlay", menu.transform);
        // These buttons are kept only as named children with colliders; nothing here holds a
        // reference to them.
        Button("btnStore", menu.transform);
        Button("btnLeaderboard", menu.transform);
        Button("btnAchievements", menu.transform);
        menu.levelMap = levelMap.gameObject;
        menu.topBar = topBar;
        menu.BootomBar = Tween(Make("BottomBar", menu.transform));
        menu.uiCamera = Placeholder("UICamera", menu.transform);

        // These back links wait until the menu, store and map exist, since the top bar was built
        // before all three.
        topBar.MainMenu = menu.gameObject;
        topBar.storeScript = store;
        topBar.levelMap = levelMap.gameObject;

        OneTimeScript offer = Screen("OneTimeOffer").AddComponent<OneTimeScript>();
        // One gun object per entry of STATCONSTANTS.gunCoinPrice, named Gun1 to GunN. BuildStore
        // sizes its locks from the same table.
        GameObject[] guns = new GameObject[STATCONSTANTS.gunCoinPrice.Length];
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i] = Make("Gun" + (i + 1), offer.transform);
        }
        // These offer fields are not all public, so they go through Set, which matches them by
        // name.
        Set(offer, "Guns", guns);
        Set(offer, "txtDamage", Text("txtDamage", offer.transform));
        Set(offer, "txtDiscountPercent", Text("txtDiscountPercent", offer.transform));
        Set(offer, "txtOriginalPrice", Text("txtOriginalPrice", offer.transform));
        Set(offer, "txtDiscountedPrice", Text("txtDiscountedPrice", offer.transform));
        // The dialogs are inactive, so their buttons report inactive in the hierarchy until a
        // dialog is shown.
        GameObject bought = Placeholder("BoughtDialog", offer.transform);
        Button("btnContinue", bought.transform);
        GameObject warning = Placeholder("WarningDialog", offer.transform);
        Button("btnYes", warning.transform);
        Button("btnNo", warning.transform);
        Set(offer, "boughtDialog", bought);
        Set(offer, "warningDialog", warning);
        Set(offer, "CoinBuyPanel", Placeholder("CoinBuyPanel", offer.transform));
        Button("btnBuy", offer.transform);
        Button("btnClose", offer.transform);
        offer.topBar = topBar;
    }

    /// <summary>
    /// Order matters here. The HUD exists before the player, which takes it; BuildHud runs after
    /// the player because it reaches the player's MouseLook; BuildHud's airstrike explosion is
    /// needed by the barrels; and the tutorial needs the first spawner.
    /// </summary>
    static void BuildStage()
    {
        Make("EnergyHandler").AddComponent<EnergyHandler>();

        PoolHandler pools = Make("PoolHandler").AddComponent<PoolHandler>();
        pools.rocketPrefab = Prefab("Rocket").AddComponent<EnemyRocketScript>();
        // Setting tag on a component sets the tag of its GameObject.
        pools.rocketPrefab.tag = "Rocket";
        pools.fireEffectPrefab = Prefab("FireEffect").AddComponent<FireEffectParticleScript>();
        pools.fireEffectPrefab.particles = pools.fireEffectPrefab.gameObject.AddComponent<ParticleSystem>();

        tk2dFadingScript fade = Screen("Fade").AddComponent<tk2dFadingScript>();
        fade.cover = Placeholder("Cover", fade.transform).AddComponent<tk2dSprite>();

        DayNightCycle dayNight = Make("DayNightCycle").AddComponent<DayNightCycle>();
        // Index 0, Day, starts active; index 1, Night, is an inactive placeholder.
        dayNight.settings = new GameObject[] { Make("Day", dayNight.transform), Placeholder("Night", dayNight.transform) };

        HudScript hud = Screen("HUD").AddComponent<HudScript>();
        hud.tag = "Hud";
        PlayerScript player = BuildPlayer(hud, fade);
        BuildHud(hud, player);

        // The stage gets its own top bar and store, both hidden, linked to each other and to the
        // HUD.
        TopBarScript topBar = BuildTopBar();
        topBar.gameObject.SetActive(false);
        StoreScript store = BuildStore(topBar);
        store.gameObject.SetActive(false);
        topBar.storeScript = store;
        hud.store = store;

        // The result screen comes before the level map because the map takes it; the map is then
        // linked back to both the result screen and the top bar.
        LevelCompleteFailScript result = BuildResultScreen(hud, player, topBar);
        hud.levelComplete = result;
        topBar.levelComplete = result.gameObject;
        LevelSelection levelMap = BuildLevelMap(topBar, store, result.gameObject);
        result.LevelMap = levelMap.gameObject;
        topBar.levelMap = levelMap.gameObject;

        LevelSwitchHandler switcher = Make("LevelSwitchHandler").AddComponent<LevelSwitchHandler>();
        switcher.player = player;
        switcher.hud = hud;
        switcher.dayNightCycle = dayNight;
        // An empty array, not null, so code that loops over the barricades finds none.
        switcher.Barricade = new BarricadeScript[0];
        switcher.Barrels = new BarrelScript[2];
        switcher.levelStartingPositions = new Transform[2];
        switcher.levelSpawnManagers = new EnemySpawnManager[2];
        // The two start points stand 40 apart on x: Start1 at (0, 0, 0) and Start2 at (40, 0, 0).
        // Pass 0 fills levelSpawnManagers[0] before pass 1 passes it to the second spawner to
        // share its prefabs.
        for (int i = 0; i < 2; i++)
        {
            GameObject start = Make("Start" + (i + 1));
            start.transform.position = new Vector3(40f * i, 0f, 0f);
            switcher.levelStartingPositions[i] = start.transform;
            switcher.levelSpawnManagers[i] = BuildSpawner("SpawnManager" + (i + 1), start.transform.position, i == 0 ? null : switcher.levelSpawnManagers[0]);
            switcher.Barrels[i] = BuildBarrel("Barrel" + (i + 1), start.transform.position, hud.airstrikeExplosionPrefab);
        }
        hud.switchHandler = switcher;
        // The tutorial is built last: it reads buttons out of HudItems and works with the first
        // start point's spawner.
        switcher.Tutorial = BuildTutorial(hud, player, switcher.levelSpawnManagers[0]);
    }

    /// <summary>
    /// A barrel 12 degrees left of the start point's line of fire, 12 ahead and 2.55 beside the
    /// zombies' path, so that its blast reaches a zombie walking past it. Its collider stands 2 high,
    /// so a level shot from eye height meets it.
    /// </summary>
    static BarrelScript BuildBarrel(string name, Vector3 origin, Explosion explosion)
    {
        GameObject go = Make(name);
        go.tag = "Barrel";
        // For Start2 at (40, 0, 0), the barrel stands at (37.45, 0, 12).
        go.transform.position = origin + new Vector3(-2.55f, 0f, 12f);
        // Lifting the center by 1 puts the bottom of the capsule on the ground, for a capsule of
        // Unity's default height.
        go.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
        BarrelScript barrel = go.AddComponent<BarrelScript>();
        barrel.explosionPrefab = explosion;
        return barrel;
    }

    static PlayerScript BuildPlayer(HudScript hud, tk2dFadingScript fade)
    {
        GameObject go = Make("Player");
        go.tag = "Player";
        // The player moves on the nav mesh through this agent.
        go.AddComponent<NavMeshAgent>();
        PlayerScript player = go.AddComponent<PlayerScript>();
        player.hudScript = hud;
        player.fadeScript = fade;
        player.movementLimit = 3f;
        player.deathSound = Sound(go);
        player.heartBeatSound = Sound(go);
        player.completeSound = Sound(go);
        player.shield = Make("Shield", go.transform);
        // The shield object exists from the start but at zero scale.
        player.shield.transform.localScale = Vector3.zero;

        GameObject cameraObject = Make("Camera", go.transform);
        cameraObject.tag = "MainCamera";
        // The camera stands at eye height 1.75, the same height as the heads on the zombie
        // prefabs.
        cameraObject.transform.localPosition = new Vector3(0f, 1.75f, 0f);
        cameraObject.AddComponent<AudioListener>();
        MouseLook look = cameraObject.AddComponent<MouseLook>();
        look._cam = cameraObject.AddComponent<Camera>();
        look.Player = go;
        look.bulletCastPoint = Make("BulletCastPoint", cameraObject.transform).transform;
        look.bulletPrefab = Prefab("Bullet").AddComponent<Bullet>();
        look.bulletPrefab.explosionPrefab = Explosion("Explosion", 1f);
        look.BloodSplat = Placeholder("BloodSplat", cameraObject.transform);
        look.killShotBullet = Placeholder("KillShotBullet", cameraObject.transform);
        look.flare = Placeholder("Flare", cameraObject.transform);
        look.shellSound = Sound(cameraObject);
        look.reloadSound = Sound(cameraObject);
        look.GunParent = Make("Guns", cameraObject.transform);
        look.GunParent.transform.localPosition = new Vector3(0f, 0.05f, 0f);
        // One gun per entry of STATCONSTANTS.gunAttack, each an inactive placeholder. Gun1 fires
        // every 0.25 s with a clip of 12, and Gun5 fires every 0.21 s with a clip of 20.
        look.obratia_NewGuns = new ObraTiaGunScript[STATCONSTANTS.gunAttack.Length];
        for (int i = 0; i < look.obratia_NewGuns.Length; i++)
        {
            ObraTiaGunScript gun = Placeholder("Gun" + (i + 1), look.GunParent.transform).AddComponent<ObraTiaGunScript>();
            gun.Muzzle = Placeholder("Muzzle", gun.transform);
            gun.damage = STATCONSTANTS.gunAttack[i];
            gun.fireRate = 0.25f - i * 0.01f;
            gun.clipSize = 12 + 2 * i;
            gun.reloadTime = 1.5f;
            gun.fireSound = Sound(gun.gameObject);
            gun.reloadSound = Sound(gun.gameObject);
            look.obratia_NewGuns[i] = gun;
        }
        player.controlScript = look;
        player.guns = look.GunParent;
        return player;
    }

    static void BuildHud(HudScript hud, PlayerScript player)
    {
        Transform t = hud.transform;
        hud.player = player;
        hud.hudItems = Placeholder("HudItems", t);
        Transform items = hud.hudItems.transform;
        MouseLook look = player.controlScript;
        look.FireButton = Button("btnFire", items).AddComponent<tk2dSprite>();
        // BuildTutorial later finds these buttons by name under HudItems, so a rename here has to
        // be made there too.
        foreach (string name in new string[] { "btnAirstrike", "btnInVul", "btnHealthUp", "btnMines", "btnLaser", "courchBtn", "btnPause", "btnResume" })
        {
            Button(name, items);
        }
        GameObject joystick = Make("Joystick", items);
        joystick.AddComponent<JoystickSpriteRenderer>();
        // The joystick's renderer comes first in jsRend and the touchpad's second.
        look.jsRend = new SpriteRenderer[] { joystick.AddComponent<SpriteRenderer>(), Make("Touchpad", items).AddComponent<SpriteRenderer>() };
        hud.unitsText = Text("UnitsText", items);
        hud.healthText = Text("HealthText", items);
        hud.armorText = Text("ArmorText", items);
        hud.aim = Placeholder("Aim", t);
        hud.TutorialPanel = Placeholder("TutorialPanel", t);
        hud.hudCamera = Make("HudCamera", t);
        hud.headShotBanner = Placeholder("HeadShot", t);
        hud.distanceShotBanner = Placeholder("DistanceShot", t);

        hud.unitDirection = Make("UnitDirection", t).AddComponent<UnitDirectionScript>();
        hud.unitDirection.skullPrefab = Prefab("Skull").AddComponent<SkullDistance>();
        hud.unitDirection.skullPrefab.skull = hud.unitDirection.skullPrefab.gameObject.AddComponent<tk2dSprite>();

        NewUnitsScript newUnits = Placeholder("NewUnits", t).AddComponent<NewUnitsScript>();
        newUnits.newUnitName = Text("UnitName", newUnits.transform);
        newUnits.cam = Make("Panel", newUnits.transform);
        newUnits.leftArrow = Placeholder("LeftArrow", newUnits.transform);
        newUnits.rightArrow = Placeholder("RightArrow", newUnits.transform);
        Button("btnYes", newUnits.transform);
        hud.newUnitPopup = newUnits;

        // Airstrike and laser blasts reach 3 units, while a bullet's explosion reaches 1.
        hud.airstrikeExplosionPrefab = Explosion("A_Explosion", 3f);
        hud.laserExplosionPrefab = Explosion("P_Explosion", 3f);
        hud.minePrefab = Prefab("Mine").AddComponent<MineItemScript>();
        hud.minePrefab.Damage = 100f;
        // A mine's trigger sphere reaches 1.5 units.
        Trigger(hud.minePrefab.gameObject, 1.5f);

        player.HUDItems = hud.hudItems;
        player.BloodSplat = Placeholder("LowHealth", t);
        player.TotalUnitsDialogue = Placeholder("TotalUnits", t);
        player.hitSprite = Placeholder("HitSprite", t).AddComponent<tk2dSprite>();
        player.hitEffects = new GameObject[] { Placeholder("Hit1", t), Placeholder("Hit2", t), Placeholder("Hit3", t) };
    }

    static TopBarScript BuildTopBar()
    {
        TopBarScript topBar = Screen("TopBar").AddComponent<TopBarScript>();
        Tween(topBar.gameObject);
        Transform t = topBar.transform;
        topBar.btnBack = Button("btnBack", t);
        // The back button starts hidden.
        topBar.btnBack.SetActive(false);
        topBar.cashText = Text("CashText", t);
        topBar.coinsText = Text("CoinsText", t);
        topBar.energyText = Text("EnergyText", t);
        topBar.energyTimeText = Text("EnergyTimeText", t);
        topBar.xpLevelText = Text("XpLevelText", t);
        topBar.energyBar = Make("EnergyBar", t).transform;
        return topBar;
    }

    static StoreScript BuildStore(TopBarScript topBar)
    {
        StoreScript store = Screen("Store").AddComponent<StoreScript>();
        store.topBar = topBar;
        // One lock per gun price, named Lock1 to LockN, to match the offer's guns.
        store.Locks = new GameObject[STATCONSTANTS.gunCoinPrice.Length];
        for (int i = 0; i < store.Locks.Length; i++)
        {
            store.Locks[i] = Make("Lock" + (i + 1), store.transform);
        }
        store.gunText = Text("GunText", store.transform);
        foreach (string name in new string[] { "btnNext", "btnPrev", "btnGun", "btnClose" })
        {
            Button(name, store.transform);
        }
        return store;
    }

    static LevelSelection BuildLevelMap(TopBarScript topBar, StoreScript store, GameObject resultScreen)
    {
        LevelSelection map = Screen("LevelMap").AddComponent<LevelSelection>();
        map.gameObject.SetActive(false);
        // Level1 to Level15 stand 20 apart on x inside the map, from local 0 to local 280.
        map.levels = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            map.levels[i] = Button("Level" + (i + 1), map.transform);
            map.levels[i].AddComponent<tk2dSprite>();
            map.levels[i].transform.localPosition = new Vector3(20f * i, 0f, 0f);
        }
        map.tweenTime = 0.5f;
        map.levelCompletefail = resultScreen;
        map.Dot = Placeholder("Dot", map.transform);
        map.topBar = topBar;
        // Tween records the map's local position at this point, (0, 1000, 0). Moving the level
        // buttons does not change it.
        map.tweenObject = Tween(map.gameObject);
        map.store = store;
        return map;
    }

    static LevelCompleteFailScript BuildResultScreen(HudScript hud, PlayerScript player, TopBarScript topBar)
    {
        LevelCompleteFailScript result = Screen("LevelComplete").AddComponent<LevelCompleteFailScript>();
        result.gameObject.SetActive(false);
        Transform t = result.transform;
        result.hud = hud;
        result.player = player;
        result.topBar = topBar;
        result.failSound = Sound(result.gameObject);
        result.completeSound = Sound(result.gameObject);
        result.Title = Text("Title", t);
        result.CashText = Text("CashText", t);
        result.CoinsText = Text("CoinsText", t);
        result.PlayerHealthText = Text("PlayerHealthText", t);
        result.EnemyScoreText = Text("EnemyScoreText", t);
        result.TankScoreText = Text("TankScoreText", t);
        result.HelicopterScoreText = Text("HelicopterScoreText", t);
        result.planeScoreText = Text("PlaneScoreText", t);
        result.BossSocreText = Text("BossScoreText", t);
        result.JeepScoreText = Text("JeepScoreText", t);
        result.WinText = Text("WinText", t);
        result.FailText = Text("FailText", t);
        // The screen starts in its win layout: the fail text and retry button are hidden, and the
        // continue button is shown.
        result.FailText.gameObject.SetActive(false);
        result.btnRetry = Button("btnRetry", t);
        result.btnRetry.SetActive(false);
        result.btnContinue = Button("btnContinue", t);
        result.RetryButton = Tween(result.btnRetry);
        result.NextButton = Tween(result.btnContinue);
        result.CashTween = Tween(result.CashText.gameObject);
        result.CoinsTweens = Tween(result.CoinsText.gameObject);
        // Only four stats are tweened, in this order: enemy, jeep, helicopter and boss. The tank
        // and plane texts have no tween.
        result.EnemiesStats = new AnimateTweenUsingPositionArray[]
        {
            Tween(result.EnemyScoreText.gameObject), Tween(result.JeepScoreText.gameObject),
            Tween(result.HelicopterScoreText.gameObject), Tween(result.BossSocreText.gameObject)
        };
        result.winMedal = Placeholder("WinMedal", t);
        result.failMedal = Placeholder("FailMedal", t);
        GameObject levelUp = Placeholder("LevelUp", t);
        Tween(levelUp);
        levelUp.AddComponent<LevelUpScript>();
        Button("btnOk", levelUp.transform);
        result.levelUpScreen = levelUp;
        result.txtLevelCount = Text("LevelCount", levelUp.transform);

        // The rate-us screen is a separate root, not a child of the result screen, so hiding the
        // result screen does not hide it.
        RateUsScript rateUs = Screen("RateUs").AddComponent<RateUsScript>();
        rateUs.gameObject.SetActive(false);
        Button("btnRate", rateUs.transform);
        Button("btnLater", rateUs.transform);
        result.rateUs = rateUs;
        return result;
    }

    static TutorialScript BuildTutorial(HudScript hud, PlayerScript player, EnemySpawnManager spawner)
    {
        TutorialScript tutorial = Screen("Tutorial").AddComponent<TutorialScript>();
        Transform t = tutorial.transform;
        // Both tutorial fields point to the same HUD.
        tutorial.HUD = tutorial.hud = hud;
        tutorial.player = player;
        tutorial.ML = player.controlScript;
        tutorial.spawnManager = spawner;
        tutorial.TutorialDialog = Tween(Make("TipPanel", t));
        tutorial.TutorialMsg = Text("Msg", tutorial.TutorialDialog.transform);
        tutorial.TutorialMsg1 = Text("Msg1", tutorial.TutorialDialog.transform);
        tutorial.TutorialMsg2 = Text("Msg2", tutorial.TutorialDialog.transform);
        tutorial.bg = Placeholder("Background", t);
        tutorial.welcomeDialog = Dialog("Welcome", t);
        tutorial.moveDialog = Dialog("MoveDialog", t);
        tutorial.fireDialogue = Dialog("FireDialog", t);
        tutorial.airstrikeDialog = Dialog("AirstrikeDialog", t);
        tutorial.crouchDialogue = Dialog("CrouchDialog", t);
        tutorial.crouchUpDialogue = Dialog("CrouchUpDialog", t);
        tutorial.tutorialCompleteDialog = Dialog("CompleteDialog", t);
        tutorial.instructionDialogue = Dialog("InstructionDialog", t);
        tutorial.moveLeftDialog = Dialog("MoveLeftDialog", t);
        tutorial.airstrikeArrow = Placeholder("AirstrikeArrow", t);
        tutorial.crouchArrow = Placeholder("CrouchArrow", t);
        tutorial.instructionArrow = Placeholder("InstructionArrow", t);
        tutorial.FireArrow = Placeholder("FireArrow", t);
        tutorial.SwipeArrow = Placeholder("SwipeArrow", t);
        tutorial.moveArrows = Placeholder("MoveArrows", t);
        Transform items = hud.hudItems.transform;
        // Transform.Find returns null for a missing name, and reading .gameObject from it then
        // throws. These names must match those given in BuildHud.
        tutorial.btnAirstrike = items.Find("btnAirstrike").gameObject;
        tutorial.btnInVul = items.Find("btnInVul").gameObject;
        tutorial.btnMines = items.Find("btnMines").gameObject;
        tutorial.btnLaser = items.Find("btnLaser").gameObject;
        tutorial.btnFire = items.Find("btnFire").gameObject;
        tutorial.btnHealthUp = items.Find("btnHealthUp").gameObject;
        tutorial.courchBtn = items.Find("courchBtn").gameObject;
        tutorial.moveJs = items.Find("Joystick").GetComponent<JoystickSpriteRenderer>();
        return tutorial;
    }

    /// <summary>
    /// A spawner for the start point at origin, facing +z: its spawn points stand straight ahead,
    /// and tutorial point 0 stands to the right, 55 degrees round. The first spawner gets the enemy
    /// prefabs; the others share them.
    /// </summary>
    static EnemySpawnManager BuildSpawner(string name, Vector3 origin, EnemySpawnManager first)
    {
        GameObject go = Make(name);
        go.tag = "SpawnManager";
        go.SetActive(false);
        go.transform.position = origin;
        EnemySpawnManager spawner = go.AddComponent<EnemySpawnManager>();
        // Tutorial0 lies at sqrt(12.3² + 8.6²) ≈ 15.0, the same distance as Tutorial1 straight
        // ahead. The other tutorial points stand 15, 18 and 21 ahead.
        spawner.tutorialPoints = new Transform[]
        {
            Point("Tutorial0", go.transform, new Vector3(12.3f, 0f, 8.6f)), Point("Tutorial1", go.transform, new Vector3(0f, 0f, 15f)),
            Point("Tutorial2", go.transform, new Vector3(0f, 0f, 18f)), Point("Tutorial3", go.transform, new Vector3(0f, 0f, 21f))
        };
        spawner.SpawnPointParent = Make("SpawnPoints", go.transform);
        // Four foot spawn points at 20, 23, 26 and 29 ahead; vehicles spawn farther out, with the
        // helicopter 55 up and the plane 20 up.
        for (int i = 0; i < 4; i++)
        {
            Point("Point" + i, spawner.SpawnPointParent.transform, new Vector3(0f, 0f, 20f + 3f * i));
        }
        spawner.TankSpawnPointParent = Make("TankPoints", go.transform);
        Point("Point0", spawner.TankSpawnPointParent.transform, new Vector3(0f, 0f, 40f));
        spawner.CopterSpawnPointParent = Make("CopterPoints", go.transform);
        Point("Point0", spawner.CopterSpawnPointParent.transform, new Vector3(0f, 55f, 90f));
        spawner.PlaneSpawnPointParent = Make("PlanePoints", go.transform);
        Point("Point0", spawner.PlaneSpawnPointParent.transform, new Vector3(0f, 20f, 150f));
        // Spawners start inactive.
        spawner.levelCompleteOrBossShowDelay = 2f;
        if (first == null)
        {
            AddEnemyPrefabs(spawner);
        }
        else
        {
            // The second spawner reuses the first one's prefab objects rather than copying them.
            spawner.simpleSoldierPrefab = first.simpleSoldierPrefab;
            spawner.commandoPrefab = first.commandoPrefab;
            spawner.enemyMgJeepPrefab = first.enemyMgJeepPrefab;
            spawner.enemyRocktJeepPrefab = first.enemyRocktJeepPrefab;
            spawner.tankPrefab = first.tankPrefab;
            spawner.helicopterPrefab = first.helicopterPrefab;
            spawner.enemyPlanePrefab = first.enemyPlanePrefab;
            spawner.enemyBossPrefab = first.enemyBossPrefab;
        }
        return spawner;
    }

    /// <summary>
    /// Makes the enemy prefabs, each with what its scripts use, and hands them to the spawner.
    /// </summary>
    static void AddEnemyPrefabs(EnemySpawnManager spawner)
    {
        // Soldier, Commando and FatZombie are made through Zombie, so they walk and have a head
        // collider. Each sets model to the same object as its health script's renderObject.
        EnemySoldierScript soldier = Zombie<EnemySoldierScript>("Soldier");
        soldier.gunObject = Make("Gun", soldier.transform);
        soldier.HeadArea = Make("HeadArea", soldier.transform);
        soldier.arrow = Placeholder("Arrow", soldier.transform);
        soldier.model = soldier.healthScript.renderObject;
        spawner.simpleSoldierPrefab = soldier;

        EnemyCommandoScript commando = Zombie<EnemyCommandoScript>("Commando");
        commando.gunObject = Make("Gun", commando.transform);
        commando.HeadArea = Make("HeadArea", commando.transform);
        commando.arrow = Placeholder("Arrow", commando.transform);
        commando.model = commando.healthScript.renderObject;
        commando.fireSound = Sound(commando.gameObject);
        spawner.commandoPrefab = commando;

        EnemyMGJeepScript fat = Zombie<EnemyMGJeepScript>("FatZombie");
        fat.gunObject = Make("Gun", fat.transform);
        fat.HeadArea = Make("HeadArea", fat.transform);
        fat.arrow = Placeholder("Arrow", fat.transform);
        fat.model = fat.healthScript.renderObject;
        fat.fireDamage = 12f;
        spawner.enemyMgJeepPrefab = fat;

        // Vehicles and the boss use a wider collider, 1.5 in radius and 3 high. The helicopter and
        // the plane pass false, so they get no NavMeshAgent.
        EnemyRocketJeepScript rocketJeep = Enemy<EnemyRocketJeepScript>("RocketJeep", true, 1.5f, 3f);
        rocketJeep.particles = Placeholder("Particles", rocketJeep.transform).AddComponent<ParticleSystem>();
        rocketJeep.model = rocketJeep.healthScript.renderObject;
        rocketJeep.blastAnimObject = Placeholder("Blast", rocketJeep.transform);
        rocketJeep.fireSound = Sound(rocketJeep.gameObject);
        rocketJeep.fireDamage = 15f;
        // The rocket jeep and the tank override the default fire interval of 1 with 3.
        rocketJeep.fireRate = 3f;
        spawner.enemyRocktJeepPrefab = rocketJeep;

        EnemyTankScript tank = Enemy<EnemyTankScript>("Tank", true, 1.5f, 3f);
        tank.isTank = true;
        tank.body = tank.healthScript.renderObject;
        tank.tankTop = Make("Turret", tank.transform);
        tank.tankBarrel = Make("Barrel", tank.tankTop.transform);
        tank.particles = Make("Particles", tank.transform).AddComponent<ParticleSystem>();
        tank.blastAnimObject = Placeholder("Blast", tank.transform);
        tank.fireSound = Sound(tank.gameObject);
        tank.fireDamage = 20f;
        tank.fireRate = 3f;
        spawner.tankPrefab = tank;

        EnemyCopterScript copter = Enemy<EnemyCopterScript>("Copter", false, 1.5f, 3f);
        copter.isCopter = true;
        copter.moveSpeed = 8f;
        copter.rotationSpeed = 2f;
        // The helicopter and the plane take a ParticleEmitter; the other enemies take a
        // ParticleSystem.
        copter.particles = Make("Particles", copter.transform).AddComponent<ParticleEmitter>();
        copter.fireDamage = 10f;
        spawner.helicopterPrefab = copter;

        EnemyPlaneScript plane = Enemy<EnemyPlaneScript>("Plane", false, 1.5f, 3f);
        plane.isPlane = true;
        plane.movementSpeed = 30f;
        plane.planeFireDistance = 60f;
        plane.planeReturnDistance = 150f;
        plane.planeLookBackTime = 2f;
        plane.particles = Make("Particles", plane.transform).AddComponent<ParticleEmitter>();
        plane.fireSound = Sound(plane.gameObject);
        plane.fireDamage = 10f;
        spawner.enemyPlanePrefab = plane;

        EnemyBossScript boss = Enemy<EnemyBossScript>("Boss", true, 1.5f, 3f);
        boss.particles = Make("Particles", boss.transform).AddComponent<ParticleSystem>();
        boss.blastAnimObject = Placeholder("Blast", boss.transform);
        boss.model = boss.healthScript.renderObject;
        boss.fireSound = Sound(boss.gameObject);
        boss.fireDamage = 25f;
        // Kept until its level-complete call 5 s after death has run.
        boss.recycleDelay = 6f;
        spawner.enemyBossPrefab = boss;
    }

    static T Zombie<T>(string name) where T : EnemyScript
    {
        // A zombie's body capsule is narrow, 0.35 in radius and 1.5 high.
        T zombie = Enemy<T>(name, true, 0.35f, 1.5f);
        zombie.Head = Make("Head", zombie.transform);
        zombie.Head.transform.localPosition = new Vector3(0f, 1.75f, 0f);
        // The head sphere is a separate collider centred at 1.75, so it spans heights 1.5 to 2.0.
        zombie.Head.AddComponent<SphereCollider>().radius = 0.25f;
        return zombie;
    }

    static T Enemy<T>(string name, bool walks, float radius, float height) where T : EnemyScript
    {
        GameObject go = Prefab(name);
        go.tag = "enemy";
        CapsuleCollider body = go.AddComponent<CapsuleCollider>();
        body.radius = radius;
        body.height = height;
        // A kinematic Rigidbody is not moved by physics forces.
        go.AddComponent<Rigidbody>().isKinematic = true;
        if (walks)
        {
            // Only walkers get a nav agent, moving at speed 1.5.
            go.AddComponent<NavMeshAgent>().speed = 1.5f;
        }
        HealthScript health = go.AddComponent<HealthScript>();
        health.renderObject = Make("Model", go.transform);
        health.renderObject.transform.localPosition = new Vector3(0f, 1f, 0f);
        health.renderObject.AddComponent<Renderer>();
        health.bar = Make("HealthBar", go.transform).transform;
        ZombieAnimationHandler anim = go.AddComponent<ZombieAnimationHandler>();
        anim.animator = health.renderObject.AddComponent<Animator>();
        T enemy = go.AddComponent<T>();
        enemy.anim = anim;
        enemy.healthScript = health;
        enemy.firePosition = Make("FirePosition", go.transform).transform;
        enemy.firePosition.localPosition = new Vector3(0f, 1.5f, 1f);
        // These are defaults; callers override them after Enemy returns.
        enemy.fireRate = 1f;
        enemy.fireDamage = 8f;
        enemy.startDelay = 0.5f;
        enemy.recycleDelay = 2f;
        // Four separate AudioSources on the same object, so each sound has its own source.
        enemy.spawnSound = Sound(go);
        enemy.hitSound = Sound(go);
        enemy.attackSound = Sound(go);
        enemy.deathSound = Sound(go);
        return enemy;
    }

    static Explosion Explosion(string name, float radius)
    {
        Explosion explosion = Prefab(name).AddComponent<Explosion>();
        // A straight curve from 0 to 1 over a duration of 1 second.
        explosion.animationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        explosion.duration = 1f;
        Trigger(explosion.gameObject, radius);
        return explosion;
    }

    static void Trigger(GameObject go, float radius)
    {
        SphereCollider trigger = go.AddComponent<SphereCollider>();
        trigger.radius = radius;
        trigger.isTrigger = true;
    }

    static GameObject Make(string name, Transform parent = null)
    {
        // Without a parent, the new object stands at the world origin.
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent;
            // Local zero puts the child exactly on its parent, wherever the parent stands.
            go.transform.localPosition = Vector3.zero;
        }
        return go;
    }

    static GameObject Screen(string name)
    {
        GameObject go = Make(name);
        go.transform.position = new Vector3(0f, UI_HEIGHT, 0f);
        return go;
    }

    /// <summary>
    /// Placeholder makes an inactive child; Prefab below makes an inactive root.
    /// </summary>
    static GameObject Placeholder(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.SetActive(false);
        return go;
    }

    static GameObject Prefab(string name)
    {
        GameObject go = Make(name);
        go.SetActive(false);
        return go;
    }

    static GameObject Button(string name, Transform parent)
    {
        GameObject go = Make(name, parent);
        // The collider is the only thing here that marks an object as a button.
        go.AddComponent<SphereCollider>();
        return go;
    }

    static GameObject Dialog(string name, Transform parent)
    {
        GameObject go = Placeholder(name, parent);
        // Each dialog gets its own btnContinue child.
        Button("btnContinue", go.transform);
        return go;
    }

    static TextMesh Text(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<TextMesh>();
    }

    static AudioSource Sound(GameObject go)
    {
        return go.AddComponent<AudioSource>();
    }

    static Transform Point(string name, Transform parent, Vector3 localPosition)
    {
        Transform point = Make(name, parent).transform;
        point.localPosition = localPosition;
        return point;
    }

    /// <summary>
    /// A tween between two local spots: 0 on screen (where it stands), 1 off it.
    /// </summary>
    static AnimateTweenUsingPositionArray Tween(GameObject go)
    {
        AnimateTweenUsingPositionArray tween = go.AddComponent<AnimateTweenUsingPositionArray>();
        Vector3 here = go.transform.localPosition;
        // For a root screen at (0, 1000, 0), the targets are (0, 1000, 0) and (0, 1600, 0); for a
        // child at local zero, (0, 0, 0) and (0, 600, 0). The position is read when Tween is
        // called, so an object has to be placed before it gets a tween.
        tween.positionTarget = new Vector3[] { here, here + new Vector3(0f, 600f, 0f) };
        return tween;
    }

    /// <summary>
    /// Sets a private serialized field, as a scene file does.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // If no field has that name, GetField returns null and the call throws a
        // NullReferenceException while the scene is being built.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
