/*
 * Keeps the player's progress in PlayerPrefs, one key per value, and returns a default for any key
 * never written. The defaults are 1 for the level, XP level, selected gun and armor, 100 for
 * energy and health, and 0 for coins, cash, XP, the booster level and the counters. Values kept
 * per gun or per enemy type append their number to a base key.
 */
using UnityEngine;

/// <summary>
/// The player's saved progress, over PlayerPrefs. Booleans are stored as 0 / 1. Gun and armor
/// numbers are 1-based.
/// </summary>
public static class PreferenceManager
{
    /// <summary>
    /// These strings are the names the values are saved under; changing one leaves earlier saves
    /// under the old name, and the value falls back to its default.
    /// </summary>
    private const string LEVEL_NUMBER = "LevelNumber";
    private const string COINS = "Coins";
    private const string CASH = "Cash";
    private const string ENERGY = "Energy";
    private const string PLAYER_HEALTH = "PlayerHealth";
    private const string SELECTED_GUN = "SelectedGun";
    private const string SELECTED_ARMOR = "SelectedArmor";
    /// <summary>
    /// Used as a prefix, as are AIR_GUN_RATE and IS_ENEMY: gun 3's unlock is stored under
    /// GunUnlocked3.
    /// </summary>
    private const string GUN_UNLOCKED = "GunUnlocked";
    private const string AIR_GUN_RATE = "AirGunRate";
    private const string FIRING_TUTORIAL_SHOWN = "FiringTutorialShown";
    private const string GAME_TUTORIAL_SHOWN = "GameTutorialShown";
    private const string XP = "Xp";
    private const string XP_LEVEL = "XpLevel";
    private const string XP_BOOSTER_LEVEL = "XpBoosterLevel";
    private const string UNTOUCHABLE = "Untouchable";
    private const string ADS_REMOVED = "AdsRemoved";
    private const string HAS_RATED_US = "HasRatedUs";
    private const string HAS_LOG_IN = "HasLogIn";
    private const string MISSION_TYPE_COUNTER = "MissionTypeCounter";
    private const string IS_ENEMY = "IsEnemy";

    public static int getLevelNumber()
    {
        return PlayerPrefs.GetInt(LEVEL_NUMBER, 1);
    }

    public static void setLevelNumber(int level)
    {
        PlayerPrefs.SetInt(LEVEL_NUMBER, level);
    }

    /// <summary>
    /// Each tutorial flag reads false until its setter runs once; no method here sets it back to
    /// false.
    /// </summary>
    public static bool getGameFiringTutorialShowin()
    {
        return getFlag(FIRING_TUTORIAL_SHOWN);
    }

    public static void setGameFiringTutorialShown()
    {
        setFlag(FIRING_TUTORIAL_SHOWN, true);
    }

    public static bool getGameTutorialShowin()
    {
        return getFlag(GAME_TUTORIAL_SHOWN);
    }

    public static void setGameTutorialShown()
    {
        setFlag(GAME_TUTORIAL_SHOWN, true);
    }

    #region Coins and cash
    public static int getPlayerCoins()
    {
        return PlayerPrefs.GetInt(COINS, 0);
    }

    /// <summary>
    /// Reads the saved total, adds amount and writes the sum back, so 120 coins plus 30 stores 150.
    /// </summary>
    public static void incrementPlayerCoins(int amount)
    {
        PlayerPrefs.SetInt(COINS, getPlayerCoins() + amount);
    }

    public static void decrementPlayerCoins(int amount)
    {
        // StoreScript calls this after checking coins against the price; with 100 coins, taking
        // 150 would store -50.
        PlayerPrefs.SetInt(COINS, getPlayerCoins() - amount);
    }

    public static int getPlayerCash()
    {
        return PlayerPrefs.GetInt(CASH, 0);
    }

    public static void incrementPlayerCash(int amount)
    {
        // Same read, add and write as for coins; this class has no way to take cash away.
        PlayerPrefs.SetInt(CASH, getPlayerCash() + amount);
    }
    #endregion

    #region Player
    public static float getEnergy()
    {
        return PlayerPrefs.GetFloat(ENERGY, 100f);
    }

    public static void setEnergy(float energy)
    {
        PlayerPrefs.SetFloat(ENERGY, energy);
    }

    public static float getPlayeHealth()
    {
        return PlayerPrefs.GetFloat(PLAYER_HEALTH, 100f);
    }

    public static int getSelectedArmor()
    {
        return PlayerPrefs.GetInt(SELECTED_ARMOR, 1);
    }

    public static int getXp()
    {
        return PlayerPrefs.GetInt(XP, 0);
    }

    public static void setXp(int xp)
    {
        // Overwrites the whole total; STATCONSTANTS.calculateAndSaveXp passes the old total plus
        // the new gain.
        PlayerPrefs.SetInt(XP, xp);
    }

    public static int getXpLevel()
    {
        return PlayerPrefs.GetInt(XP_LEVEL, 1);
    }

    public static void setXpLevel(int level)
    {
        // STATCONSTANTS.updateXpLevel writes level + 1 here once XP reaches level times 100.
        PlayerPrefs.SetInt(XP_LEVEL, level);
    }

    public static int getXpBoosterLevel()
    {
        return PlayerPrefs.GetInt(XP_BOOSTER_LEVEL, 0);
    }

    /// <summary>
    /// Count of stages finished without being hit.
    /// </summary>
    public static int getUntouchable()
    {
        return PlayerPrefs.GetInt(UNTOUCHABLE, 0);
    }

