// The rules, branches and error paths that the jobs rest on.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test seeds saved values as key and value pairs, runs Main, drives the game with taps at
/// screen points, falls into named places and waits, then checks static State, preferences, found
/// objects and the lines collected in Output; the using disposes each game when its test ends.
/// </summary>
public class RuleTests
{
    [Fact]
    public void At_most_four_coins_drop_in_four_seconds_and_the_dots_say_what_is_left()
    {
        using var game = new Game();
        game.Main();
        for (int i = 0; i < 5; i++) Host.Tap(400, 1000);
        Assert.Equal(46, State.player_coins);
        // Right after the four drops no dot is lit and the left arrow shows; 4.5 seconds later,
        // past the four-second window, four dots are lit and the arrow is gone.
        Assert.Equal(0, State.game_script.A_COIN_DOT_RENDERERS.Count(dot => dot.enabled));
        Assert.True(Game.Find("dot_arrow_left").active);
        Assert.Contains("sound: max_coins_placed", game.Output);
        game.Wait(4.5f);
        Assert.Equal(4, State.game_script.A_COIN_DOT_RENDERERS.Count(dot => dot.enabled));
        Assert.False(Game.Find("dot_arrow_left").active);
        Host.Tap(400, 1000);
        Assert.Equal(45, State.player_coins);
    }

    [Fact]
    public void With_no_coins_a_tap_flashes_the_shop_and_the_last_coin_starts_the_cross_promo()
    {
        // With one saved coin, the first tap after continue spends it (count 0), and Output shows
        // the offer wall opening at that point.
        using var game = new Game(("total_coins", 1));
        game.Main();
        game.Tap(Game.Find("continue_button"));
        Host.Tap(400, 1000);
        Assert.Equal(0, State.player_coins);
        Assert.Contains("tapjoy: offer wall opened", game.Output);
        // The machine's total is kept so the next tap can be shown to add no coin.
        int in_machine = State.spawner_script.Get_Total_Coins();
        // Waiting four seconds puts the next tap outside the drop window, so the four-drop limit
        // is not what refuses it.
        game.Wait(4);
        Host.Tap(400, 1000);
        Assert.Equal(in_machine, State.spawner_script.Get_Total_Coins());
        // The refused tap plays coin_side_drop, starts the shop sparkle emitter and shows
        // no_coins_arrow.
        Assert.Contains("sound: coin_side_drop", game.Output);
        Assert.True(State.game_script.FX_COIN_SHOP_SPARKLE.emit);
        Assert.True(Game.Find("no_coins_arrow").active);
    }

    [Fact]
    public void Low_levels_with_few_coins_get_gravity_help()
    {
        using var game = new Game(("total_coins", 20));
        game.Main();
        game.Tap(Game.Find("continue_button"));
        Host.Tap(400, 1000);
        // Gravity z is -1 at 20 coins; after player_coins is set to 30 and a later tap, it is 0
        // again, so the check follows the coin count at tap time.
        Assert.Equal(-1, Physics.gravity.z);
        State.player_coins = 30;
        game.Wait(4);
        Host.Tap(400, 1000);
        Assert.Equal(0, Physics.gravity.z);
    }

    [Fact]
    public void Regeneration_stops_at_the_limit_and_offline_coins_are_capped_by_it()
    {
        // Only month, day, hour and minute of this time are stored, with no year or seconds.
        DateTime logoff = DateTime.Now.AddMinutes(-90);
        using (var game = new Game(("total_coins", 45), ("logoff_month", logoff.Month), ("logoff_day", logoff.Day), ("logoff_hour", logoff.Hour), ("logoff_minute", logoff.Minute)))
        {
            game.Main();
            // Ninety minutes away from 45 coins adds 5 and reaches 50; 31 more seconds of play
            // then add nothing, the regen timer text is empty and no regeneration sound plays.
            Assert.Equal("While you were offline\nyou gained 5 Coins.", Game.Text("coins_gained"));
            Assert.Equal(50, State.player_coins);
            game.Wait(31);
            Assert.Equal(("", 50), (Game.Text("regen_timer"), State.player_coins));
            Assert.DoesNotContain("sound: coin_regenerating", game.Output);
        }
        // Starting at 60, above that limit, the same 90 minutes add nothing and show the
        // over-limit message.
        using (var game = new Game(("total_coins", 60), ("logoff_month", logoff.Month), ("logoff_day", logoff.Day), ("logoff_hour", logoff.Hour), ("logoff_minute", logoff.Minute)))
        {
            game.Main();
            Assert.Equal(("You already have\nmore coins than the Coin\nRegeneration Limit.", 60), (Game.Text("coins_gained"), State.player_coins));
        }
    }

