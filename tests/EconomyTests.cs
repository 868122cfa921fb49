/*
 * Checks the energy timer, the menu's level map, the coin and cash offer picker, and the result
 * screen's payouts and rate-us prompt. It reads PreferenceManager values, HUD text and lines
 * written to the engine log. Energy is read back through EnergyHandler by scaling its percentage
 * by MAX_ENERGY. ShowResultAgain hides the result screen and shows it again, so counters tied to
 * showing it advance without playing another stage. Game.Fresh in the constructor runs before each
 * test, so saved preferences and static counters such as the rate-us counter start clear.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Energy, the level map's folding, the closest coin and cash offers and the result screen's
/// rewards and rate-us prompt.
/// </summary>
public class EconomyTests
{
    /// <summary>
    /// The log line expected when rating opens the store page.
    /// </summary>
    const string RateUsLine = "Application: OpenURL market://details?id=com.mountain.sniper.shooting.commandoe";

    public EconomyTests()
    {
        Game.Fresh();
    }

    static float Energy
    {
        // Turns the handler's fraction back into energy points, so it can be compared with
        // PreferenceManager values.
        get { return EnergyHandler.Instance.getEnergyInPercent() * EnergyHandler.MAX_ENERGY; }
    }

    /// <summary>Shows the stage's result screen once more, as the next finished stage does.</summary>
    static void ShowResultAgain()
    {
        Methods.getHud().disableLvlComplete();
        Methods.getHud().lvlComplete();
    }

    [Fact]
    public void EnergyRefillsOnePointEvery30SecondsOfRealTimeUpTo100()
    {
        // 98.5 plus 30 s of refill is 99.5. With half a point, 15 s, still to go, the label shows
        // the whole 99.
        PreferenceManager.setEnergy(98.5f);
        Game.Menus();
        Game.Run(30f);
        Assert.Equal(99.5f, Energy, 1);
        Assert.Equal(15f, EnergyHandler.REMAINING_TIME_IN_SECONDS, 0);
        Assert.Equal("99/100", Game.Text("TopBar/EnergyText"));
        // Another 30 s refills even with the game paused. 100.5 is capped at 100, the timer drops
        // to 0, and the label reads FULL.
        Methods.pauseGame();
        Game.Run(30f);
        Assert.Equal(100f, Energy);
        Assert.Equal(0f, EnergyHandler.REMAINING_TIME_IN_SECONDS);
        Assert.Equal("FULL", Game.Text("TopBar/EnergyTimeText"));
    }

    // Credited at scene load from the saved time: 600 s away is 20 energy, 3000 s or more a full bar.
    // The engine's resume event after the load credits none of it again.
    [Theory]
    [InlineData(50f, 600, 70f)]
    [InlineData(95f, 600, 100f)]
    [InlineData(0f, 4000, 100f)]
    public void TimeAwayIsCreditedAtLoadUpTo100(float saved, int secondsAway, float loaded)
    {
        PreferenceManager.setEnergy(saved);
        // The away time is written as DateTime.ToBinary text. 95 plus 20 is capped at 100, and
        // 4000 s fills an empty bar.
        PlayerPrefs.SetString("sysString", System.DateTime.Now.AddSeconds(-secondsAway).ToBinary().ToString());
        Game.Menus();
        Assert.Equal(loaded, PreferenceManager.getEnergy(), 1);
        Assert.Equal(loaded, Energy, 1);
        // A resume event right after the load must leave energy at the value credited at load.
        Engine.ApplicationPause(false);
        Assert.Equal(loaded, Energy, 1);
    }

    [Fact]
    public void EachLevelConsumesTenEnergyAndBelowTenNoneIsAvailable()
    {
        // Loaded without running a frame, so no refill blurs the boundary at exactly 10.
        PreferenceManager.setEnergy(20f);
        Engine.LoadScene("Menus");
        EnergyHandler energy = EnergyHandler.Instance;
        // 20 minus 10 leaves 10, which still counts as available; the next level brings it to 0,
        // which does not.
        energy.consumeEnergyForLevel();
        Assert.Equal(10f, PreferenceManager.getEnergy());
        Assert.True(energy.isEnergyAvailable());
        energy.consumeEnergyForLevel();
        Assert.Equal(0f, PreferenceManager.getEnergy());
        Assert.False(energy.isEnergyAvailable());
        // Consuming does not check: it goes below zero.
        energy.consumeEnergyForLevel();
        Assert.Equal(-10f, PreferenceManager.getEnergy());
    }

    [Fact]
    public void LevelMapFoldsLevelsPast15IntoItsFifteenSlots()
    {
        Game.Menus();
        // Each pair is a saved level and the one map slot whose collider should be enabled: 16 and
        // 31 wrap to slot 1, while 15 and 30 use slot 15.
        int[][] cases = { new[] { 15, 15 }, new[] { 16, 1 }, new[] { 30, 15 }, new[] { 31, 1 } };
        foreach (int[] c in cases)
        {
            PreferenceManager.setLevelNumber(c[0]);
            Game.Tap("MainMenu/btnPlay", "OnPlayButtonPressed");
            for (int slot = 1; slot <= 15; slot++)
            {
                Assert.Equal(slot == c[1], Game.Get<Collider>("LevelMap/Level" + slot).enabled);
            }
            // Back closes the map, so the next case opens it again with the new level.
            Game.Tap("TopBar/btnBack", "onBackPressed");
        }
    }

    [Fact]
    public void ClosestOfferIsTheFirstPackAtLeastAsBigAsNeededElseTheLastOne()
    {
        // Coin packs here are 500, 1200 and 3000, and cash packs 1000, 5000 and 30000. A
        // requirement equal to a pack picks that pack, one just above picks the next, and one
        // above every pack falls back to the largest.
        AdManager.showClosestOffer(true, 500);
        AdManager.showClosestOffer(true, 501);
        AdManager.showClosestOffer(true, 5000);
        AdManager.showClosestOffer(false, 1000);
        AdManager.showClosestOffer(false, 1001);
        AdManager.showClosestOffer(false, 40000);
        Assert.True(Game.Logged("Showing Coin Offer 500\t Required Were 500"));
        Assert.True(Game.Logged("Showing Coin Offer 1200\t Required Were 501"));
        Assert.True(Game.Logged("Showing Coin Offer 3000\t Required Were 5000"));
        Assert.True(Game.Logged("Showing Cash Offer 1000\t Required Were 1000"));
        Assert.True(Game.Logged("Showing Cash Offer 5000\t Required Were 1001"));
        Assert.True(Game.Logged("Showing Cash Offer 30000\t Required Were 40000"));
        // These calls also start a purchase of the 30000 cash product.
        Assert.Contains(Engine.Lines, line => line.StartsWith("GoogleIAB: purchaseProduct cash_30000 "));
        // Only coin offers join the promo trail.
        Assert.Equal(":BuyCoins500:BuyCoins1200:BuyCoins3000", Constants.promoString);
    }

    [Fact]
    public void LostStagePaysOnlyTheKillBonusAndShowsNoNegativeHealth()
    {
        Game.Stage(4);
        // Stage stats are set by hand: a bonus of 25, four kills and two headshot coins, with
        // health below zero.
        Constants.killBonus = 25;
        Constants.kill_count_male = 3;
        Constants.kill_count_Female = 1;
        Constants.totalCoinsByHeadShots = 2;
        Game.Player.setHealth(-5f);
        // The loss pays only the 25 bonus in cash and no coins, shows health as 0 and offers no
        // Continue.
        Methods.getHud().gameOver();
        Assert.Equal("25", Game.Text("LevelComplete/CashText"));
        Assert.Equal(25, PreferenceManager.getPlayerCash());
        Assert.Equal(0, PreferenceManager.getPlayerCoins());
        Assert.Equal("0", Game.Text("LevelComplete/PlayerHealthText"));
        Assert.True(Game.Active("LevelComplete/FailMedal"));
        Assert.False(Game.Active("LevelComplete/btnContinue"));
    }

    [Fact]
    public void RateUsShowsOnEveryThirdResultScreenAndALevelUpPutsTheCounterBackToTwo()
    {
        Game.Stage(4);
        // This is the first showing, and each ShowResultAgain adds one more: the second brings no
        // prompt, the third does.
        Methods.getHud().lvlComplete();
        ShowResultAgain();
        Assert.False(Game.Active("RateUs"));
        ShowResultAgain();
        Assert.True(Game.Active("RateUs"));
        Game.Tap("RateUs/btnLater", "onLater");
        // After Later, the fourth and fifth showings come without a prompt.
        ShowResultAgain();
        ShowResultAgain();
        Assert.False(Game.Active("RateUs"));
        // XP of 100 turns the sixth showing into a level-up. The prompt gives way to it and the
        // counter is left at 2, so the seventh showing prompts again, with rating still not
        // recorded.
        PreferenceManager.setXp(100);
        ShowResultAgain();
        Assert.True(Game.Active("LevelComplete/LevelUp"));
        Assert.False(Game.Active("RateUs"));
        Assert.Equal(2, Constants.RATEUS_COUNTER);
        ShowResultAgain();
        Assert.True(Game.Active("RateUs"));
        Assert.False(PreferenceManager.HasRatedUs);
    }

    [Fact]
    public void RatingOpensTheStorePageAndStopsTheRateUsCounter()
    {
        // The counter is preset to 2, so the stage's first result screen already prompts.
        Constants.RATEUS_COUNTER = 2;
        Game.Stage(4);
        Methods.getHud().lvlComplete();
        Assert.True(Game.Active("RateUs"));
        Game.Tap("RateUs/btnRate", "onRate");
        Assert.True(PreferenceManager.HasRatedUs);
        Assert.True(Game.Logged(RateUsLine));
        Assert.False(Game.Active("RateUs"));
        // After rating, three more showings leave the counter at 3 and never reopen the prompt.
        for (int i = 0; i < 3; i++)
        {
            ShowResultAgain();
        }
        Assert.Equal(3, Constants.RATEUS_COUNTER);
        Assert.False(Game.Active("RateUs"));
    }
}