    public static void upgradeUntouchable(int amount)
    {
        // Adds to the saved count, so 4 clean stages plus 1 stores 5.
        PlayerPrefs.SetInt(UNTOUCHABLE, getUntouchable() + amount);
    }
    #endregion

    #region Guns
    public static int getSelectedGun()
    {
        // Defaults to gun 1, the one gun that reads as unlocked without a saved value.
        return PlayerPrefs.GetInt(SELECTED_GUN, 1);
    }

    public static void setSelectedGun(int gunNumber)
    {
        PlayerPrefs.SetInt(SELECTED_GUN, gunNumber);
    }

    /// <summary>
    /// Gun 1 is unlocked from the start; the others until bought.
    /// </summary>
    public static bool getIsGunUnLocked(int gunNumber)
    {
        // The default differs by gun: an unwritten key gives 1 for gun 1 and 0 for the others, so
        // gun 1 reads unlocked and gun 2 locked; once a value is written it wins over either
        // default.
        return PlayerPrefs.GetInt(GUN_UNLOCKED + gunNumber, gunNumber == 1 ? 1 : 0) == 1;
    }

    public static void setIsGunUnLocked(int gunNumber, bool unlocked)
    {
        // Writes 1 or 0 under the same prefixed key that getIsGunUnLocked reads.
        setFlag(GUN_UNLOCKED + gunNumber, unlocked);
    }

    /// <summary>
    /// The eleven numbered getters each forward to getAirGunRate with their own gun number.
    /// </summary>
    public static int getAirGunRate1()
    {
        return getAirGunRate(1);
    }

    public static int getAirGunRate2()
    {
        return getAirGunRate(2);
    }

    public static int getAirGunRate3()
    {
        return getAirGunRate(3);
    }

    public static int getAirGunRate4()
    {
        return getAirGunRate(4);
    }

    public static int getAirGunRate5()
    {
        return getAirGunRate(5);
    }

    public static int getAirGunRate6()
    {
        return getAirGunRate(6);
    }

    public static int getAirGunRate7()
    {
        return getAirGunRate(7);
    }

    public static int getAirGunRate8()
    {
        return getAirGunRate(8);
    }

    public static int getAirGunRate9()
    {
        return getAirGunRate(9);
    }

    public static int getAirGunRate10()
    {
        return getAirGunRate(10);
    }

    public static int getAirGunRate11()
    {
        return getAirGunRate(11);
    }

    private static int getAirGunRate(int gunNumber)
    {
        // Reads 1 until a value is saved under AirGunRate plus the number, which no method in this
        // class writes.
        return PlayerPrefs.GetInt(AIR_GUN_RATE + gunNumber, 1);
    }
    #endregion

    #region Flags
    public static bool AdsRemoved
    {
        get
        {
            return getFlag(ADS_REMOVED);
        }
    }

    public static bool HasRatedUs
    {
        get
        {
            return getFlag(HAS_RATED_US);
        }
        set
        {
            setFlag(HAS_RATED_US, value);
        }
    }

    public static bool HasLogIn
    {
        get
        {
            return getFlag(HAS_LOG_IN);
        }
        set
        {
            setFlag(HAS_LOG_IN, value);
        }
    }

    /// <summary>
    /// Count of won stages.
    /// </summary>
    public static int MissionTypeCounter
    {
        get
        {
            // Starts at 0 when unwritten; the setter overwrites it with whatever it is given.
            return PlayerPrefs.GetInt(MISSION_TYPE_COUNTER, 0);
        }
        set
        {
            PlayerPrefs.SetInt(MISSION_TYPE_COUNTER, value);
        }
    }

    // Whether each enemy type's new-unit pop-up has been shown.
    public static bool IsEnemey1
    {
        // IsEnemey1 to IsEnemey7 each read and write the flag under IsEnemy plus their number, so
        // IsEnemey4 uses IsEnemy4.
        get
        {
            return getFlag(IS_ENEMY + 1);
        }
        set
        {
            setFlag(IS_ENEMY + 1, value);
        }
    }

    public static bool IsEnemey2
    {
        get
        {
            return getFlag(IS_ENEMY + 2);
        }
        set
        {
            setFlag(IS_ENEMY + 2, value);
        }
    }

    public static bool IsEnemey3
    {
        get
        {
            return getFlag(IS_ENEMY + 3);
        }
        set
        {
            setFlag(IS_ENEMY + 3, value);
        }
    }

    public static bool IsEnemey4
    {
        get
        {
            return getFlag(IS_ENEMY + 4);
        }
        set
        {
            setFlag(IS_ENEMY + 4, value);
        }
    }

    public static bool IsEnemey5
    {
        get
        {
            return getFlag(IS_ENEMY + 5);
        }
        set
        {
            setFlag(IS_ENEMY + 5, value);
        }
    }

    public static bool IsEnemey6
    {
        get
        {
            return getFlag(IS_ENEMY + 6);
        }
        set
        {
            setFlag(IS_ENEMY + 6, value);
        }
    }

    public static bool IsEnemey7
    {
        get
        {
            return getFlag(IS_ENEMY + 7);
        }
        set
        {
            setFlag(IS_ENEMY + 7, value);
        }
    }
    #endregion

    private static bool getFlag(string key)
    {
        // Only a stored 1 is true: a missing key gives the default 0, and any other number, such
        // as 2, also reads false.
        return PlayerPrefs.GetInt(key, 0) == 1;
    }

    private static void setFlag(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
