/*
 * Spawns vehicle and boss enemies straight from the spawner's prefabs at a point ahead of the
 * player, then runs frames. It checks how each one approaches, how its attacks drain the player's
 * armor, and what its death does to kill counters and the result screen. In each spawn call the
 * first argument is health, and the second matches the distance the asserts expect it to attack
 * from.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The enemies that stages leave switched off, spawned through their own public spawn calls in a
/// running stage, in front of the player.
/// </summary>
public class EnemyTests
{
    public EnemyTests()
    {
        Game.Fresh();
    }

    [Fact]
    public void RocketJeepStopsAtItsRangeAndItsRocketFliesToThePlayer()
    {
        Game.Stage(4);
        // Spawned 20 units out with 15 as its second argument, the jeep drives in until a rocket
        // exists, at 15 units away to the nearest unit.
        EnemyRocketJeepScript jeep = Game.Spawner.enemyRocktJeepPrefab.Spawn(Game.Ahead(20f));
        jeep.onRocketJeepSpawn(100f, 15f, false, null);
        Game.RunUntil(() => GameObject.FindGameObjectsWithTag("Rocket").Length > 0, 6f);
        Assert.Equal(15f, Vector3.Distance(jeep.transform.position, Game.Player.transform.position), 0);
        // Within 0.15 s armor reads 5. A second later it reads 0 and no rocket is left, while
        // health is still 100.
        Game.Run(0.15f);
        Assert.Equal("5", Game.Text("HUD/HudItems/ArmorText"));
        Game.Run(1f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Rocket"));
        Assert.Equal("0", Game.Text("HUD/HudItems/ArmorText"));
        Assert.Equal(100f, Game.Player.getHealth());
        // 100 damage on 100 health hides the model while its particles play.
        jeep.setDamage(100f);
        Assert.False(jeep.model.activeSelf);
        Assert.True(jeep.particles.isPlaying);
        Assert.Equal(1, Constants.kill_count_rocketjeep);
    }

    [Fact]
    public void TankFiresFromItsRangeAndBlowsUpWhenKilled()
    {
        Game.Stage(4);
        EnemyTankScript tank = Game.Spawner.tankPrefab.Spawn(Game.Ahead(20f));
        tank.onTankSpawn(100f, 15f, false, null);
        // Five seconds within its range are enough to empty the 20 armor.
        Game.Run(5f);
        Assert.Equal("0", Game.Text("HUD/HudItems/ArmorText"));
        tank.setDamage(100f);
        Assert.False(tank.body.activeSelf);
        Assert.True(tank.blastAnimObject.activeSelf);
        Assert.Equal(1, Constants.kill_count_tank);
        // The kill adds a bonus of 25 to 27.
        Assert.InRange(Constants.killBonus, 25, 27);
    }

    [Fact]
    public void CopterFliesInAtItsHeightFiresAndCrashes()
    {
        Game.Stage(4);
        EnemyCopterScript copter = Game.Spawner.helicopterPrefab.Spawn(Game.Ahead(90f, 55f));
        copter.onCopterSpawn(100f, 70f, false, null);
        // Runs until the first hit changes armor from 20, for up to 10 s. The copter holds its 55
        // height, attacks from 60 to 70 units away, and one hit costs 10 armor.
        Game.RunUntil(() => Game.Text("HUD/HudItems/ArmorText") != "20", 10f);
        Assert.Equal(55f, copter.transform.position.y, 1);
        Assert.InRange(Vector3.Distance(copter.transform.position, Game.Player.transform.position), 60f, 70f);
        Assert.Equal("10", Game.Text("HUD/HudItems/ArmorText"));
        copter.setDamage(100f);
        // 2.5 s after death it is smoking and has dropped below its height.
        Game.Run(2.5f);
        Assert.True(copter.particles.emit);
        Assert.True(copter.transform.position.y < 55f);
        Assert.Equal(1, Constants.kill_count_copter);
    }

    [Fact]
    public void PlaneFiresOnceWithinRangeAsItFliesPast()
    {
        Game.Stage(4);
        EnemyPlaneScript plane = Game.Spawner.enemyPlanePrefab.Spawn(Game.Ahead(150f, 20f));
        plane.onPlaneSpawn(100f, 50f, false, null);
        // Starting 150 out with 50 as its range argument, it has not hit after 2 s and has hit
        // once by 4 s, taking armor from 20 to 10.
        Game.Run(2f);
        Assert.Equal("20", Game.Text("HUD/HudItems/ArmorText"));
        Game.Run(2f);
        Assert.Equal("10", Game.Text("HUD/HudItems/ArmorText"));
        plane.setDamage(100f);
        Assert.True(plane.particles.emit);
        Assert.Equal(1, Constants.kill_count_plane);
        // Once dead it flies no further.
        Vector3 shotDown = plane.transform.position;
        Game.Run(1f);
        Assert.Equal(shotDown.x, plane.transform.position.x, 2);
        Assert.Equal(shotDown.z, plane.transform.position.z, 2);
    }

    [Fact]
    public void EnemySpawnsAndDiesInAPointAtoBMission()
    {
        Game.Stage(4);
        // The mission type is switched after the stage has loaded.
        Constants.currentMissionType = Constants.MissionType.PointAtoB;
        EnemyTankScript tank = Game.Spawner.tankPrefab.Spawn(Game.Ahead(20f));
        tank.onTankSpawn(100f, 15f, false, null);
        tank.setDamage(100f);
        Assert.Equal(1, Constants.kill_count_tank);
    }

    [Fact]
    public void BossDeathCompletesTheLevel()
    {
        Game.Stage(10);
        int remaining = LMC.g_enemyUnitsRemaining;
        Game.Spawner.spawnBoss();
        // Spawning the boss adds one unit to the remaining count.
        Assert.Equal(remaining + 1, LMC.g_enemyUnitsRemaining);
        EnemyBossScript boss = Object.FindObjectOfType<EnemyBossScript>();
        Assert.Equal(300f, boss.health);
        boss.setDamage(300f);
        // The win screen appears between 4.9 s and 5.1 s after the 300 damage, and the kill is
        // reported as an analytics design event.
        Game.Run(4.9f);
        Assert.False(Game.Active("LevelComplete"));
        Game.Run(0.2f);
        Assert.True(Game.Active("LevelComplete/WinMedal"));
        Assert.True(Game.Logged("GameAnalytics: NewDesignEvent Level10:BossKiled"));
        Assert.Empty(Engine.Errors);
    }
}
