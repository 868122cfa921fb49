/*
 * Drives the player's and enemies' setDamage paths inside a stage loaded by Game.Stage, then
 * checks the HUD texts, counters and flags that result. The constructor runs Game.Fresh, and xUnit
 * builds a new instance for every test, so no kill count, saved preference or stage state carries
 * from one test to the next. Spawn adds tutorial soldiers through the stage's own spawner.
 * SetField forces private EnemyScript flags by reflection, and Hit applies soldier damage to the
 * player. Tests that end with an empty Engine.Errors fail on any error logged along the way.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Damage rules in a running stage: the player's armor, health, shield and game over, and the
/// enemies' invulnerability, crawl and rage thresholds, kill shot and headshot coins.
/// </summary>
public class DamageTests
{
    /// <summary>
    /// Scene paths of the HUD text meshes for armor and health; armor reads 20 at the start of a
    /// stage in these tests.
    /// </summary>
    const string Armor = "HUD/HudItems/ArmorText", Health = "HUD/HudItems/HealthText";

    public DamageTests()
    {
        Game.Fresh();
    }

    /// <summary>A soldier from the stage's spawner at the given tutorial point, one frame later.</summary>
    static EnemyScript Spawn(int point, bool invulnerable)
    {
        // Enemies already present are recorded first, so only an object absent from this list can
        // be returned as the new one.
        List<EnemyScript> before = new List<EnemyScript>(Object.FindObjectsOfType<EnemyScript>());
        Game.Spawner.tutorialSpawn(0f, 0, point, false, invulnerable);
        Game.Run(Engine.FrameTime);
        // The search runs after one frame. Array.Find returns null if no new EnemyScript has
        // appeared by then.
        return System.Array.Find(Object.FindObjectsOfType<EnemyScript>(), e => !before.Contains(e));
    }

    static void SetField(EnemyScript enemy, string field, bool value)
    {
        // The flag is looked up as a non-public instance field declared on EnemyScript, so
        // subclasses such as the copter inherit it. A misspelled name makes GetField return null,
        // and SetValue then throws.
        typeof(EnemyScript).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(enemy, value);
    }

    static void Hit(float damage)
    {
        Game.Player.setDamage(damage, LMC.UnitId.Soldier);
    }

    [Fact]
    public void ArmorTakesDamageBeforeHealthAndItsLeftoverIsLost()
    {
        Game.Stage(4);
        // Armor starts at 20, so 15 damage leaves 5 and health untouched.
        Hit(15f);
        Assert.Equal("5", Game.Text(Armor));
        Assert.Equal(100f, Game.Player.getHealth());
        // 8 damage against the 5 armor left empties it, and the other 3 never reach health, which
        // stays at 100.
        Hit(8f);
        Assert.Equal("0", Game.Text(Armor));
        Assert.Equal(100f, Game.Player.getHealth());
        Assert.Equal("100", Game.Text(Health));
        // With armor gone, the whole 10 comes off health: 100 becomes 90.
        Hit(10f);
        Assert.Equal(90f, Game.Player.getHealth());
        Assert.Equal("90", Game.Text(Health));
        Assert.Equal("0", Game.Text(Armor));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShieldBlocksDamageForOneSecondThenDamageResumes()
    {
        Game.Stage(4);
        // Hits at 0 s and 0.9 s after the shield tap both leave armor at 20 and health at 100.
        Game.Tap("HUD/HudItems/btnInVul", "onInVulPressed");
        Hit(30f);
        Game.Run(0.9f);
        Hit(30f);
        Assert.Equal("20", Game.Text(Armor));
        Assert.Equal(100f, Game.Player.getHealth());
        // At 1.1 s the shield has lapsed, so 30 damage empties the 20 armor.
        Game.Run(0.2f);
        Hit(30f);
        Assert.Equal("0", Game.Text(Armor));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UnfinishedGameTutorialBlocksDamage()
    {
        Game.Stage(4);
        // Marking the game tutorial as not shown after the stage has loaded makes two 30-point
        // hits do nothing.
        PlayerPrefs.SetInt("GameTutorialShown", 0);
        Hit(30f);
        Hit(30f);
        Assert.Equal("20", Game.Text(Armor));
        Assert.Equal(100f, Game.Player.getHealth());
        // Once it is marked shown again, the next hit empties the armor.
        PreferenceManager.setGameTutorialShown();
        Hit(30f);
        Assert.Equal("0", Game.Text(Armor));
    }

    [Fact]
    public void HealthAtOrBelowZeroRaisesGameOverAndPausesOnTheResultScreen()
    {
        // The stage loads the saved health of 10. The 20 armor takes all of the first 20, 9 leaves
        // 1 health, and the last point brings health to exactly 0, which is enough for game over.
        PlayerPrefs.SetFloat("PlayerHealth", 10f);
        Game.Stage(4);
        Hit(20f);
        Hit(9f);
        Assert.Equal(1f, Game.Player.getHealth());
        Assert.False(Constants.isGameOver);
        Assert.False(Game.Active("LevelComplete"));
        Hit(1f);
        Assert.True(Constants.isGameOver);
        Assert.True(Game.Player.isPlayerDead());
        // On death the low-health overlay and the heartbeat are switched off, and the result
        // screen offers Retry.
        Assert.False(Game.Active("HUD/LowHealth"));
        Assert.False(Game.Player.heartBeatSound.isPlaying);
        Assert.True(Game.Active("LevelComplete"));
        Assert.True(Game.Active("LevelComplete/btnRetry"));
        // The result screen lets time run for its 3 s entry, then pauses again.
        Assert.Equal(1f, Time.timeScale);
        Game.Run(3.1f);
        Assert.Equal(0f, Time.timeScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HitEffectsShowInTurnAfterQuickHitsHaveFaded()
    {
        Game.Stage(4);
        // Three quick hits, then 0.6 s for their effects to fade. The next two hits show the first
        // two effect slots again, not the third.
        Hit(1f);
        Hit(1f);
        Hit(1f);
        Game.Run(0.6f);
        Hit(1f);
        Hit(1f);
        Assert.True(Game.Active("HUD/Hit1"));
        Assert.True(Game.Active("HUD/Hit2"));
        Assert.False(Game.Active("HUD/Hit3"));
    }

    [Fact]
    public void InvulnerableEnemyKeepsItsHealth()
    {
        Game.Stage(4);
        // Point 1 of the tutorial spawner with the invulnerable flag set. Twice its full health
        // changes nothing, the stage's four planned units stay, and no male kill is counted.
        EnemyScript zombie = Spawn(1, true);
        float full = zombie.health;
        zombie.setDamage(full * 2);
        Assert.Equal(full, zombie.health);
        Assert.Equal(4, LMC.g_enemyUnitsRemaining);
        Assert.Equal(0, Constants.kill_count_male);
    }

    // The crawl needs a level above 5 and a crawler; an angry zombie never crawls.
    [Theory]
    [InlineData(6, true, true)]
    [InlineData(5, true, false)]
    [InlineData(6, false, false)]
    public void CrawlerDropsItsColliderOnlyBelowHalfHealthAboveLevelFive(int level, bool crawler, bool drops)
    {
        Game.Stage(level);
        EnemyScript zombie = Spawn(1, false);
        // Both flags are set after the spawn, so they override whatever the spawn chose.
        SetField(zombie, "shouldCrawl", crawler);
        SetField(zombie, "shouldBeAngry", false);
        CapsuleCollider body = zombie.GetComponent<CapsuleCollider>();
        float full = zombie.health;
        // A quarter of health off leaves 75%, and the collider stays upright with centre y at
        // 0.81.
        zombie.setDamage(full / 4);
        Assert.Equal(0.81f, body.center.y);
        // Damage down to exactly half still leaves it standing, so the drop needs health strictly
        // below half.
        zombie.setDamage(zombie.health - full / 2);
        Assert.Equal(full / 2, zombie.health);
        Assert.Equal(0.81f, body.center.y);
        // Another tenth brings health to 40%. When the collider drops, its 0.81 offset moves from
        // y to z; otherwise y stays 0.81 and z stays 0.
        zombie.setDamage(full / 10);
        Assert.Equal(drops ? 0f : 0.81f, body.center.y);
        Assert.Equal(drops ? 0.81f : 0f, body.center.z);
        Assert.Empty(Engine.Errors);
    }

    // Also in the next life of the same pooled zombie.
    [Fact]
    public void AngryEnemyRunsAtSpeedTwoBelowHalfHealth()
    {
        Game.Stage(4);
        EnemyScript zombie = Spawn(1, false);
        NavMeshAgent agent = zombie.GetComponent<NavMeshAgent>();
        for (int life = 0; life < 2; life++)
        {
            // Anger is forced at the start of each pass, so the second pass checks the reused
            // zombie under the same setup.
            SetField(zombie, "shouldBeAngry", true);
            float full = zombie.health;
            // At exactly half health the agent runs at 1.5, and one more tenth, down to 40%,
            // raises it to 2.
            zombie.setDamage(full / 2);
            Assert.Equal(1.5f, agent.speed);
            zombie.setDamage(full / 10);
            Assert.Equal(2f, agent.speed);
            // The rest of its health is removed, and 2.1 s later spawn point 1 must hand back this
            // very object, so the second pass tests the pooled zombie's next life.
            zombie.setDamage(full);
            Game.Run(2.1f);
            Assert.Same(zombie, Spawn(1, false));
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AngryCopterBelowHalfHealthStillDies()
    {
        Game.Stage(5);
        EnemyCopterScript copter = Game.Spawner.helicopterPrefab.Spawn(Game.Ahead(90f));
        copter.onCopterSpawn(100f, 70f, false, null);
        SetField(copter, "shouldBeAngry", true);
        // From 100 health, 60 damage leaves 40, under half, with anger forced on. The last 40 must
        // still kill it and count one copter.
        copter.setDamage(60f);
        copter.setDamage(40f);
        Assert.Equal(1, Constants.kill_count_copter);
    }

    // A tap, then one held shot.
    [Fact]
    public void HeadshotDealsTheGunDamageAndTheHeadshotBonusOnce()
    {
        Game.Stage(4);
        // Past the first reload, which holds back held fire.
        Game.Run(1f);
        EnemySoldierScript zombie = Game.Spawner.simpleSoldierPrefab.Spawn(Game.Ahead(10f));
        zombie.onSpawn(100f, 2f, false, null);
        zombie.onSpawn(false);
        // Expected loss per head hit is gunAttack[0] plus the base headshot bonus. The tap lands
        // one, and 0.1 s of held fire lands exactly one more, so the bonus is added once per shot
        // and not stacked.
        float headshot = STATCONSTANTS.gunAttack[0] + Constants.BASE_HEADSHOT_DAMAGE;
        Game.Tap("Player/Camera", "OnTap");
        Assert.Equal(100f - headshot, zombie.health);
        Game.Fire(0.1f);
        Assert.Equal(100f - 2 * headshot, zombie.health);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void KillShotArms09SecondsAfterAKillLeavesOneUnitUnlessAnotherKillFollows(bool anotherKill)
    {
        Game.Stage(4);
        EnemyScript first = Spawn(1, false), second = Spawn(2, false);
        // Set to 2, so the first kill leaves exactly one unit.
        LMC.g_enemyUnitsRemaining = 2;
        first.setDamage(1000f);
        Assert.Equal(1, LMC.g_enemyUnitsRemaining);
        Game.Run(0.5f);
        if (anotherKill)
        {
            second.setDamage(1000f);
        }
        // 0.85 s after the first kill nothing is armed yet; by 0.95 s the kill shot is armed,
        // unless a second kill came at 0.5 s.
        Game.Run(0.35f);
        Assert.False(Constants.isKillShot);
        Game.Run(0.1f);
        Assert.Equal(!anotherKill, Constants.isKillShot);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HeadshotKillAddsOneCoinAndABodyKillNone()
    {
        Game.Stage(4);
        EnemyScript body = Spawn(1, false), head = Spawn(2, false);
        body.setDamage(1000f);
        Assert.Equal(0, Constants.totalCoinsByHeadShots);
        // Only the head kill, flagged before its fatal damage, pays a coin. The kill clears the
        // flag, and both deaths count as male kills.
        head.isKilledByHeadShot = true;
        head.setDamage(1000f);
        Assert.Equal(1, Constants.totalCoinsByHeadShots);
        Assert.False(head.isKilledByHeadShot);
        Assert.Equal(2, Constants.kill_count_male);
        Assert.Empty(Engine.Errors);
    }
}