    [Fact]
    public void Coins_gained_while_away_during_play_show_the_welcome_screen()
    {
        using var game = new Game(("total_coins", 30));
        game.Main();
        game.Tap(Game.Find("continue_button"));
        DateTime logoff = DateTime.Now.AddMinutes(-20);
        // The logoff values are written while the game runs; after 1.2 seconds the menu is at x 5
        // and 20 minutes away has added 2 coins, 30 to 32.
        PlayerPrefs.SetInt("logoff_month", logoff.Month);
        PlayerPrefs.SetInt("logoff_day", logoff.Day);
        PlayerPrefs.SetInt("logoff_hour", logoff.Hour);
        PlayerPrefs.SetInt("logoff_minute", logoff.Minute);
        game.Wait(1.2f);
        Assert.Equal((5, 32), (Game.Menu_X(), State.player_coins));
        Assert.Equal("While you were offline\nyou gained 2 Coins.", Game.Text("coins_gained"));
    }

    /// <summary>
    /// Rows give the logoff month, day, hour and minute, then the current ones, then the expected
    /// minutes: same day 10:15 to 11:05 gives 50, and 23:50 to next-day 00:20 gives 10 + 20 = 30,
    /// while a month change, a gap of two days, or 10:00 to 11:00 next day all give 24 * 60.
    /// </summary>
    [Theory]
    [InlineData(12, 31, 23, 0, 1, 1, 0, 0, 24 * 60)]
    [InlineData(3, 5, 10, 0, 4, 5, 12, 0, 24 * 60)]
    [InlineData(3, 5, 10, 0, 4, 6, 12, 0, 24 * 60)]
    [InlineData(3, 5, 10, 0, 3, 7, 9, 0, 24 * 60)]
    [InlineData(3, 5, 10, 0, 3, 6, 11, 0, 24 * 60)]
    [InlineData(3, 5, 23, 50, 3, 6, 0, 20, 30)]
    [InlineData(3, 5, 10, 15, 3, 5, 11, 5, 50)]
    public void Minutes_passed_follow_the_logoff_date(int month, int day, int hour, int minute, int now_month, int now_day, int now_hour, int now_minute, int minutes)
    {
        using var game = new Game(("logoff_month", month), ("logoff_day", day), ("logoff_hour", hour), ("logoff_minute", minute));
        // The method is called with a fixed current time, so the result does not depend on the
        // clock.
        TimeScript time = new GameObject("time").AddComponent<TimeScript>();
        Assert.Equal(minutes, time.Determine_Minutes_Passed(new DateTime(2027, now_month, now_day, now_hour, now_minute, 0)));
        // With every preference deleted no logoff time is saved, and the result is 0.
        PlayerPrefs.DeleteAll();
        Assert.Equal(0, time.Determine_Minutes_Passed(DateTime.Now));
    }

    [Fact]
    public void Selling_below_a_tier_warns_first_then_relocks_it_and_selling_none_pays_nothing()
    {
        using var game = new Game(("total_coins", 30), ("collectable00", 1), ("collectable01", 1), ("collectable02", 1), ("collectable03", 1), ("whistles_cbonus", 1));
        game.Main();
        game.Tap(Game.Find("continue_button"));
        game.Tap(Game.Find("prizes_button"));
        game.Wait(0.2f);
        game.Tap(Game.Find("F_Witch_Broom"));
        // Tapping the broom shows selling_will_lock before anything is sold.
        Assert.True(Game.Find("selling_will_lock").active);
        game.Tap(Game.Find("sell_button"));
        // The sell clears whistles_cbonus and save_from_sides_bonus_index and pays 10 coins, 30 to
        // 40; a second later lock_0 shows the lock texture and collection_relocked plays.
        Assert.Equal((0, 0, 40), (PlayerPrefs.GetInt("whistles_cbonus"), State.save_from_sides_bonus_index, State.player_coins));
        game.Wait(1);
        Assert.Equal("lock", Game.Find("lock_0").renderer.material.mainTexture.name);
        Assert.Contains("sound: collection_relocked", game.Output);
        Assert.False(Game.Find("selling_will_lock").active);
        // Selling again pays nothing, leaving 40, and plays cant_sell.
        game.Tap(Game.Find("sell_button"));
        Assert.Equal(40, State.player_coins);
        Assert.Contains("sound: cant_sell", game.Output);
    }

    [Fact]
    public void The_witchs_tier_saves_prizes_off_the_side_into_the_pan()
    {
        using var game = new Game(("total_coins", 30), ("whistles_cbonus", 1), ("trinks_saved", 1), ("s_trink_set0", 3), ("s_trink_member0", 2), ("s_trink_pos_y0", 0.3f));
        game.Main();
        // With whistles_cbonus set, the saved trinket of set 3, member 2 falling into the gutter
        // still records collectable32, shows no gutter message and leaves no prize in play.
        Host.Fall("gutter", "trinket");
        Assert.Equal(1, PlayerPrefs.GetInt("collectable32"));
        Assert.False(Game.Find("gutter_prize_message").active);
        Assert.Empty(Game.Prizes_In_Play());
    }

