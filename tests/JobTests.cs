/*
 * Drives the game through its jobs as a player would, using GameRun to click named objects, tap
 * screen points, press Escape and let time pass, then reading the printed device lines, sprite
 * names, texts and saved preferences. Each test builds its own GameRun, whose preference folder
 * survives Restart and is deleted on Dispose, so Restart shows what was saved. Some tests set
 * coins, lives or limits straight on GlobalObserver or gameController before acting, so the next
 * screen or tap sees those values.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GlobalStats;
using UnityEngine;
using Xunit;
using static GameRun;

/// <summary>One test for each job of DESIGN.md, run from the start as a player would.</summary>
public class JobTests
{
    /// <summary>
    /// Printed when the menu interstitial shows; J01, J19 and J20 look for it in a click's output.
    /// </summary>
    const string Interstitial = "interstitial ad shown: interstitial-menu";
    /// <summary>
    /// Printed when a rewarded video starts; its completion is what pays coins or unlocks an item.
    /// </summary>
    const string RewardedAd = "rewarded ad shown: rewardedVideo";

    [Fact]
    public void J01_menu_plays_opens_links_and_quits()
    {
        // Constructing GameRun already loads scene 0 and runs half a second, so the looping music
        // line is in Out before any click.
        using var g = new GameRun();
        Assert.Contains("sound game_loop volume 1 loop", g.Out);
        Assert.Contains("opens URL market://search?q=pub:SelteMex", g.Click("More"));
        Assert.Contains("opens URL https://app.example/privacy", g.Click("PrivacyPolicy"));
        // Play both shows the interstitial and moves to scene 1, the knife screen.
        Assert.Contains(Interstitial, g.Click("Play"));
        Assert.Equal(1, Player.Scene);
        // Back returns to the menu, where Escape quits instead of loading another scene.
        g.Click("Back");
        Assert.Contains("app quits", g.Back());
    }

    [Fact]
    public void J02_sound_button_toggles_the_saved_mute()
    {
        using var g = new GameRun();
        // Sound flips the mute: the sprite becomes sound_off and the preference string becomes
        // True.
        g.Click("Sound");
        Assert.Equal("sound_off", Sprite("Sound"));
        Assert.Equal("True", Pref("sound_mute"));
        // While muted the click sound still plays, only at volume 0.
        Assert.Contains("sound click volume 0", g.Click("More"));
        // Restart keeps the preference folder, so the muted sprite comes back without any click.
        g.Restart();
        Assert.Equal("sound_off", Sprite("Sound"));
        g.Click("Sound");
        Assert.Equal("sound_on", Sprite("Sound"));
        // A newly added AudioSource goes first in SoundController's src list, and the next click
        // must still report volume 1 through it.
        SoundController.Instance.src.Insert(0, SoundController.Instance.gameObject.AddComponent<AudioSource>());
        Assert.Contains("sound click volume 1", g.Click("More"));
    }

    [Fact]
    public void J03_knife_carousel_wraps_saves_and_equips_unlocked_knives()
    {
        using var g = new GameRun();
        g.Click("Play");
        // With nothing saved the carousel opens on knife_2, which is unlocked and equipped.
        Assert.Equal("knife_2", Sprite("Knife"));
        Assert.False(Shown("KnifeLock"));
        // Left from the first position wraps to knife_7, which is locked behind an ad, so no price
        // shows and knifeNumber stays 2.
        g.Click("Left");
        Assert.Equal("knife_7", Sprite("Knife"));
        Assert.True(Shown("KnifeLock"));
        Assert.Equal("lock_ads", Sprite("LockIcon"));
        Assert.False(Shown("KnifePrice"));
        Assert.Equal(2, GlobalObserver.inst.knifeNumber);
        // Two Rights go back past knife_2 to knife_0; an unlocked knife is equipped as soon as it
        // is shown.
        g.Click("Right");
        g.Click("Right");
        Assert.Equal("knife_0", Sprite("Knife"));
        Assert.Equal(0, GlobalObserver.inst.knifeNumber);
        // Two more Rights pass an unlocked item, which sets knifeNumber to 4, and stop on the
        // 25-coin knife, which leaves it at 4.
        g.Click("Right");
        g.Click("Right");
        Assert.Equal("25", Text("KnifePrice"));
        Assert.Equal(4, GlobalObserver.inst.knifeNumber);
        // After a restart the carousel opens on knife_1, not on knife_2, so its position comes
        // from saved settings.
        g.Restart();
        g.Click("Play");
        Assert.Equal("knife_1", Sprite("Knife"));
    }

    [Fact]
    public void J04_a_knife_for_coins_is_bought_or_offers_an_ad()
    {
        using var g = new GameRun();
        // Coins are set before the knife screen opens, so the price check sees 100.
        Coins = 100;
        g.Click("Play");
        // Three Rights from the starting knife reach the 25-coin knife, the one shown as locked in
        // J03.
        for (var i = 0; i < 3; i++) g.Click("Right");
        g.Click("Knife");
        Assert.Equal("The element costs 25 coins. Buy item?", Text("PopupText"));
        // Yes pays the price (100 − 25 = 75), saves knife_1 as 1, equips it and closes the popup.
        g.Click("Yes");
        Assert.Equal(75, Coins);
        Assert.Equal("1", Pref("knife_1"));
        Assert.Equal(1, GlobalObserver.inst.knifeNumber);
        Assert.False(Shown("KnifeLock"));
        Assert.False(Shown("PopupPanel"));
        // With 10 coins the next priced knife offers an ad instead; the finished ad pays 200, so
        // 10 becomes 210.
        Coins = 10;
        g.Click("Right");
        g.Click("Knife");
        Assert.StartsWith("Do not have enough coins.", Text("PopupText"));
        Assert.Contains(RewardedAd, g.Click("Yes"));
        Assert.Equal(210, Coins);
    }

    [Fact]
    public void J05_a_knife_for_an_ad_unlocks_when_the_ad_finishes()
    {
        using var g = new GameRun();
        g.Click("Play");
        // Five Rights reach the knife that unlocks by ad rather than by coins.
        for (var i = 0; i < 5; i++) g.Click("Right");
        g.Click("Knife");
        Assert.Equal("Open new element for viewing ads?", Text("PopupText"));
        // The ad runs within the same click; its completion saves knife_5, hides the lock and
        // equips it.
        Assert.Contains(RewardedAd, g.Click("Yes"));
        Assert.Equal("1", Pref("knife_5"));
        Assert.False(Shown("KnifeLock"));
        Assert.Equal(5, GlobalObserver.inst.knifeNumber);
    }

    [Fact]
    public void J06_coins_for_an_ad()
    {
        using var g = new GameRun();
        g.Click("Play");
        g.Click("Coins");
        // The reward is 200 coins from zero, shown at once in CoinsText with the coins sound.
        Assert.Equal("Viewing ads for 200 coins?", Text("PopupText"));
        var lines = g.Click("Yes");
        Assert.Contains(RewardedAd, lines);
        Assert.Contains("sound coins volume 1", lines);
        Assert.Equal("200", Text("CoinsText"));
    }

    [Fact]
    public void J07_game_mode_is_saved_and_highlighted_and_coins_shown()
    {
        using var g = new GameRun();
        Coins = 42;
        g.Click("Play");
        // With no saved mode Limited is highlighted, and coins set before Play show as 42.
        Assert.Equal("mode_selected", Sprite("Limited"));
        Assert.Equal("mode_idle", Sprite("Infinity"));
        Assert.Equal("42", Text("CoinsText"));
        // Choosing a mode saves its name as a string under bGameType and sets actualType.
        g.Click("Infinity");
        Assert.Equal("Infinity", Pref("bGameType"));
        Assert.Equal(GametypeEnum.Infinity, GlobalObserver.inst.actualType.type);
        // After Restart the saved Infinity is the highlighted mode.
        g.Restart();
        g.Click("Play");
        Assert.Equal("mode_selected", Sprite("Infinity"));
        Assert.Equal("mode_idle", Sprite("Limited"));
    }

    [Fact]
    public void J08_play_starts_the_game_with_an_unlocked_knife_only()
    {
        using var g = new GameRun();
        g.Click("Play");
        // Three Rights leave a locked knife on show, so PlayGame stays on scene 1 and opens the
        // buy popup.
        for (var i = 0; i < 3; i++) g.Click("Right");
        g.Click("PlayGame");
        Assert.Equal(1, Player.Scene);
        Assert.True(Shown("PopupPanel"));
        // No closes the popup; three Lefts return to the starting unlocked knife, and PlayGame
        // then loads scene 2.
        g.Click("No");
        for (var i = 0; i < 3; i++) g.Click("Left");
        g.Click("PlayGame");
        Assert.Equal(2, Player.Scene);
        // Entering the game saves handNumber; either 0 or 1 is accepted.
        Assert.Contains(Pref("handNumber"), new[] { "0", "1" });
        Assert.True(Shown("HandWhite(Clone)"));
    }

    [Fact]
    public void J09_taps_score_between_fingers_and_cost_lives_on_them()
    {
        using var g = new GameRun().ToGame();
        Coins = 100;
        // A tap at (400, 300) lands between fingers in a top band: +3 with the miss_2 sound and
        // splash_2.
        var hit = g.Tap(400, 300);
        Assert.Contains("sound miss_2 volume 1", hit);
        Assert.Equal("+3", Text("GoodText(Clone)"));
        Assert.Equal("splash_2", Sprite("Splash(Clone)"));
        Assert.Equal("3", Text("ScoreText"));
        g.Tap(520, 300);
        // A tap at (340, 650) hits a finger: it vibrates, plays fail, shows −1 and leaves a blood
        // splash as the third splash.
        var cut = g.Tap(340, 650);
        Assert.Contains("vibrate 100 ms", cut);
        Assert.Contains("sound fail volume 1", cut);
        Assert.Equal("-1", Text("BadText(Clone)"));
        Assert.StartsWith("blood_", Sprite("Splash(Clone)#3"));
        Assert.Equal("2", Text("LivesText"));
        // Points go to both Score and coins, and a finger hit takes from both: coins read 100 + 3
        // + 3 − 1 = 105.
        Assert.Equal(105, Coins);
        // Two more finger hits use up the three lives and show GameOver; EndScore reads 105 − 2 =
        // 103 and Score 6 − 3 = 3.
        g.Tap(340, 650);
        Assert.False(Shown("GameOver"));
        g.Tap(340, 650);
        Assert.True(Shown("GameOver"));
        Assert.Equal("103", Text("EndScore"));
        Assert.Equal("3", Text("GameScore"));
        // Once the game is over, TapArea is hidden, so no more taps can reach it.
        Assert.False(Shown("TapArea"));
    }

    [Fact]
    public void J10_limited_mode_counts_down_and_ends()
    {
        using var g = new GameRun().ToGame("Limited");
        // Limited starts at 30 seconds; Wait(10) advances exactly ten, because Wait subtracts the
        // half second its Lines adds.
        Assert.Equal("30", Text("TimerText"));
        g.Wait(10);
        Assert.Equal("20", Text("TimerText"));
        Assert.False(Shown("GameOver"));
        g.Wait(20);
        // At zero the timer reads 00 and the game is over.
        Assert.Equal("00", Text("TimerText"));
        Assert.True(Shown("GameOver"));
    }

    [Fact]
    public void J11_the_hammer_strikes_from_the_side_and_scores_the_same()
    {
        using var g = new GameRun();
        g.Click("Play");
        // Two Rights from the starting knife select the item that plays as a hammer; Infinity
        // avoids the timer.
        g.Click("Right");
        g.Click("Right");
        g.Click("Infinity");
        g.Click("PlayGame");
        Assert.True(Shown("Hammer"));
        Assert.False(Shown("Knife"));
        // The same tap as J09 scores the same +3 but plays miss_4, and the hammer sits beyond x
        // 1080.
        Assert.Contains("sound miss_4 volume 1", g.Tap(400, 300));
        Assert.Equal("+3", Text("GoodText(Clone)"));
        Assert.True(Player.Find("Hammer").transform.localPosition.x > 1080);
    }

    [Fact]
    public void J12_zone_image_mode_scores_only_the_lit_zone_which_then_moves()
    {
        using var g = new GameRun(zoneImage: true).ToGame();
        // Lit lists which of the six zone images (1 to 6) are showing.
        int[] Lit() => Enumerable.Range(1, 6).Where(i => Shown("zoneImage" + i + "p")).ToArray();
        // x[i] is a tap x inside zone i; index 0 is not used.
        float[] x = { 0, 270, 400, 520, 640, 760, 900 };
        var lit = Assert.Single(Lit());
        // Taps a zone that is not lit (zone 3 when 2 is lit, else zone 2); with zone images on, it
        // earns nothing.
        g.Tap(x[lit == 2 ? 3 : 2], 300);
        Assert.Equal(0, Coins);
        // Tapping the lit zone earns coins and moves the light to another single zone.
        g.Tap(x[lit], 300);
        Assert.True(Coins > 0);
        Assert.NotEqual(lit, Assert.Single(Lit()));
        // ZoneImageEventCall hides every zone image when isZoneImage is off and lights exactly one
        // when it is on.
        gameController.inst.isZoneImage = false;
        gameController.inst.ZoneImageEventCall();
        Assert.Empty(Lit());
        gameController.inst.isZoneImage = true;
        gameController.inst.ZoneImageEventCall();
        Assert.Single(Lit());
    }

    [Fact]
    public void J13_tools_panel_pauses_the_game()
    {
        using var g = new GameRun().ToGame("Limited");
        // Opening Tools hides TapArea and the timer, shows HandPicker and switches the Tools
        // sprite.
        g.Click("Tools");
        Assert.False(Shown("TapArea"));
        Assert.False(Shown("Timer"));
        Assert.True(Shown("HandPicker"));
        Assert.Equal("tools_open", Sprite("Tools"));
        // TimeGame stays put for three seconds while the panel is open, so the game is paused.
        var time = gameController.inst.TimeGame;
        g.Wait(3);
        Assert.Equal(time, gameController.inst.TimeGame);
        // Closing Tools brings back the tap area and timer, and the clock runs again.
        g.Click("Tools");
        g.Wait(2);
        Assert.True(Shown("TapArea"));
        Assert.True(Shown("Timer"));
        Assert.False(Shown("HandPicker"));
        Assert.True(gameController.inst.TimeGame < time);
    }

    [Fact]
    public void J14_hand_picker_choices_are_saved_and_come_back()
    {
        using var g = new GameRun().ToGame();
        g.Click("Tools");
        // The hand list shows the white and black hand icons, and the Nails category is offered
        // with the white hand.
        Assert.Equal("handwhite_icon", Sprite("Icon"));
        Assert.Equal("handblack_icon", Sprite("Icon#2"));
        Assert.True(Shown("NailsButton"));
        // The black hand is unlocked by preference before its button is clicked.
        PlayerPrefs.SetInt("HandBlack", 1);
        g.Click("HandButton");
        g.Click("HandButton");
        // healthLimit is 5 only while the hand is picked, yet LivesText still reads 5 afterwards,
        // so picking a hand refills lives to the limit in force then.
        GlobalObserver.inst.healthLimit = 5;
        g.Click("handcall(Clone)#2");
        GlobalObserver.inst.healthLimit = 3;
        Assert.Equal("5", Text("LivesText"));
        Assert.True(Shown("HandBlack(Clone)"));
        Assert.False(Shown("HandWhite(Clone)"));
        // Nails are not offered for the black hand.
        Assert.False(Shown("NailsButton"));
        // Picks the first item of the ring, bracelet and tattoo lists.
        foreach (var category in new[] { "RingButton", "BraceletButton", "TattooButton" })
        {
            g.Click(category);
            g.Click("handcall(Clone)");
        }

        // After a restart the hand and all three decorations come back from saved settings.
        g.Restart();
        g.ToGame();
        Assert.True(Shown("HandBlack(Clone)"));
        Assert.True(Shown("ring_gold"));
        Assert.True(Shown("bracelet_leather"));
        Assert.True(Shown("tattoo_rose"));
    }

    [Fact]
    public void J15_locked_decorations_cost_coins_and_locked_hands_an_ad()
    {
        using var g = new GameRun().ToGame();
        Coins = 100;
        g.Click("Tools");
        g.Click("RingButton");
        // The second ring costs 75: 100 − 75 = 25, ring_silver is saved as 1 and its lock
        // disappears.
        g.Click("handcall(Clone)#2");
        Assert.Equal("The element costs 75 coins. Buy item?", Text("PopupText"));
        g.Click("Yes");
        Assert.Equal(25, Coins);
        Assert.Equal("1", Pref("ring_silver"));
        Assert.False(Shown("Lock"));
        g.Click("BraceletButton");
        // The second bracelet costs more than the 25 left, so the popup offers an ad instead.
        g.Click("handcall(Clone)#2");
        Assert.StartsWith("Do not have enough coins.", Text("PopupText"));
        g.Click("No");
        g.Click("HandButton");
        // A locked hand is unlocked by an ad, never by coins; the finished ad saves HandBlack as
        // 1.
        g.Click("handcall(Clone)#2");
        Assert.Equal("Open new element for viewing ads?", Text("PopupText"));
        Assert.Contains(RewardedAd, g.Click("Yes"));
        Assert.Equal("1", Pref("HandBlack"));
    }

    [Fact]
    public void J16_a_life_costs_25_coins()
    {
        using var g = new GameRun().ToGame();
        // A finger hit at y 650 costs 1 coin and a life: 30 → 29 and 3 → 2 lives; BuyLife then
        // costs 25, leaving 4 and 3 lives.
        Coins = 30;
        g.Tap(340, 650);
        Assert.Equal("2", Text("LivesText"));
        Assert.Contains("sound recover volume 1", g.Click("BuyLife"));
        Assert.Equal("3", Text("LivesText"));
        Assert.Equal(4, Coins);
        // The next hit leaves 3 coins and 2 lives; BuyLife with fewer than 25 shows a toast and
        // sells nothing.
        g.Tap(340, 650);
        Assert.Contains("long toast: Do not have enough coins.", g.Click("BuyLife"));
        Assert.Equal("2", Text("LivesText"));
    }

    [Fact]
    public void J17_vibration_and_sound_buttons_are_saved()
    {
        using var g = new GameRun().ToGame();
        // The in-game Vibro and Sound buttons save their mute as True strings.
        g.Click("Vibro");
        g.Click("Sound");
        Assert.Equal("True", Pref("vibro_mute"));
        Assert.Equal("True", Pref("sound_mute"));
        // With both muted, a finger hit neither vibrates nor plays the fail sound.
        var cut = g.Tap(340, 650);
        Assert.DoesNotContain("vibrate 100 ms", cut);
        Assert.DoesNotContain(cut, l => l.StartsWith("sound fail"));
        g.Restart();
        g.ToGame();
        Assert.Equal("vibro_off", Sprite("Vibro"));
        Assert.Equal("sound_off", Sprite("Sound"));
    }

    [Fact]
    public void J18_share_sends_a_screenshot_with_the_score()
    {
        using var g = new GameRun().ToGame();
        // Coins are set to 7 because the shared text reports the coin total as the score.
        Coins = 7;
        var line = Assert.Single(g.Click("ShareButton"), l => l.StartsWith("activity started"));
        Assert.Contains("action android.intent.action.CHOOSER", line);
        Assert.Contains("type image/*", line);
        Assert.Contains("android.intent.extra.TEXT=Train attention and precision! In app Knife and Fingers Game. " +
                        "My score: 7 #seltemex https://app.example/share", line);
        // The stream extra names the screenshot file; its first eight bytes are compared with a
        // fixed header.
        var png = Regex.Match(line, @"STREAM=file://(\S+\.png)").Groups[1].Value;
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, File.ReadAllBytes(png).Take(8));
        Assert.True(Shown("ShareButton"));
        // Three finger hits end the game, and ShareEnd on the game-over panel starts a share as
        // well.
        for (var i = 0; i < 3; i++) g.Tap(340, 650);
        Assert.Contains(g.Click("ShareEnd"), l => l.StartsWith("activity started"));
    }

    [Fact]
    public void J19_back_loads_the_configured_scene_with_the_ad_unless_it_is_the_game()
    {
        using var g = new GameRun().ToGame();
        // Back in the game loads scene 1 with the interstitial, and Escape there loads scene 0
        // with it too.
        Assert.Contains(Interstitial, g.Click("Back"));
        Assert.Equal(1, Player.Scene);
        Assert.Contains(Interstitial, g.Back());
        Assert.Equal(0, Player.Scene);
        g.Click("Play");
        // With the knife screen's Back index set to 2, Back loads the game scene and shows no
        // interstitial.
        Player.Find("Back").GetComponent<BackHandler>().Index = 2;
        Assert.DoesNotContain(Interstitial, g.Click("Back"));
        Assert.Equal(2, Player.Scene);
    }

    [Fact]
    public void J20_the_interstitial_controller_lives_across_scenes()
    {
        using var g = new GameRun();
        // The instance from the menu is still the one in use after Play and Back, and each of the
        // two scene changes printed one interstitial.
        var controller = AdmobController.Instance;
        g.Click("Play");
        g.Click("Back");
        Assert.Same(controller, AdmobController.Instance);
        Assert.Equal(2, g.Out.Count(l => l == Interstitial));
    }

    [Theory]
    [InlineData("ru-RU", "ДА")]
    [InlineData("uk-UA", "ДА")]
    [InlineData("de-DE", "YES")]
    public void J21_texts_follow_the_system_language(string culture, string play)
    {
        // The UI culture is switched per case and restored in finally, so later tests read the
        // default texts.
        var saved = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        try
        {
            using var g = new GameRun();
            // ru-RU and uk-UA get the same word on the Play button; de-DE gets YES.
            Assert.Equal(play, Text("PlayText"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = saved;
        }
    }

    [Fact]
    public void J22_an_unlocked_shop_item_is_selected_and_a_locked_one_is_not()
    {
        using var g = new GameRun();
        g.Click("Play");
        // ShopHand1 is unlocked, so clicking it selects it and sets handNumber to 1.
        g.Click("ShopHand1");
        Assert.True(Shown("ShopHand1Selected"));
        Assert.Equal(1, GlobalObserver.inst.handNumber);
        // ShopHand0 is locked, so clicking it leaves the selection and handNumber on 1.
        g.Click("ShopHand0");
        Assert.False(Shown("ShopHand0Selected"));
        Assert.True(Shown("ShopHand1Selected"));
        Assert.Equal(1, GlobalObserver.inst.handNumber);
    }

    [Fact]
    public void J23_native_features_reach_the_device()
    {
        using var g = new GameRun();
        // Only the lines printed after this count are compared, exactly and in order.
        var start = g.Out.Count;
        NativeFeatues.inst.ShowShortToast("hi");
        NativeFeatues.inst.ShowLongToast("hello");
        NativeFeatues.inst.ShowAlertDialog();
        NativeFeatues.inst.Share();
        NativeFeatues.inst.OpenCamera();
        NativeFeatues.inst.SendNotification();
        Assert.Equal(new[]
        {
            "short toast: hi", "long toast: hello", "alert dialog: This is alert dialog title. / Sample message [Dismiss]",
            "share sheet: This is shared text. (Example share intent)", "camera opened",
            "notification: Notification title: Notification content"
        }, g.Out.Skip(start));
    }

    [Fact]
    public void J24_share_sends_text_and_text_with_audio()
    {
        using var g = new GameRun();
        // A temporary file stands for the audio; its path must appear in the stream extra.
        var audio = Path.GetTempFileName();
        Share.inst.OnShareSimpleText("hello");
        Share.inst.OnShareTextWithAudio("listen", audio);
        // The share calls run outside GameRun's Lines, so half a second is run before Out is
        // checked.
        g.Wait(0.5f);
        Assert.Contains("activity started: (action android.intent.action.SEND, type text/plain, extras " +
                        "android.intent.extra.TEXT=hello)", g.Out);
        Assert.Contains("activity started: (action android.intent.action.SEND, type audio/*, extras " +
                        $"android.intent.extra.TEXT=listen, android.intent.extra.STREAM=file://{audio})", g.Out);
        // The audio file is removed here; GameRun deletes only its own folder.
        File.Delete(audio);
    }
}
