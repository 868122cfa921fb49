using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as the host does: fresh state, the examples/Play scenes, taps, keys and frames.
/// </summary>
static class Game
{
    static Game()
    {
        Scenes.Register();
        Engine.Output = TextWriter.Null;
    }

    /// <summary>An empty world and a new player: no saved progress and no stage state.</summary>
    public static void Fresh()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(0);
        Constants.reset();
        Constants.Current_Scene = Constants.prevScene = Constants.Android_Scene.MENU;
        Constants.currentMissionType = Constants.MissionType.KillNUnits;
        Constants.RATEUS_COUNTER = 0;
        Constants.isGotHit = Constants.StoreFromMenu = false;
        Constants.eventRegistrationString = Constants.promoString = string.Empty;
        LMC.g_enemiesKilled = LMC.g_enemyUnitsRemaining = 0;
        TouchControlsKit.InputManager.SetAxis("Touchpad", "Horizontal", 0f);
        TouchControlsKit.InputManager.SetAxis("Touchpad", "Vertical", 0f);
        TouchControlsKit.InputManager.SetAxis("Joystick", "Horizontal", 0f);
    }

    public static void Menus()
    {
        Engine.LoadScene("Menus");
        Run(Engine.FrameTime);
    }

    /// <summary>Both tutorials done, from the menu's level map into the stage, its store closed.</summary>
    public static void Stage(int level)
    {
        PreferenceManager.setGameFiringTutorialShown();
        PreferenceManager.setGameTutorialShown();
        PreferenceManager.setLevelNumber(level);
        for (int i = 1; i <= 7; i++)
        {
            PlayerPrefs.SetInt("IsEnemy" + i, 1);
        }
        Menus();
        Tap("MainMenu/btnPlay", "OnPlayButtonPressed");
        Run(0.5f);
        Tap("LevelMap/Level" + level, "onLevelButton");
        Run(2f);
        Tap("Store/btnClose", "onClose");
        Run(2f);
    }

    /// <summary>
    /// From a shown result screen: Next, then the map's next level, its store closed.
    /// </summary>
    public static void Next()
    {
        Tap("LevelComplete/btnContinue", "OnNext");
        Run(3.5f);
        Tap("LevelMap/Level" + PreferenceManager.getLevelNumber(), "onLevelButton");
        Run(2f);
        Tap("Store/btnClose", "onClose");
        Run(2f);
    }

    public static void Run(float seconds)
    {
        Engine.Run(seconds);
    }

    /// <summary>
    /// Runs frame by frame until done answers true, for at most the given seconds.
    /// </summary>
    public static void RunUntil(System.Func<bool> done, float seconds)
    {
        for (float t = 0f; t < seconds && !done(); t += Engine.FrameTime)
        {
            Run(Engine.FrameTime);
        }
        Assert.True(done());
    }

    public static void Tap(string path, string message)
    {
        Assert.Null(Engine.Tap(path, message));
    }

    public static GameObject Find(string path)
    {
        return Engine.Find(path);
    }

    public static T Get<T>(string path)
    {
        return Engine.Find(path).GetComponent<T>();
    }

    public static string Text(string path)
    {
        return Get<TextMesh>(path).text;
    }

    public static bool Active(string path)
    {
        return Engine.Find(path).activeInHierarchy;
    }

    public static bool Logged(string line)
    {
        return Engine.Lines.Contains(line);
    }

    public static PlayerScript Player
    {
        get { return Get<PlayerScript>("Player"); }
    }

    /// <summary>The point the given distance in front of the player, raised by height.</summary>
    public static Vector3 Ahead(float distance, float height = 0f)
    {
        Transform player = Player.transform;
        return player.position + player.forward * distance + Vector3.up * height;
    }

    public static EnemySpawnManager Spawner
    {
        get { return GameObject.FindGameObjectWithTag("SpawnManager").GetComponent<EnemySpawnManager>(); }
    }

    /// <summary>Holds the fire key (Z) down for the given seconds.</summary>
    public static void Fire(float seconds)
    {
        Engine.KeyDown(KeyCode.Z);
        Run(seconds);
        Engine.KeyUp(KeyCode.Z);
        Run(Engine.FrameTime);
    }

    /// <summary>Swipes the touch pad: turns the view right (or left, negative) by the given degrees.</summary>
    public static void Turn(float degrees)
    {
        TouchControlsKit.InputManager.SetAxis("Touchpad", "Horizontal", degrees / 10f);
        Engine.RunFrames(10, Engine.FrameTime);
        TouchControlsKit.InputManager.SetAxis("Touchpad", "Horizontal", 0f);
    }

    /// <summary>Holds the joystick to one side (1 right, -1 left) for the given seconds, then lets go.</summary>
    public static void Move(float direction, float seconds)
    {
        TouchControlsKit.InputManager.SetAxis("Joystick", "Horizontal", direction);
        Run(seconds);
        TouchControlsKit.InputManager.SetAxis("Joystick", "Horizontal", 0f);
        Run(Engine.FrameTime);
    }

    /// <summary>The level-1 firing tutorial from the menu to its result screen.</summary>
    public static void FiringTutorial()
    {
        Menus();
        Tap("MainMenu/btnPlay", "OnPlayButtonPressed");
        Run(0.5f);
        Tap("LevelMap/Level1", "onLevelButton");
        Run(2f);
        Tap("Tutorial/Welcome/btnContinue", "OnWelcomeContinuePressed");
        Run(10f);
        Fire(6f);
        Run(5f);
        Turn(55f);
        Fire(8f);
        Run(6f);
    }
}
