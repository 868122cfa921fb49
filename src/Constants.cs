using UnityEngine;

/// <summary>
/// Shared game state and tuning values. reset() clears the per-stage part before a stage starts.
/// </summary>
public static class Constants
{
    public enum MissionType
    {
        KillNUnits,
        Timed,
        KillTUnit,
        PointAtoB
    }

    public enum Android_Scene
    {
        MENU,
        STORE,
        LEVELSELECT,
        LEVELFAILCOMPLETE,
        ONETIMEOFFER,
        GAMEPLAY,
        LOADING
    }

    public const float AIRSTRIKE_DAMAGE = 100f;
    public const float LASER_DAMAGE = 60f;
    public const float BASE_HEADSHOT_DAMAGE = 10f;

    /// <summary>
    /// Levels up to this one always show the new-unit arrow.
    /// </summary>
    public const int atleastShowArrowLevel = 2;
    /// <summary>
    /// The rate-us prompt shows on every third result screen.
    /// </summary>
    public const int SHOW_RATEUS_VALUE = 3;
    /// <summary>
    /// Name of the trigger an escaping enemy reaches in PointAtoB missions.
    /// </summary>
    public const string N_EXITTRIGGER = "ExitTrigger";

    /// <summary>
    /// Local position of the gun parent when zoomed in, one per gun, indexed by gun number - 1.
    /// </summary>
    public static readonly Vector3[] GunZoomPositions = new Vector3[]
    {
        new Vector3(-0.10f, 0.03f, 0.05f),
        new Vector3(-0.10f, 0.03f, 0.06f),
        new Vector3(-0.11f, 0.02f, 0.06f),
        new Vector3(-0.11f, 0.02f, 0.07f),
        new Vector3(-0.12f, 0.02f, 0.07f),
        new Vector3(-0.12f, 0.01f, 0.08f),
        new Vector3(-0.12f, 0.01f, 0.08f),
        new Vector3(-0.13f, 0.01f, 0.09f),
        new Vector3(-0.13f, 0.00f, 0.09f),
        new Vector3(-0.14f, 0.00f, 0.10f),
        new Vector3(-0.14f, 0.00f, 0.10f)
    };

    public static MissionType currentMissionType = MissionType.KillNUnits;
    public static Android_Scene Current_Scene = Android_Scene.MENU;
    public static Android_Scene prevScene = Android_Scene.MENU;

    public static string eventRegistrationString = string.Empty;
    public static string promoString = string.Empty;

    public static bool IsFirstTime = true;
    public static bool IsStoreFirstTime = true;
    public static bool StoreFromMenu;
    public static bool CashSelected;
    public static bool isoneTimeOffer;
    public static bool isOneTimeShowing;
    public static bool isLevelUp;
    public static bool isGotHit;
    public static int RATEUS_COUNTER;

    public static string NEW_UNIT_NAME = string.Empty;
    /// <summary>
    /// 2 when the new unit came from the left, 1 from the right.
    /// </summary>
    public static int NEW_UNIT_DIRECTION;

    public static int totalFires;

    public static int total_count_male, total_count_female, total_count_fat;

    public static int UnitToKill_Id;
    public static int Total_UnitToKill = 5;
    public static int PAB_UnitToEscape = 3;
    public static int PAB_MaxEnemyPresent = 4;

    // Per-stage state, cleared by reset().
    public static int kill_count_male, kill_count_Female, kill_count_Fat, kill_count_copter;
    public static int kill_count_plane, kill_count_rocketjeep, kill_count_tank;
    public static int total_kill;
    public static int killBonus;
    public static int totalCoinsByHeadShots;
    public static bool isGameOver;
    public static bool hasGameplayStopped;
    public static bool isKillShot;
    public static int UNITS_IN_SCENE;
    public static int totalSpawn;
    public static int totalEnemies;
    public static bool isMoveLeft, isMoveRight;
    public static int UnitToKill_Count;
    public static int PAB_CurrentEscapeCount;
    public static int PAB_CurrentEnemyPresent;

    public static void reset()
    {
        kill_count_male = 0;
        kill_count_Female = 0;
        kill_count_Fat = 0;
        kill_count_copter = 0;
        kill_count_plane = 0;
        kill_count_rocketjeep = 0;
        kill_count_tank = 0;
        total_kill = 0;
        killBonus = 0;
        totalCoinsByHeadShots = 0;
        isGameOver = false;
        hasGameplayStopped = false;
        isKillShot = false;
        UNITS_IN_SCENE = 0;
        totalSpawn = 0;
        totalEnemies = 0;
        isMoveLeft = false;
        isMoveRight = false;
        UnitToKill_Count = 0;
        PAB_CurrentEscapeCount = 0;
        PAB_CurrentEnemyPresent = 0;
    }

    /// <summary>
    /// Sends every active enemy back to its pool.
    /// </summary>
    public static void RecycleAllUnits()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].GetComponent<EnemyScript>().Recycle();
        }
    }
}
