/// <summary>
/// Gun prices and attack, armor values and the XP rules. Per-gun arrays are 0-based: gun n is at
/// index n - 1.
/// </summary>
public static class STATCONSTANTS
{
    public const int XP_PER_KILL = 10;
    public const int XP_PER_LEVEL = 100;

    public static int[] gunCoinPrice = { 0, 150, 350, 600, 900, 1300, 1800, 2400, 3100, 3900, 4800 };
    public static int[] gunAttack = { 10, 12, 15, 18, 22, 26, 30, 35, 40, 46, 52 };
    public static float[] armorValue = { 20f, 35f, 50f };

    // No cash booster exists, so cash is never multiplied.
    public static float cashBoosterMultiplier()
    {
        return 1f;
    }

    public static void calculateAndSaveXp(int enemiesKilled, int bonus)
    {
        PreferenceManager.setXp(PreferenceManager.getXp() + enemiesKilled * XP_PER_KILL + bonus);
    }

    /// <summary>
    /// Raises the saved XP level by one once the saved XP reaches level * XP_PER_LEVEL (100 for
    /// level 1, 200 for level 2), and answers whether it did.
    /// </summary>
    public static bool updateXpLevel()
    {
        int level = PreferenceManager.getXpLevel();
        if (PreferenceManager.getXp() >= level * XP_PER_LEVEL)
        {
            PreferenceManager.setXpLevel(level + 1);
            return true;
        }
        return false;
    }
}