    [Fact]
    public void A_vampire_teeth_tier_gives_special_coins_and_prizes_more_xp_at_once()
    {
        using var game = new Game(("total_coins", 30), ("collectable61", 1), ("collectable62", 1), ("collectable63", 1),
            ("trinks_saved", 1), ("s_trink_set0", 6), ("s_trink_member0", 0), ("s_trink_pos_y0", 0.3f),
            ("sp_coins_saved", 1), ("s_sp_coin_type0", 1), ("s_sp_coin_z0", -1f));
        game.Main();
        Host.Fall("pan", "trinket");
        // A set-6 trinket landing in the pan sets the prize and special-coin xp bonus to 1 and
        // leaves the coin shower bonus at 0.
        Assert.Equal(1, State.bonus_xp_for_prizes_and_special_coins);
        Assert.Equal(0, State.coin_shower_bonus_index);
        int xp = PlayerPrefs.GetInt("total_xp");
        Host.Fall("pan", "special");
        // The saved type-1 special coin then adds special_non_silver_coin_xp plus 2.
        Assert.Equal(xp + Progression.special_non_silver_coin_xp + 2, PlayerPrefs.GetInt("total_xp"));
    }

    [Fact]
    public void Random_specials_include_xp_coins_only_from_level_15()
    {
        using var game = new Game(("total_coins", 30));
        game.Main();
        for (int i = 0; i < 12; i++) State.spawner_script.StartCoroutine(State.spawner_script.Convert_Random_Coin_To_Special(true, 0));
        // At the starting level every coin that is not gold (type 0) has a type from 1 to 4.
        Assert.All(Game.Coins(type => type != 0), coin => Assert.InRange(coin.m_coin_type, 1, 4));
        // Setting total_xp to 4900 and calling Set_Progression changes the level before the next
        // thirty conversions.
        PlayerPrefs.SetInt("total_xp", 4900);
        Progression.Set_Progression();
        for (int i = 0; i < 30; i++) State.spawner_script.StartCoroutine(State.spawner_script.Convert_Random_Coin_To_Special(true, 0));
        // At least one coin of type 6 or more must use texture coin_xp_ plus 15 * (type - 5), with
        // 5 more for type 8: type 6 gives 15, type 7 gives 30, type 8 gives 45 + 5 = 50.
        Assert.Contains(Game.Coins(type => type >= 6), coin => coin.renderer.material.mainTexture.name == "coin_xp_" + (15 * (coin.m_coin_type - 5) + (coin.m_coin_type == 8 ? 5 : 0)));
        // No coin may end as type 5.
        Assert.DoesNotContain(Game.Coins(type => type == 5), coin => true);
    }

    [Fact]
    public void Gold_coin_friction_follows_the_number_of_coins_in_the_machine()
    {
        // Ten saved specials of type 4 at z -1 are added to the 30 coins.
        var specials = Enumerable.Range(0, 10).SelectMany(i => new (string, object)[] { ("s_sp_coin_type" + i, 4), ("s_sp_coin_z" + i, -1f) });
        using var game = new Game(specials.Append(("sp_coins_saved", 10)).Append(("total_coins", 30)).ToArray());
        game.Main();
        // Gold coins start at dynamic friction 0.2 and, 0.1 seconds after one coin falls into the
        // gutter, are at 0.3.
        Assert.All(Game.Coins(type => type == 0), coin => Assert.Equal(0.2f, coin.COLLIDER.material.dynamicFriction));
        Host.Fall("gutter", "coin");
        game.Wait(0.1f);
        Assert.All(Game.Coins(type => type == 0), coin => Assert.Equal(0.3f, coin.COLLIDER.material.dynamicFriction));
    }

    [Fact]
    public void The_triple_coin_tip_comes_after_three_triples_and_holds_the_game_until_a_tap()
    {
        using var game = new Game();
        game.Main();
        // Each round waits 1.5 seconds, then lands three coins in the pan; 0.3 seconds after the
        // third round the tip shows, timeScale is 0 and got_triple-coin_once is stored.
        for (int streak = 0; streak < 3; streak++)
        {
            game.Wait(1.5f);
            for (int i = 0; i < 3; i++) Host.Fall("pan", "coin");
        }
        game.Wait(0.3f);
        Assert.True(Game.Find("prompt_double_triple").active);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("got_triple-coin_once"));
        float held = Time.time;
        // A tap at once leaves timeScale at 0 and Time.time unchanged; a tap two seconds later
        // hides the prompt and sets timeScale to 0.9.
        Host.Tap(400, 640);
        Assert.Equal((0f, held), (Time.timeScale, Time.time));
        game.Wait(2);
        Host.Tap(400, 640);
        Assert.Equal(0.9f, Time.timeScale);
        Assert.False(Game.Find("prompt_double_triple").active);
    }
}
