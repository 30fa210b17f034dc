/*
 * Checks the game's jobs end to end. Each test drives the loaded scene with the base class's text
 * commands (press, tap, wait, back), or with EngineHost.Frame for single steps. It then asserts on
 * DataStorage and game statics, on the text dump that Screen returns, on objects found by tag or
 * name, and on lines captured from the console. Statics are often set by hand to reach a case
 * quickly, such as a score given before losing or gravity halved. Restart saves PlayerPrefs and
 * reloads the scene, so a check made after it shows what persisted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of JOBS.md, numbered as there, through the scene and the start's commands.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Job01_first_launch_writes_defaults_and_a_restart_keeps_the_data()
    {
        // A fresh data folder starts from these defaults: no gold, ADS at 1, only arrow "one"
        // owned and selected, theme "land", speed stage 0, and no scores or games played.
        Assert.Equal((0, 1, "one", "one", "land", 0, 0, 0, 0), (DataStorage.GOLD, DataStorage.ADS, DataStorage.UNLOCKED_ARROWS,
            DataStorage.SELECTED_ARROW, DataStorage.SELECTED_THEME, DataStorage.ARROW_SPEED_STAGE, DataStorage.MAX_SCORE,
            DataStorage.OVERALL_SCORE, DataStorage.GAMES_PLAYED));
        // The bonus clock is stamped at first launch, so it must lie within a minute of now.
        Assert.True(DateTime.Now - DataStorage.BONUS_TIME < TimeSpan.FromMinutes(1));
        DataStorage.SetGold(120);
        DataStorage.UnlockArrow("two");
        DataStorage.SetMaxScore(42);
        // Restart saves and reloads, so these values come back from the prefs file; unlocking
        // "two" appends to the owned list, giving "onetwo".
        Restart();
        Assert.Equal((120, "onetwo", 42), (DataStorage.GOLD, DataStorage.UNLOCKED_ARROWS, DataStorage.MAX_SCORE));
        // Gold is stored as the string Encryption gives for it, and a new Encryption instance must
        // give the same string for 120.
        Assert.Equal(new Encryption().EncryptInt(120), PlayerPrefs.GetString(DataStorage.PREFSTAG_GOLD));
        Assert.NotEqual("120", PlayerPrefs.GetString(DataStorage.PREFSTAG_GOLD));
    }

    [Fact]
    public void Job02_level_and_upgrade_tables_are_ready_at_start()
    {
        Assert.True(AllData.StaticData.StaticDataLoaded);
        Assert.Equal(53, AllData.StaticData.LEVELS.Length);
        Assert.Equal(7, AllData.StaticData.ARROW_SPEED_PRICES.Length);
        // Level 0 holds two red bubbles.
        Assert.Equal(2, AllData.StaticData.LEVELS[0].RedBalls());
    }

    [Fact]
    public void Job03_play_starts_level_0_with_the_game_canvas()
    {
        // A leftover level and score are set on purpose, so the test proves that Play resets both
        // to 0.
        BallSpawner.LEVELNUMBER = 7;
        GameCanvasManager.SCORE = 5;
        Do("press Play");
        Assert.Equal((0, 0, true), (BallSpawner.LEVELNUMBER, GameCanvasManager.SCORE, GameManager.mGameActive));
        Assert.StartsWith("GameCanvas\n", Screen);
        Assert.DoesNotContain("CoinsCanvas", Screen);
        // Starting a game hides the banner, and that must be the last line logged.
        Assert.EndsWith("[ads] banner hidden\n", Log.ToString());
    }

    [Fact]
    public void Job04_bubbles_spawn_every_half_second_fall_in_and_are_kicked_off_the_walls()
    {
        // With a spawn every half second, the first bubble appears between 0.4 and 0.6 seconds,
        // near y 11 (checked to one decimal), and at 1.1 seconds there are two.
        Do("press Play", "wait 0.4");
        Assert.Empty(InPlay("Bubble"));
        Do("wait 0.2");
        Assert.Equal(11, InPlay("Bubble").Single().transform.position.y, 1);
        Do("wait 0.5");
        Assert.Equal(2, InPlay("Bubble").Length);
        Do("wait 1.5");
        Assert.All(InPlay("Bubble"), b => Assert.True(b.transform.position.y < 9.9f));
        // A bubble placed at x 0.4 and moving left at 5 must be sent right faster than it came,
        // and must stay at x 0.2 or more.
        GameObject bubble = Spawn("RedBubble", 0.4f, 5);
        bubble.GetComponent<Rigidbody2D>().velocity = new Vector2(-5, 0);
        Do("wait 0.2");
        Assert.True(bubble.GetComponent<Rigidbody2D>().velocity.x > 5);
        Assert.True(bubble.transform.position.x >= 0.2f);
    }

    [Fact]
    public void Job05_a_tap_shoots_one_arrow_straight_up_with_the_selected_arrow_and_speed()
    {
        DataStorage.SetSelectedArrow("three");
        DataStorage.UpgradeArrowSpeedStage();
        // The second tap comes while the first arrow flies, and Single below proves that it made
        // no second arrow.
        Do("press Play", "tap 360", "tap 100");
        GameObject arrow = InPlay("Arrow").Single();
        Assert.Equal("Arrow3(Clone)", arrow.name);
        // A tap's pixel x maps to world x as x / 720 * 5.625, the inverse of Shoot's mapping, so
        // 360 gives 2.8125.
        Assert.Equal(2.8125f, arrow.transform.position.x, 3);
        // The expected upward speed is 7 / 0.01 * 0.02 = 14; 7 is the SpeedValue that the shop
        // shows at stage 1 in Job15.
        Assert.Equal(new Vector2(0, 7 / 0.01f * 0.02f), arrow.GetComponent<Rigidbody2D>().velocity);
        Do("wait 1");
        Assert.Empty(InPlay("Arrow"));
    }

    [Fact]
    public void Job06_popping_scores_splits_pays_sounds_and_throws_confetti()
    {
        Do("press Play");
        // A red bubble scores one point and bursts into 5 to 8 mini bubbles.
        Shoot(Spawn("RedBubble", 2.8f, 6));
        Assert.Equal(1, GameCanvasManager.SCORE);
        Assert.InRange(Count("MiniBubble(Clone)"), 5, 8);
        Assert.True(GameObject.FindGameObjectWithTag("PopAudio").GetComponent<AudioSource>().isPlaying);
        Shoot(Spawn("OrangeBubble", 2.8f, 6));
        Assert.Equal(2, GameCanvasManager.SCORE);
        // Level bubbles enter near y 11, so the y < 9 filter keeps only the two halves; a negative
        // product of their x speeds shows they fly apart.
        GameObject[] halves = InPlay("Bubble").Where(b => b.transform.position.y < 9).ToArray();
        Assert.Equal(2, halves.Length);
        Assert.All(halves, b => Assert.StartsWith("RedBubble", b.name));
        Assert.True(halves[0].GetComponent<Rigidbody2D>().velocity.x * halves[1].GetComponent<Rigidbody2D>().velocity.x < 0);
        // A coin bubble pays 10 gold and plays the coin sound.
        Shoot(Spawn("CoinBubble", 1.5f, 6));
        Assert.Equal(10, DataStorage.GOLD);
        Assert.True(GameObject.FindGameObjectWithTag("CoinAudio").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Job07_bomb_arrow_boom_and_half_speed_bubbles()
    {
        Do("press Play", "wait 1.1");
        Spawn("RedBubble", 4.5f, 5);
        GameObject[] before = InPlay("Bubble");
        // before was taken ahead of the bomb bubble, so it holds the two level bubbles and the
        // added red one, and every one of them must be gone.
        Shoot(Spawn("BombBubble", 2.8f, 6));
        Assert.Equal(3, before.Length);
        Assert.Equal(3, Count("Explosion(Clone)"));
        Assert.DoesNotContain(EngineHost.Objects, before.Contains);
        Assert.Equal(3, GameCanvasManager.SCORE);

        // With gravity off and a speed of -1, only the effect changes this bubble's speed, which
        // must halve to -0.5 while gravity halves to -4.905.
        Rigidbody2D falling = Spawn("RedBubble", 4.5f, 6).GetComponent<Rigidbody2D>();
        falling.gravityScale = 0;
        falling.velocity = new Vector2(0, -1);
        Shoot(Spawn("HalfSpeedBubble", 2.8f, 4));
        Assert.Equal(-9.81f / 2, Physics2D.gravity.y, 3);
        Assert.Equal(-0.5f, falling.velocity.y, 4);
        // One second later gravity is back at -9.81 and the effect bubble has left play.
        Do("wait 1");
        Assert.Equal(-9.81f, Physics2D.gravity.y, 3);
        Assert.Empty(InPlay("EffectBubble"));

        // An arrow-boom bubble puts 16 arrows in play, each at half scale.
        Shoot(Spawn("ArrowBoomBubble", 1, 4));
        Assert.Equal(16, InPlay("Arrow").Length);
        Assert.All(InPlay("Arrow"), a => Assert.Equal(0.5f, a.transform.localScale.x));
    }

    [Fact]
    public void Job07_special_bubbles_come_7_seconds_or_more_apart()
    {
        // 6000 frames at 0.02 seconds cover 120 seconds of play.
        Do("press Play");
        float since = 0;
        int specials = 0;
        for (int frame = 0; frame < 6000; ++frame)
        {
            // Freezing every bubble each frame keeps them off the floor, so the game stays active
            // for the whole run.
            foreach (GameObject bubble in InPlay("Bubble"))
            {
                bubble.GetComponent<Rigidbody2D>().gravityScale = 0;
                bubble.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
            EngineHost.Frame();
            // since counts the time since Play or since the last special, stepped as Time.Advance
            // does at time scale 1.
            since += 0.02f;
            foreach (GameObject special in InPlay("EffectBubble"))
            {
                // Each special must come no sooner than 6.9 seconds after the last; it is
                // destroyed at once, so it is counted in one frame only.
                Assert.InRange(since, 6.9f, 120);
                UnityEngine.Object.Destroy(special);
                since = 0;
                ++specials;
            }
        }
        Assert.NotEqual(0, specials);
    }

    [Fact]
    public void Job08_the_level_advances_once_its_bubbles_are_spawned_and_gone()
    {
        Do("press Play", "wait 2");
        // Each Shoot runs frames while the other bubbles keep falling, so the lowest ones, nearest
        // the floor, are shot first.
        foreach (GameObject bubble in InPlay("Bubble").OrderBy(b => b.transform.position.y))
        {
            Shoot(bubble);
        }
        // A tenth of a second after the last pop, the level number has moved to 1.
        Do("wait 0.1");
        Assert.Equal(1, BallSpawner.LEVELNUMBER);
        Do("wait 1.5");
        Assert.Equal(3, InPlay("Bubble").Length);
    }

    [Fact]
    public void Job09_a_bubble_on_the_floor_ends_the_game_and_clears_the_field()
    {
        Do("press Play", "wait 1.1");
        // Halving gravity by hand lets the test check, at the end, that game over restores it to
        // -9.81.
        Physics2D.gravity /= 2;
        Do("wait 5");
        Assert.False(GameManager.mGameActive);
        // The game-over canvas heads the dump with the coins bar, the game canvas is gone, and so
        // are all bubbles.
        Assert.StartsWith("GameOverCanvas\n", Screen);
        Assert.Contains("CoinsCanvas\n", Screen);
        Assert.DoesNotContain("GameCanvas\n", Screen);
        Assert.Empty(InPlay("Bubble"));
        Assert.Equal(-9.81f, Physics2D.gravity.y);
    }

    [Fact]
    public void Job10_game_over_shows_and_saves_the_scores_and_reports_them()
    {
        LoseWith(120);
        // Scores are shown with a space after each digit, and in a first game 120 is both the
        // score and the best.
        Assert.Contains("  Score: 1 2 0 \n  Best: 1 2 0 \n", Screen);
        Assert.Equal((120, 120, 1), (DataStorage.MAX_SCORE, DataStorage.OVERALL_SCORE, DataStorage.GAMES_PLAYED));
        string log = Log.ToString();
        Assert.Contains("[social] score 120 to leaderboard_best_score", log);
        Assert.Contains("[social] achievement achievement_score_100 at 100 %", log);
        // The interstitial must be logged (index 0 or more) and must come before the last banner
        // shown.
        Assert.InRange(log.LastIndexOf("interstitial shown"), 0, log.LastIndexOf("banner shown"));
        Do("press Back");
        Assert.StartsWith("MainMenuCanvas\n", Screen);
        // The three stats must survive a restart.
        Restart();
        Assert.Equal((120, 120, 1), (DataStorage.MAX_SCORE, DataStorage.OVERALL_SCORE, DataStorage.GAMES_PLAYED));
    }

    [Fact]
    public void Job11_share_saves_a_png_with_the_ui_hidden_for_the_shot()
    {
        LoseWith(3);
        // Share writes exactly one file to the data folder, and it must begin with the first four
        // bytes of the PNG signature.
        Do("press Share");
        string shot = Directory.GetFiles(Data, "*.png").Single();
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(shot).Take(4));
        // After the shot the buttons are back and no ShotLogo shows; the log ends with the banner
        // hidden for the shot and then shown again.
        Assert.Contains("  [Reward]\n  [Share]\n  [Back]\nCoinsCanvas", Screen);
        Assert.DoesNotContain("ShotLogo", Screen);
        Assert.EndsWith("[ads] banner hidden\n[ads] banner shown\n", Log.ToString());
    }

    [Fact]
    public void Job12_in_game_score_and_pause()
    {
        Do("press Play");
        // A score set to 12 shows as "1 2 " on the pause screen; while paused, the button reads
        // Play and time scale is 0.
        GameCanvasManager.SCORE = 12;
        Do("press Pause");
        Assert.Contains("[Pause] (Play)\n  Score: 1 2 \n", Screen);
        Assert.Equal(0, Time.timeScale);
        Do("press Pause");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[Pause] (Pause)", Screen);
    }

    [Fact]
    public void Job13_back_key_pauses_the_game_or_offers_to_quit()
    {
        // During play the back key asks about returning to the menu and stops time; No resumes.
        Do("press Play", "wait 1", "back");
        Assert.Contains("Headline: Back to main menu ?", Screen);
        Assert.Equal(0, Time.timeScale);
        Do("press No");
        Assert.Equal(1, Time.timeScale);
        // Yes goes to the main menu, clears the bubbles and shows the banner again.
        Do("back", "press Yes");
        Assert.StartsWith("MainMenuCanvas\n", Screen);
        Assert.Empty(InPlay("Bubble"));
        Assert.EndsWith("[ads] banner shown\n", Log.ToString());
        // On the main menu, back asks to quit; No stays, and Yes calls Application.Quit, which
        // sets EngineHost.QuitRequested.
        Do("back");
        Assert.StartsWith("QuitGameCanvas\n", Screen);
        Assert.Contains("Headline: Quit game ?", Screen);
        Do("press No");
        Assert.StartsWith("MainMenuCanvas\n", Screen);
        Do("back", "press Yes");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void Job14_pre_play_boosts_unlock_by_best_score_and_cost_coins()
    {
        DataStorage.SetMaxScore(400);
        DataStorage.SetGold(10);
        Do("press Play");
        // With a best of 400, Play opens the boost choice instead of starting at once as in Job03;
        // the 400 boost costs 30 and the 700 boost is locked.
        Assert.Contains("  [400]\n    Price: 30\n    Label: START  WITH  400\n  [700]\n    Lock: LOCKED\n", Screen);
        // The reward video adds 50 gold, taking 10 to 60, and pressing the locked 700 boost spends
        // nothing.
        Do("press Reward", "press 700");
        Assert.Equal(60, DataStorage.GOLD);
        // Buying the 400 boost takes 30 of the 60 gold and starts play at level 21 with score 400.
        Do("press Back", "press Play", "press 400");
        Assert.Equal((30, 21, 400), (DataStorage.GOLD, BallSpawner.LEVELNUMBER, GameCanvasManager.SCORE));
        Assert.StartsWith("GameCanvas\n", Screen);
    }

    [Fact]
    public void Job15_arrow_shop_buys_selects_upgrades_and_opens_themes()
    {
        DataStorage.SetGold(150);
        Do("press Shop");
        // The selected arrow is drawn at 655x220 and the others at 580x170; "two" costs 100.
        Assert.Contains("  [one] 655x220\n    Select: SELECT\n  [two] 580x170\n    Price: 100\n", Screen);
        // Pressing an unowned arrow buys and selects it: 150 - 100 = 50.
        Do("press two");
        Assert.Equal((50, "two"), (DataStorage.GOLD, DataStorage.SELECTED_ARROW));
        Assert.Contains("  [one] 580x170\n    Select: SELECT\n  [two] 655x220\n    Select: SELECT\n", Screen);
        // Reselecting an owned arrow is free, and the first speed upgrade costs 20, taking 50 to
        // 30; the next price is then 70 and the shown speed is 7.
        Do("press one", "press Upgrade");
        Assert.Equal((30, "one", 1), (DataStorage.GOLD, DataStorage.SELECTED_ARROW, DataStorage.ARROW_SPEED_STAGE));
        Assert.Contains("    Price: 70\n", Screen);
        Assert.Contains("SpeedValue: 7\n", Screen);
        // Themes opens under the coins bar, and Back returns to the arrow shop with "one" still
        // the large one.
        Do("press Themes");
        Assert.StartsWith("CoinsCanvas\n", Screen);
        Assert.Contains("BuyThemesCanvas\n", Screen);
        Do("press Back");
        Assert.Contains("BuyArrowsCanvas\n  [one] 655x220\n", Screen);
    }

    [Fact]
    public void Job16_coins_show_spaced_and_open_the_buy_coins_screen()
    {
        // Gold set before Restart shows after it, read back from the saved prefs.
        DataStorage.SetGold(1234);
        Restart();
        Assert.Contains("Coins: 1 2 3 4 \n", Screen);
        Do("press AddCoins");
        Assert.StartsWith("CoinsCanvas\n", Screen);
        Assert.Contains("BuyCoinsCanvas\n  [1000]\n  [2500]\n  [5000]\n  [NoAds]\n  [Exit]\n", Screen);
    }

    [Fact]
    public void Job17_store_declines_purchases_and_a_completed_one_pays()
    {
        // While CompletePurchases is unset the store stub declines every purchase, so gold and ADS
        // stay at 0 and 1 and NoAds stays offered.
        Do("press Shop", "press AddCoins", "press 1000", "press NoAds");
        Assert.Contains("[store] purchase of coins_1000 declined", Log.ToString());
        Assert.Equal((0, 1), (DataStorage.GOLD, DataStorage.ADS));
        Assert.Contains("[NoAds]", Screen);
        // Once purchases complete, the 1000 pack adds 1000 gold, and NoAds sets ADS to 0, removes
        // its own button and hides the banner.
        UnityEngine.Purchasing.UnityPurchasing.CompletePurchases = true;
        Do("press 1000", "press NoAds");
        Assert.Equal((1000, 0), (DataStorage.GOLD, DataStorage.ADS));
        Assert.Contains("Coins: 1 0 0 0 \n", Screen);
        Assert.DoesNotContain("[NoAds]", Screen);
        Assert.EndsWith("[ads] banner hidden\n", Log.ToString());
        // Exit leaves the coins store for the arrow shop it was opened from.
        Do("press Exit");
        Assert.StartsWith("CoinsCanvas\n", Screen);
        Assert.Contains("BuyArrowsCanvas\n", Screen);
    }

    [Fact]
    public void Job18_a_finished_reward_video_gives_50_coins_and_counts_a_click()
    {
        // At game over, the reward video plays to its end and pays 50 gold and one counted click;
        // both survive Restart.
        LoseWith(0);
        Do("press Reward");
        Assert.Equal((50, 1), (DataStorage.GOLD, DataStorage.REWARD_AD_CLICKS));
        Assert.Contains("Coins: 5 0 \n", Screen);
        Restart();
        Assert.Equal((50, 1), (DataStorage.GOLD, DataStorage.REWARD_AD_CLICKS));
    }

    [Fact]
    public void Job19_leaderboards_show_the_scores_and_the_signed_in_buttons()
    {
        DataStorage.SetMaxScore(250);
        DataStorage.SetOverallScore(1200);
        Do("press Leaderboards");
        // The store stub signs the player in at once, so Friends and Achievements show under the
        // spaced best and overall scores.
        Assert.StartsWith("CoinsCanvas\n  Coins: 0 \n  [AddCoins]\nLeaderboardsCanvas\n  Best: 2 5 0 \n  Overall: 1 2 0 0 \n  [Friends]\n  [Achievements]\n  [Back]\n", Screen);
        // Each button opens its Social screen, logged in this order.
        Do("press Friends", "press Achievements");
        Assert.Contains("[social] leaderboard shown\n[social] achievements shown\n", Log.ToString());
        Do("press Back");
        Assert.StartsWith("MainMenuCanvas\n", Screen);
    }

    [Fact]
    public void Job20_rate_us_asks_twice_then_opens_the_store_page_for_good()
    {
        // Ten games plus the one LoseWith plays make eleven before Back from game over brings the
        // rate prompt.
        for (int i = 0; i < 10; ++i)
        {
            DataStorage.IncreaseGamesPlayed();
        }
        LoseWith(0);
        Do("press Back");
        Assert.Contains("RateUsCanvas\n  Question: Enjoying  the  game ?\n", Screen);
        // Yes to the first question asks the second; Yes there logs an OpenURL to the store page,
        // sets RATE_US to 1 and returns to the main menu.
        Do("press Yes");
        Assert.Contains("Question: Would  you  like  to  rate  the  game ?\n  [Yes]: Ok,  sure\n  [No]: No,  thanks\n", Screen);
        Do("press Yes");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Log.ToString());
        Assert.Equal(1, DataStorage.RATE_US);
        Assert.StartsWith("MainMenuCanvas\n", Screen);
        // Once rated, a later Back from game over goes straight to the main menu.
        LoseWith(0);
        Do("press Back");
        Assert.StartsWith("MainMenuCanvas\n", Screen);
    }

    [Fact]
    public void Job21_main_menu_music_toggle_and_the_bonus_every_8_hours()
    {
        Do("press Music");
        Assert.Contains("[Music] (MusicOff)", Screen);
        Assert.False(GameObject.FindGameObjectWithTag("MusicAudio").GetComponent<AudioSource>().isPlaying);
        Do("press Music");
        Assert.True(GameObject.FindGameObjectWithTag("MusicAudio").GetComponent<AudioSource>().isPlaying);
        // At first launch the bonus clock was just stamped, so the countdown reads a little under
        // 8 hours.
        Assert.Contains("BonusTime: NEXT  REWARD  07:59:", Screen);
        // Moving the stored bonus time back 8 hours, in DateTime.ToBinary form, and restarting
        // makes the bonus due: its button shows and the timer does not.
        PlayerPrefs.SetString(DataStorage.PREFSTAG_BONUS_TIME, DateTime.Now.AddHours(-8).ToBinary().ToString());
        Restart();
        Assert.Contains("[Bonus]", Screen);
        Assert.DoesNotContain("BonusTimer", Screen);
        // The bonus pays 80 to 190 gold in steps of 10, shows the amount in an alert, offers a
        // video and restarts the countdown.
        Do("press Bonus");
        Assert.InRange(DataStorage.GOLD, 80, 190);
        Assert.Equal(0, DataStorage.GOLD % 10);
        Assert.Contains("BonusAlertText: + " + DataStorage.GOLD + "\n", Screen);
        Assert.Contains("[BonusAd]", Screen);
        Assert.Contains("BonusTime: NEXT  REWARD  07:59:5", Screen);
        Do("wait 2");
        Assert.DoesNotContain("BonusAlert", Screen);
    }

    [Fact]
    public void Job22_banner_on_menus_interstitial_at_game_over_none_once_bought_off()
    {
        // A first game with ads on logs, in order: the menu banner, its hiding at Play, the
        // interstitial shown and closed at game over, and the banner again.
        Do("press Play", "wait 5");
        Assert.Equal("[ads] banner shown\n[ads] banner hidden\n[ads] interstitial shown\n[ads] interstitial closed\n[ads] banner shown\n",
            string.Concat(Log.ToString().Split('\n').Where(l => l.StartsWith("[ads]")).Select(l => l + "\n")));
        // With ADS at 0 and the log cleared after Restart, a whole game and the return to the menu
        // must show no ad.
        DataStorage.SetAds(0);
        Restart();
        Log.GetStringBuilder().Clear();
        Do("press Play", "wait 5", "press Back");
        Assert.DoesNotContain("shown", Log.ToString());
    }

    [Fact]
    public void Job23_scenery_moves()
    {
        Transform cloud = EngineHost.Objects.Single(o => o.name == "Cloud").transform;
        Transform blade = EngineHost.Objects.Single(o => o.name == "Blade").transform;
        // The loading label is the Text on the first child of Loading.
        var loading = EngineHost.Objects.Single(o => o.name == "Loading").transform.GetChild(0).GetComponent<UnityEngine.UI.Text>();
        GameObject bonus = EngineHost.Objects.Single(o => o.name == "Bonus");
        // Once turned on, the bonus button must grow within 0.1 seconds to a scale between 1.01
        // and 1.1.
        bonus.SetActive(true);
        Do("wait 0.1");
        Assert.InRange(bonus.transform.localScale.x, 1.01f, 1.1f);
        Do("press Play", "wait 0.6");
        float alpha = loading.color.a;
        // The cloud's x is checked to two decimals against -5 + 3 * 0.74 = -2.78.
        Assert.Equal(-5 + 3 * 0.74f, cloud.localPosition.x, 2);
        Assert.NotEqual(0, blade.eulerAngles.z);
        Assert.NotEqual(0, InPlay("Bubble").Single().GetComponent<Rigidbody2D>().angularVelocity);
        Assert.InRange(Count("RisingBubble(Clone)"), 2, 3);
        // Within 0.1 seconds a cloud past x 12 must wrap to beyond -12, a rising bubble placed
        // above y 10 must be removed, and the loading text's alpha must change.
        cloud.localPosition = new Vector3(12.1f, 8, 0);
        GameObject risen = Spawn("RisingBubble", 2, 10.01f);
        Do("wait 0.1");
        Assert.NotEqual(alpha, loading.color.a);
        Assert.True(cloud.localPosition.x < -12);
        Assert.DoesNotContain(risen, EngineHost.Objects);
    }
}
