/*
 * Checks the rules the jobs rest on: zone scoring by height, finger-hit costs, repeated price
 * checks, ad results, the text fallback, saved locks and ring stacking. Most checks go through
 * GameRun, some call private methods by reflection or set fields directly.
 * Advertisement.TestResult and TestReady, once set, decide every later rewarded ad in that test.
 */
using System.Reflection;
using GlobalStats;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static GameRun;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Shown for a failed ad and for an ad that is not ready.
    /// </summary>
    const string AdError = "long toast: Failed to load the video. Check internet connection";

    [Fact]
    public void AddScores_grades_each_zone_by_height_inside_the_x_band_only()
    {
        // Each zone has its own height bands: at y 300, x 640 gives 3 but x 760 gives 2; x 270 and
        // 900 give 1, while 220 and 1040 fall outside and give 0.
        using var g = new GameRun().ToGame();
        (float x, float y, double points)[] taps =
        {
            (400, 300, 3), (520, 300, 3), (400, 500, 2), (520, 530, 2), (400, 600, 1), (520, 600, 1),
            (640, 300, 3), (760, 250, 3), (640, 470, 2), (760, 300, 2), (640, 600, 1), (760, 400, 1),
            (270, 700, 1), (900, 300, 1), (220, 300, 0), (1040, 300, 0)
        };
        foreach (var (x, y, points) in taps)
        {
            // Compares each tap's own gain, not the running total.
            var before = gameController.inst.Score;
            g.Tap(x, y);
            Assert.Equal(points, gameController.inst.Score - before);
        }
    }

    [Fact]
    public void A_zone_scores_once_until_the_tap_leaves_it_and_a_negative_zone_scores_zero()
    {
        using var g = new GameRun().ToGame();
        // A second tap at the same spot adds nothing, so Score stays 3.
        g.Tap(400, 300);
        g.Tap(400, 300);
        Assert.Equal(3, gameController.inst.Score);
        // Calls the private AddScores with zone −1: it adds nothing but still shows "+0" in a
        // second GoodText.
        typeof(gameController).GetMethod("AddScores", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(gameController.inst, new object[] { 400.0, 300.0, -1 });
        Assert.Equal(3, gameController.inst.Score);
        Assert.Equal("+0", Text("GoodText(Clone)#2"));
    }

    [Fact]
    public void A_finger_hit_costs_points_by_height_never_below_zero_and_one_life()
    {
        using var g = new GameRun().ToGame();
        Coins = 20;
        // Ten lives keep four hits from ending the game.
        gameController.inst.health = 10;
        // The cost falls with height: y 150 → 4, 400 → 3, 550 → 2, 700 → 1, so 20 coins become 16,
        // 13, 11, then 10.
        foreach (var (y, cost) in new[] { (150f, 4), (400f, 3), (550f, 2), (700f, 1) })
        {
            var (coins, lives) = (Coins, gameController.inst.health);
            g.Tap(340, y);
            Assert.Equal(cost, coins - Coins);
            Assert.Equal(lives - 1, gameController.inst.health);
        }

        // A cost of 4 with 2 coins stops at 0, and Score stays at 0.
        Coins = 2;
        g.Tap(340, 150);
        Assert.Equal(0, Coins);
        Assert.Equal(0, gameController.inst.Score);
    }

    [Fact]
    public void Taps_after_the_game_ends_change_nothing()
    {
        using var g = new GameRun().ToGame();
        Coins = 10;
        // Zero health ends the game on the next frames; invoking the tap button's onClick directly
        // afterwards leaves the coins at 10.
        gameController.inst.health = 0;
        g.Wait(0.5f);
        Assert.True(Shown("GameOver"));
        gameController.inst.screenNoda.onClick.Invoke();
        g.Wait(0.5f);
        Assert.Equal(10, Coins);
    }

    [Fact]
    public void Buying_checks_the_coins_again_on_yes()
    {
        using var g = new GameRun();
        Coins = 30;
        g.Click("Play");
        for (var i = 0; i < 3; i++) g.Click("Right");
        g.Click("Knife");
        // Coins drop below the price between the popup and Yes: nothing is charged and knife_1
        // stays 0.
        Coins = 10;
        g.Click("Yes");
        Assert.StartsWith("Do not have enough coins.", Text("PopupText"));
        Assert.Equal(10, Coins);
        Assert.Equal("0", Pref("knife_1"));
    }

    [Fact]
    public void A_life_is_not_sold_past_the_limit()
    {
        using var g = new GameRun().ToGame();
        // With lives already at the limit of 3, BuyLife takes no coins and shows no toast.
        Coins = 100;
        var lines = g.Click("BuyLife");
        Assert.Equal(100, Coins);
        Assert.Equal("3", Text("LivesText"));
        Assert.DoesNotContain(lines, l => l.Contains("toast"));
    }

    [Fact]
    public void Ads_that_are_skipped_fail_or_are_not_ready_give_nothing()
    {
        using var g = new GameRun();
        g.Click("Play");
        // Skipped only logs; Failed shows the error for coins and for a knife; not ready shows it
        // without starting an ad, and coins and knife_5 stay unchanged.
        Advertisement.TestResult = ShowResult.Skipped;
        g.Click("Coins");
        Assert.Contains("log: Ad skipped. Son, I am dissapointed in you", g.Click("Yes"));
        Advertisement.TestResult = ShowResult.Failed;
        g.Click("Coins");
        Assert.Contains(AdError, g.Click("Yes"));
        for (var i = 0; i < 5; i++) g.Click("Right");
        g.Click("Knife");
        Assert.Contains(AdError, g.Click("Yes"));
        Advertisement.TestReady = false;
        g.Click("Coins");
        var lines = g.Click("Yes");
        Assert.Contains(AdError, lines);
        Assert.DoesNotContain(lines, l => l.StartsWith("rewarded ad"));
        Assert.Equal(0, Coins);
        Assert.Equal("0", Pref("knife_5"));
    }

    [Fact]
    public void A_hand_ad_that_fails_leaves_the_hand_locked()
    {
        using var g = new GameRun().ToGame();
        // A failed ad leaves HandBlack saved as 0.
        Advertisement.TestResult = ShowResult.Failed;
        g.Click("Tools");
        g.Click("handcall(Clone)#2");
        Assert.Contains(AdError, g.Click("Yes"));
        Assert.Equal("0", Pref("HandBlack"));
    }

    [Fact]
    public void An_unknown_key_reads_parse_error()
    {
        Assert.Equal("parse error", Localization.inst.GetString("no_such_key"));
    }

    [Fact]
    public void First_run_saves_the_inspector_locks_and_later_runs_read_the_saved_ones()
    {
        using var g = new GameRun();
        g.Click("Play");
        // The first run saves the inspector's locks: ShopHand1 as 1, ShopHand0 as 0.
        Assert.Equal("1", Pref("ShopHand1"));
        Assert.Equal("0", Pref("ShopHand0"));
        // Preferences set by hand are read on restart: ShopHand0 becomes selectable and knife_7
        // unlocked, so Left equips 7.
        PlayerPrefs.SetInt("ShopHand0", 1);
        PlayerPrefs.SetInt("knife_7", 1);
        g.Restart();
        g.Click("Play");
        Assert.False(Shown("ShopHand0Lock"));
        g.Click("ShopHand1");
        g.Click("ShopHand0");
        Assert.True(Shown("ShopHand0Selected"));
        Assert.False(Shown("ShopHand1Selected"));
        g.Click("Left");
        Assert.False(Shown("KnifeLock"));
        Assert.Equal(7, GlobalObserver.inst.knifeNumber);
    }

    [Fact]
    public void Rings_stack_unless_one_needs_clearing_and_other_items_go_one_at_a_time()
    {
        using var g = new GameRun().ToGame();
        // Unlocks the second ring and second tattoo by preference.
        PlayerPrefs.SetInt("ring_silver", 1);
        PlayerPrefs.SetInt("tattoo_skull", 1);
        g.Click("Tools");
        g.Click("RingButton");
        g.Click("handcall(Clone)");
        // Gold and silver stack, ring_big clears both, picking gold clears big, and picking gold
        // again takes it off.
        g.Click("handcall(Clone)#2");
        Assert.True(Shown("ring_gold") && Shown("ring_silver"));
        g.Click("handcall(Clone)#3");
        Assert.True(Shown("ring_big"));
        Assert.False(Shown("ring_gold") || Shown("ring_silver"));
        g.Click("handcall(Clone)");
        Assert.True(Shown("ring_gold"));
        Assert.False(Shown("ring_big"));
        g.Click("handcall(Clone)");
        Assert.False(Shown("ring_gold"));
        g.Click("TattooButton");
        g.Click("handcall(Clone)");
        // A second tattoo replaces the first instead of stacking.
        g.Click("handcall(Clone)#2");
        Assert.True(Shown("tattoo_skull"));
        Assert.False(Shown("tattoo_rose"));
    }
}
