/// <summary>
/// Live counts for the running stage and the enemy type ids, in spawn-id order (0 to 7).
/// </summary>
public static class LMC
{
    public static int g_enemiesKilled, g_enemyUnitsRemaining;

    public enum UnitId
    {
        Soldier,
        Commando,
        MGJeep,
        RocketJeep,
        Copter,
        Tank,
        Plane,
        Boss
    }
}
