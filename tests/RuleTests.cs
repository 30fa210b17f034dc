/*
 * Most tests seed stored values through DataStorage, drive the game with the GameTest helpers (Do,
 * Restart, Spawn, Shoot, LoseWith), then assert on static game state, the rendered Screen text and
 * the Log. Setup must come before the commands that read it, so the order of steps inside a test
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Save_encoding_round_trips_names_and_numbers()
    {
        var encryption = new Encryption();
        // Round trips a long string and a ten-digit int: decrypting each encrypted value must give
        // back the input unchanged.
        Assert.Equal("onetwothreefourfivesixseveneight", encryption.DecryptString(encryption.EncryptString("onetwothreefourfivesixseveneight")));
        Assert.Equal(1234567890, encryption.DecryptInt(encryption.EncryptInt(1234567890)));
    }

    [Fact]
    public void Reward_ad_clicks_survive_the_same_day_and_reset_on_a_new_one()
    {
        DataStorage.SetAdClicks(25);
        Restart();
        Assert.Equal(25, DataStorage.REWARD_AD_CLICKS);
        // Stores yesterday in DateTime.ToBinary form to simulate a day change, so the next Restart
        // must zero the clicks and move the reset date to today.
        PlayerPrefs.SetString(DataStorage.PREFSTAG_REWARD_AD_RESET_DATE, DateTime.Now.AddDays(-1).ToBinary().ToString());
        Restart();
        Assert.Equal(0, DataStorage.REWARD_AD_CLICKS);
        Assert.Equal(DateTime.Today, DataStorage.REWARD_AD_RESET.Date);
    }

    [Fact]
    public void After_the_last_level_levels_are_random_from_30_to_51_never_44()
    {
        Do("press Play");
        BallSpawner spawner = ComObj.GameManager.GetComponent<BallSpawner>();
        // IncrementLevel is private, so it is reached by reflection with Instance and NonPublic
        // flags.
        MethodInfo increment = typeof(BallSpawner).GetMethod("IncrementLevel", BindingFlags.Instance | BindingFlags.NonPublic);
        BallSpawner.LEVELNUMBER = 51;
        increment.Invoke(spawner, null);
        Assert.Equal(52, BallSpawner.LEVELNUMBER);
        var seen = new SortedSet<int>();
        // 2000 draws hit each of the 21 allowed values. The SortedSet keeps them distinct and
        // ordered to compare with Range(30, 22), which is 30 to 51, minus 44. The 52 reached first
        // is never drawn again.
        for (int i = 0; i < 2000; ++i)
        {
            increment.Invoke(spawner, null);
            seen.Add(BallSpawner.LEVELNUMBER);
        }
        Assert.Equal(Enumerable.Range(30, 22).Where(n => n != 44), seen);
    }

    [Fact]
    public void Shop_refuses_what_the_gold_does_not_cover_and_stops_at_the_last_speed_stage()
    {
        // 19 gold is below the price of 100 shown for arrow two and below the 20 that the
        // game-over test treats as enough for the first upgrade. Both presses must leave gold,
        // arrows and speed stage unchanged.
        DataStorage.SetGold(19);
        Do("press Shop", "press two", "press Upgrade");
        Assert.Equal((19, "one", "one", 0), (DataStorage.GOLD, DataStorage.UNLOCKED_ARROWS, DataStorage.SELECTED_ARROW, DataStorage.ARROW_SPEED_STAGE));
        Assert.Contains("  [two] 580x170\n    Price: 100\n", Screen);
        // Six direct upgrades reach stage 6, the last. Upgrade must then show MAX and spend none
        // of the 5000 gold.
        for (int stage = 0; stage < 6; ++stage)
        {
            DataStorage.UpgradeArrowSpeedStage();
        }
        DataStorage.SetGold(5000);
        // Leaving and reopening the shop rebuilds its screen with the new stage.
        Do("press Back", "press Shop", "press Upgrade");
        Assert.Equal((5000, 6), (DataStorage.GOLD, DataStorage.ARROW_SPEED_STAGE));
        Assert.Contains("  [Upgrade]\n    Max: MAX\n", Screen);
        Assert.Contains("SpeedValue: 17\n", Screen);
    }

    [Fact]
    public void A_boost_the_gold_does_not_cover_does_nothing_and_play_without_one_starts_level_0()
    {
        DataStorage.SetMaxScore(100);
        DataStorage.SetGold(19);
        // The 100 button is a boost that 19 gold cannot pay, so the coins canvas comes up on top
        // while the pre-play canvas stays.
        Do("press Play", "press 100");
        Assert.StartsWith("CoinsCanvas\n", Screen);
        Assert.Contains("PrePlayCanvas\n", Screen);
        Do("press NoBoost");
        // NoBoost must start at level 0 and score 0 with no gold spent.
        Assert.Equal((19, 0, 0, true), (DataStorage.GOLD, BallSpawner.LEVELNUMBER, GameCanvasManager.SCORE, GameManager.mGameActive));
    }

    [Fact]
    public void Game_over_back_goes_to_the_shop_when_gold_covers_the_first_upgrade()
    {
        // Exactly 20 gold is the lowest amount that sends Back to the shop.
        DataStorage.SetGold(20);
        LoseWith(0);
        Do("press Back");
        Assert.Contains("BuyArrowsCanvas\n", Screen);
        Assert.DoesNotContain("MainMenuCanvas", Screen);
    }

    [Fact]
    public void Reward_buttons_stay_at_20_clicks_and_hide_past_them()
    {
        // At 20 clicks the Reward button still shows. Pressing it makes 21, after which it is
        // hidden on game over and on the boost screen.
        DataStorage.SetAdClicks(20);
        LoseWith(0);
        Do("press Reward");
        Assert.Equal(21, DataStorage.REWARD_AD_CLICKS);
        Assert.DoesNotContain("[Reward]", Screen);
        DataStorage.SetMaxScore(100);
        Do("press Back", "press Back", "press Play");
        Assert.Contains("  [NoBoost]\n", Screen);
        Assert.DoesNotContain("[Reward]", Screen);
    }

    [Fact]
    public void Orange_to_yellow_bubbles_split_into_two_of_the_next_smaller_colour()
    {
        // Colours are ordered from smallest to largest. Red, at index 0, is not split.
        string[] colours = { "Red", "Orange", "Green", "Blue", "Purple", "Yellow" };
        for (int i = 1; i < colours.Length; ++i)
        {
            GameObject bubble = Spawn(colours[i] + "Bubble", 2.8f, 5);
            GameObject[] before = InPlay("Bubble");
            bubble.GetComponent<BallDestroy>().DestroyBall();
            // Except(before) keeps only the new bubbles. Their names carry the "(Clone)" suffix
            // that Unity adds to instantiated copies.
            Assert.Equal(new[] { colours[i - 1] + "Bubble(Clone)", colours[i - 1] + "Bubble(Clone)" },
                InPlay("Bubble").Except(before).Select(b => b.name));
        }
    }

    [Fact]
    public void A_coin_bubble_on_the_floor_is_lost_without_ending_the_game()
    {
        Do("press Play");
        // Spawned low, at height 1, so one second of waiting brings it to the floor.
        GameObject coin = Spawn("CoinBubble", 2.8f, 1);
        Do("wait 1");
        Assert.DoesNotContain(coin, EngineHost.Objects);
        Assert.True(GameManager.mGameActive);
    }

    [Fact]
    public void Equalling_the_best_neither_saves_nor_uploads_it_and_overall_totals_unlock_their_achievements()
    {
        // A score of 50 equals the best of 50, so no score upload is expected. 9990 + 50 = 10040
        // crosses the 10000 overall achievement.
        DataStorage.SetMaxScore(50);
        DataStorage.SetOverallScore(9990);
        LoseWith(50);
        Assert.DoesNotContain("[social] score", Log.ToString());
        Assert.Contains("[social] achievement achievement_overall_10000 at 100 %", Log.ToString());
        // The trailing space keeps longer ids such as achievement_score_1000 from matching.
        Assert.DoesNotContain("achievement_score_100 ", Log.ToString());
        Assert.Equal((50, 10040), (DataStorage.MAX_SCORE, DataStorage.OVERALL_SCORE));
    }

    [Fact]
    public void Rating_prompt_waits_for_the_11th_game_and_no_ends_it()
    {
        // Nine stored games plus the first LoseWith give no prompt. The second LoseWith brings the
        // prompt up.
        for (int i = 0; i < 9; ++i)
        {
            DataStorage.IncreaseGamesPlayed();
        }
        LoseWith(0);
        Do("press Back");
        Assert.StartsWith("MainMenuCanvas\n", Screen);
        LoseWith(0);
        Do("press Back", "press No");
        Assert.Equal(1, DataStorage.RATE_US);
        Assert.StartsWith("MainMenuCanvas\n", Screen);
        Assert.DoesNotContain("OpenURL", Log.ToString());
    }

    [Fact]
    public void Music_off_silences_the_pops()
    {
        // Music is turned off before Play. Shooting the coin still pays 10 gold, but the coin
        // audio must not be playing.
        Do("press Music", "press Play");
        Shoot(Spawn("CoinBubble", 2.8f, 6));
        Assert.Equal(10, DataStorage.GOLD);
        Assert.False(GameObject.FindGameObjectWithTag("CoinAudio").GetComponent<AudioSource>().isPlaying);
    }
}
