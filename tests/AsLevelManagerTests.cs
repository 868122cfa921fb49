/*
 * Checks AsLevelManager's plan against fixed numbers for each level: enemy counts, health before
 * and after the game tutorial flag, stars, stage cash and the order of enemy ids. Some tests also
 * write static Constants fields that the plan reads, such as kill counts and the mission type.
 * xUnit creates a new instance for each test, so the constructor runs Game.Fresh before every
 * test.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// The level plan: enemy counts per level, per-type health, stars, stage cash and the spawn order.
/// </summary>
public class AsLevelManagerTests
{
    public AsLevelManagerTests()
    {
        Game.Fresh();
    }

    // Levels 1 to 6 each have their own hand-set mix; above 6 each type counts start + level /
    // increment, capped at its max, and the total is their sum.
    [Theory]
    [InlineData(1, 3, 3, -1, -1)]
    [InlineData(2, 5, 5, -1, -1)]
    [InlineData(3, 3, 2, 1, -1)]
    [InlineData(4, 4, 3, 1, -1)]
    [InlineData(5, 5, 3, 2, -1)]
    [InlineData(6, 4, 1, 2, 1)]
    [InlineData(7, 10, 4, 3, 3)]
    [InlineData(20, 21, 7, 7, 7)]
    public void EnemyCountsAreSetPerLevelUpToSixAndComputedAbove(int level, int total, int male, int female, int fat)
    {
        // A -1 expected for a type means it is not in that level's mix. Level 7 sums 4 + 3 + 3 =
        // 10; at level 20 each type is at its cap of 7, so 21.
        AsLevelManager plan = new AsLevelManager(level);
        Assert.Equal(total, plan.getTotalEnemies());
        Assert.Equal(new[] { male, female, fat }, new[] { plan.getEnemyCount(0), plan.getEnemyCount(1), plan.getEnemyCount(2) });
        // Building the plan also writes Constants.total_count_*, where a missing type is stored as
        // 0 instead of -1.
        Assert.Equal(new[] { System.Math.Max(male, 0), System.Math.Max(female, 0), System.Math.Max(fat, 0) },
            new[] { Constants.total_count_male, Constants.total_count_female, Constants.total_count_fat });
    }

    [Fact]
    public void EnemyHealthIsAFlat30UntilTheGameTutorialIsShownThenFollowsTheFormula()
    {
        AsLevelManager plan = new AsLevelManager(10);
        for (int type = 0; type < 3; type++)
        {
            Assert.Equal(30f, plan.getEnemyHealth(type));
        }
        // The flag is set after this plan was built and its health changes, so health is worked
        // out at each call, not fixed when the plan is built.
        PreferenceManager.setGameTutorialShown();
        // At level 10 the expected values fit base + (level - first level with that type) / base +
        // 2: 10 + 9/10 + 2, 15 + 7/15 + 2 and 20 + 5/20 + 2.
        Assert.Equal(12.9f, plan.getEnemyHealth(0), 4);
        Assert.Equal(15f + 7f / 15f + 2f, plan.getEnemyHealth(1), 4);
        Assert.Equal(22.25f, plan.getEnemyHealth(2), 4);
        // Below its unlock level (5) the middle term goes negative: 20 + (1 - 5) / 20 + 2.
        Assert.Equal(21.8f, new AsLevelManager(1).getEnemyHealth(2), 4);
    }

    [Fact]
    public void StageBonusGivesASecondStarFrom70PercentHealth()
    {
        AsLevelManager plan = new AsLevelManager(4);
        // Even negative health still earns one star; 70 is the inclusive edge, and 69.9 just
        // misses it.
        Assert.Equal(1, plan.calculateStagebonus(-5f));
        Assert.Equal(1, plan.calculateStagebonus(69f));
        Assert.Equal(1, plan.calculateStagebonus(69.9f));
        Assert.Equal(2, plan.calculateStagebonus(70f));
        Assert.Equal(2, plan.calculateStagebonus(100f));
    }

    // Male kills weigh 10, female 60, fat 3; the sum times a random 0.5 to 0.7 is cut to a whole
    // number before the (1x) booster's rounding up.
    [Fact]
    public void StageCashIsTheWeightedKillsTimesARandomFactorFromHalfTo70Percent()
    {
        AsLevelManager plan = new AsLevelManager(4);
        // With no kills yet, the weighted sum is 0, and so is the cash.
        Assert.Equal(0, plan.calculateStageCompletionCash());
        // Each row is male, female and fat kills, then their weighted sum: for example 1×10 + 1×60
        // + 10×3 = 100.
        int[][] cases = { new[] { 10, 0, 0, 100 }, new[] { 0, 1, 0, 60 }, new[] { 0, 0, 10, 30 }, new[] { 1, 1, 10, 100 } };
        foreach (int[] c in cases)
        {
            Constants.kill_count_male = c[0];
            Constants.kill_count_Female = c[1];
            Constants.kill_count_Fat = c[2];
            HashSet<int> seen = new HashSet<int>();
            for (int i = 0; i < 200; i++)
            {
                int cash = plan.calculateStageCompletionCash();
                // The top bound assumes a factor below 0.7: 0.7f × 100 rounds to 70 in float, and
                // the -0.001 before the cast makes it 69, so the range is 50..69; a sum of 60
                // gives 30..41 and a sum of 30 gives 15..20.
                Assert.InRange(cash, c[3] / 2, (int)(c[3] * 0.7f - 0.001f));
                seen.Add(cash);
            }
            // 200 draws make reaching both ends likely, so a factor range narrower than 0.5 to 0.7
            // fails here.
            Assert.Contains(c[3] / 2, seen);
            Assert.Contains((int)(c[3] * 0.7f - 0.001f), seen);
        }
    }

    [Fact]
    public void SpawnOrderWrapsAroundToRepeatInKillNUnits()
    {
        // Level 4 has 3 male and 1 female, so one round is 4 ids.
        AsLevelManager plan = new AsLevelManager(4);
        List<int> first = new List<int>(), second = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            first.Add(plan.generateEnemyId());
        }
        Assert.True(plan.isLastEnemy());
        for (int i = 0; i < 4; i++)
        {
            second.Add(plan.generateEnemyId());
        }
        // In the default KillNUnits mode, asking past the last enemy starts the same sequence
        // again.
        Assert.Equal(first, second);
        Assert.Equal(3, first.FindAll(id => id == 0).Count);
        Assert.Single(first.FindAll(id => id == 1));
    }

    [Fact]
    public void SpawnOrderRunsOutWithMinusOneInKillTUnit()
    {
        // The mission type is a static that the plan reads when it is built; the finally restores
        // KillNUnits even when an assertion throws.
        Constants.currentMissionType = Constants.MissionType.KillTUnit;
        try
        {
            AsLevelManager plan = new AsLevelManager(4);
            List<int> ids = new List<int>();
            for (int i = 0; i < 4; i++)
            {
                ids.Add(plan.generateEnemyId());
            }
            // Only which ids come out is checked here, so the list is sorted first.
            ids.Sort();
            Assert.Equal(new[] { 0, 0, 0, 1 }, ids);
            // Once all 4 are spent, every further call keeps giving -1.
            Assert.Equal(-1, plan.generateEnemyId());
            Assert.Equal(-1, plan.generateEnemyId());
        }
        finally
        {
            Constants.currentMissionType = Constants.MissionType.KillNUnits;
        }
    }
}
