// One short test for each job in JOBS.md, through the game's scripts as the Main scene joins them.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds a new Game, which puts the game's static fields back to their starting values,
/// so State values changed by one test do not carry into the next. Game.Main waits 0.6 s, which
/// gets past the Loading screen, before the checks begin.
/// </summary>
public class JobTests
{
    [Fact]
    public void Start_shows_loading_and_opens_main_with_the_beginner_layout()
    {
        using var game = new Game();
        // At 0.4 s Loading is still showing; the next 0.2 s reaches the Main scene, whose Menus
        // script has by then registered itself in State.
        game.Wait(0.4f);
        Assert.Equal("Loading...", Game.Text("loading_text"));
        game.Wait(0.2f);
        Assert.True(State.menus_script);
        // No prefs were given, so the player counts as new, and the game writes its starting
        // coins, one saved prize and three saved special coins.
        Assert.True(State.is_new_player);
        Assert.Equal(50, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("trinks_saved"));
        Assert.Equal(3, PlayerPrefs.GetInt("sp_coins_saved"));
    }

    [Fact]
    public void Main_lays_out_the_coins_and_brings_back_saved_specials_and_prizes_in_bounds()
    {
        // Each pair of saved items puts one inside the machine and one outside it (x 5 for the
        // second coin, y 9 for the second prize), so the single results below show that only the
        // in-bounds items come back.
        using var game = new Game(("total_coins", 30), ("sp_coins_saved", 2),
            ("s_sp_coin_type0", 1), ("s_sp_coin_x0", 0.2f), ("s_sp_coin_z0", -1f), ("s_sp_coin_type1", 3), ("s_sp_coin_x1", 5f), ("s_sp_coin_z1", -1f),
            ("trinks_saved", 2), ("s_trink_set0", 2), ("s_trink_member0", 3), ("s_trink_pos_x0", 0.1f), ("s_trink_pos_y0", 0.3f), ("s_trink_pos_z0", -1.2f),
            ("s_trink_set1", 0), ("s_trink_member1", 0), ("s_trink_pos_x1", 0f), ("s_trink_pos_y1", 9f), ("s_trink_pos_z1", 0f));
        game.Main();
        Assert.Equal(45, Game.Coins(type => type == 0).Length);
        Coin special = Assert.Single(Game.Coins(type => type != 0));
        Assert.Equal((1, 0.2f, -1f), (special.m_coin_type, special.transform.position.x, special.transform.position.z));
        GameObject prize = Assert.Single(Game.Prizes_In_Play());
        // Set 2, member 3 comes back as the Ghost Bride prize at its saved z.
        Assert.Equal(("F_Ghost_Bride(Clone)", -1.2f), (prize.name, prize.transform.position.z));
        Assert.Equal("30", Game.Text("total_coins"));
    }

    [Fact]
    public void Welcome_back_pays_the_offline_coins_and_its_buttons_work()
    {
        // The stamp is set ninety minutes in the past: at 9 offline minutes per coin this pays 90
        // / 9 = 10 Coins, and 20 + 10 = 30 stays under the limit of 50.
        DateTime logoff = DateTime.Now.AddMinutes(-90);
        using var game = new Game(("total_coins", 20), ("paid_url", "market://details?id=full_version"),
            ("logoff_month", logoff.Month), ("logoff_day", logoff.Day), ("logoff_hour", logoff.Hour), ("logoff_minute", logoff.Minute));
        game.Main();
        // x 5 is the welcome panel that a returning player sees.
        Assert.Equal(5, Game.Menu_X());
        Assert.Equal(30, State.player_coins);
        Assert.Equal("While you were offline\nyou gained 10 Coins.", Game.Text("coins_gained"));
        Assert.Equal(("9 Minutes", "30 Seconds", "Regeneration Limit = 50 Coins"), (Game.Text("offline_rate"), Game.Text("online_rate"), Game.Text("regen_limit")));
        game.Tap(Game.Find("why_button"));
        Assert.True(Game.Find("prompt_why").active);
        // Why_Not_Prompt hides the prompt after four seconds, so a 4.5 s wait is enough.
        game.Wait(4.5f);
        Assert.False(Game.Find("prompt_why").active);
        game.Tap(Game.Find("full_version_button"));
        Assert.Contains("open url: market://details?id=full_version", game.Output);
        game.Tap(Game.Find("continue_button"));
        Assert.Equal(0, Game.Menu_X());
    }

    [Fact]
    public void Coins_regenerate_every_30_seconds_below_the_limit()
    {
        // 40 Coins is below the limit of 50, so regeneration runs at 30 seconds per coin, index 0
        // of the online table.
        using var game = new Game(("total_coins", 40));
        game.Main();
        Assert.Matches("^[0-9]+$", Game.Text("regen_timer"));
        // After 0.6 + 28.8 s the sound has played but the count still reads 40; one more second
        // adds the coin and saves it to the pref.
        game.Wait(28.8f);
        Assert.Equal(40, State.player_coins);
        Assert.Contains("sound: coin_regenerating", game.Output);
        game.Wait(1);
        Assert.Equal(41, State.player_coins);
        Assert.Equal(41, PlayerPrefs.GetInt("total_coins"));
    }

    [Fact]
    public void Tapping_the_play_field_drops_a_coin_for_a_coin()
    {
        using var game = new Game();
        game.Main();
        int in_machine = State.spawner_script.Get_Total_Coins();
        // One coin moves from the player to the machine and the tap hint goes away; the saved
        // total follows only after the two-second wait.
        game.Tap(Game.Find("floor_Button_DNR"));
        Assert.Equal(49, State.player_coins);
        Assert.Equal(in_machine + 1, State.spawner_script.Get_Total_Coins());
        Assert.Null(Game.Find("tap_here"));
        Assert.Equal(3, State.game_script.A_COIN_DOT_RENDERERS.Count(dot => dot.enabled));
        game.Wait(2);
        Assert.Equal(49, PlayerPrefs.GetInt("total_coins"));
    }

    [Fact]
    public void A_landing_coin_clinks_and_a_landing_giant_coin_shakes_the_machine()
    {
        using var game = new Game();
        game.Main();
        Host.Tap(400, 1000);
        Host.Fall("landing", "coin");
        Assert.Matches("sound: new_coin_landing_[abc]", game.Output);
        // Two specials in the pan leave a giant coin (type 5, State.Giant_Coin_Index) in play four
        // seconds later. Its landing tilts the camera away from its 40-degree x angle, restored
        // within a second, and pushes ordinary coins upward at 1.2.
        Host.Fall("pan", "special");
        Host.Fall("pan", "special");
        game.Wait(4);
        Coin giant = Assert.Single(Game.Coins(type => type == 5));
        Host.Fall("landing", "special");
        Assert.Contains("vibrate", game.Output);
        Assert.Contains("sound: giant_coin_landing", game.Output);
        Assert.NotEqual(40, Camera.main.transform.eulerAngles.x, 2);
        game.Wait(1);
        Assert.Equal(40, Camera.main.transform.eulerAngles.x, 2);
        Assert.Contains("sound: many_coins_clanging", game.Output);
        Assert.Contains(Game.Coins(type => type == 0), coin => coin.rigidbody.velocity.y == 1.2f);
    }

    [Fact]
    public void A_coin_in_the_pan_pays_a_coin_and_xp_and_shows_the_streak()
    {
        using var game = new Game();
        game.Main();
        int in_machine = State.spawner_script.Get_Total_Coins();
        // Each ordinary coin in the pan pays 1 Coin and 1 XP (Progression.basic_coin_xp), giving
        // 50 + 2 = 52 Coins and 2 XP.
        Host.Fall("pan", "coin");
        Host.Fall("pan", "coin");
        Assert.Equal(52, State.player_coins);
        Assert.Equal(in_machine - 2, State.spawner_script.Get_Total_Coins());
        Assert.Contains("sound: new_coin", game.Output);
        game.Wait(0.2f);
        // The streak message is sliding into view at 0.2 s and is parked at y -50 once it has
        // gone.
        Assert.InRange(Game.Find("bonus_message_2").transform.localPosition.y, -0.3f, -0.1f);
        game.Wait(2);
        Assert.Equal(-50, Game.Find("bonus_message_2").transform.localPosition.y);
        Assert.Equal(52, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("total_xp"));
    }

    [Fact]
    public void Special_coins_shower_drop_a_giant_raise_the_walls_and_pay_bonuses()
    {
        using var game = new Game(("total_coins", 30), ("sp_coins_saved", 5),
            ("s_sp_coin_type0", 1), ("s_sp_coin_z0", -2.0f), ("s_sp_coin_type1", 2), ("s_sp_coin_z1", -1.8f), ("s_sp_coin_type2", 3), ("s_sp_coin_z2", -1.6f),
            ("s_sp_coin_type3", 4), ("s_sp_coin_z3", -1.4f), ("s_sp_coin_type4", 6), ("s_sp_coin_z4", -1.2f));
        game.Main();
        Host.Fall("pan", "special");
        Assert.Equal(-0.3f, Game.Find("blue_coin_message").transform.localPosition.y);
        Assert.Contains("sound: thunder", game.Output);
        Assert.Equal(1, State.spawner_script.m_setting_machine_purple);
        Assert.Equal(4, PlayerPrefs.GetInt("sp_coins_saved"));
        game.Wait(3.5f);
        // The shower adds 8 ordinary coins, the value of bonus_coin_shower_amount at index 0, to
        // the 45 laid out, and the machine's purple setting moves from 1 to 2.
        Assert.Equal(45 + 8, Game.Coins(type => type == 0).Length);
        Assert.Equal(2, State.spawner_script.m_setting_machine_purple);
        Host.Fall("pan", "special");
        game.Wait(4);
        Assert.Single(Game.Coins(type => type == 5));
        Host.Fall("pan", "special");
        game.Wait(5);
        // The raised walls are the hole_fillers. The 30-second wait below outlasts them, and
        // afterwards the machine is back to setting 0 with full red.
        Assert.True(Game.Find("hole_fillers").active);
        Assert.Equal(-0.95f, Game.Find("hole_fillers").transform.localPosition.z);
        Assert.Contains("sound: barriers", game.Output);
        int coins = State.player_coins;
        Host.Fall("pan", "special");
        // This special pays 2 Coins at once, and the income popup shows the amount.
        Assert.Equal((coins + 2, "+2"), (State.player_coins, Game.Text("coin_income_popup")));
        Host.Fall("pan", "special");
        Assert.Equal(5 + 5 + 5 + 2 + 5 + 15, PlayerPrefs.GetInt("total_xp"));
        game.Wait(30);
        Assert.False(Game.Find("hole_fillers").active);
        Assert.Equal((0, 1f), (State.spawner_script.m_setting_machine_purple, State.spawner_script.RENDERER_MACHINE.material.color.r));
    }

    [Fact]
    public void A_long_streak_drops_a_prize_from_a_spawn_point_and_makes_a_silver_coin()
    {
        using var game = new Game();
        game.Main();
        // Six coins in the pan in a row make a streak long enough for a prize; together with the
        // beginner's saved prize, that makes two prizes in play.
        for (int i = 0; i < 6; i++) Host.Fall("pan", "coin");
        game.Wait(1.5f);
        GameObject prize = Game.Prizes_In_Play().Last();
        Assert.Equal(2, Game.Prizes_In_Play().Length);
        // The new prize's x matches one of the spawn points. The silver coins (type 4,
        // State.Silver_Coin_Index) number two, and the saved specials reach 4, against the 3 of a
        // new game.
        Assert.Contains(State.collections_manager_script.TRANS_TRINKET_SPAWNS, spawn => Mathf.Approximately(spawn.position.x, prize.transform.position.x));
        Assert.Contains("sound: new_prize_appears", game.Output);
        Assert.Equal(2, Game.Coins(type => type == 4).Length);
        Assert.Contains("sound: create_special_coin", game.Output);
        Assert.Equal(0, PlayerPrefs.GetInt("special_drop_counter"));
        Assert.Equal(4, PlayerPrefs.GetInt("sp_coins_saved"));
    }

    [Fact]
    public void Coins_off_the_side_are_removed_and_specials_and_prizes_show_their_message()
    {
        using var game = new Game();
        game.Main();
        int in_machine = State.spawner_script.Get_Total_Coins();
        // A coin off the side only leaves the machine count and pays nothing, so the player stays
        // at 50 throughout.
        Host.Fall("gutter", "coin");
        Assert.Equal(in_machine - 1, State.spawner_script.Get_Total_Coins());
        Assert.Contains("sound: coin_side_drop", game.Output);
        Host.Fall("gutter", "special");
        // The first special over the side shows no message and the second one does. A prize over
        // the side swaps that for the prize message, which is gone after 4 s.
        Assert.False(Game.Find("gutter_coin_message").active);
        Host.Fall("gutter", "special");
        Assert.True(Game.Find("gutter_coin_message").active);
        Host.Fall("gutter", "trinket");
        Assert.Equal((false, true), (Game.Find("gutter_coin_message").active, Game.Find("gutter_prize_message").active));
        Assert.Empty(Game.Prizes_In_Play());
        Assert.Equal(50, State.player_coins);
        game.Wait(4);
        Assert.False(Game.Find("gutter_prize_message").active);
    }

    [Fact]
    public void The_last_prize_of_a_set_unlocks_the_tier_and_its_bonus()
    {
        // The set already holds members 0, 2 and 3, and the one saved prize is member 1 of set 0,
        // so catching it completes the set.
        using var game = new Game(("total_coins", 30), ("collectable00", 1), ("collectable02", 1), ("collectable03", 1),
            ("trinks_saved", 1), ("s_trink_set0", 0), ("s_trink_member0", 1), ("s_trink_pos_y0", 0.3f), ("s_trink_pos_z0", -1f));
        game.Main();
        Host.Fall("pan", "trinket");
        Assert.Equal(1, PlayerPrefs.GetInt("collectable01"));
        // Completing set 0 writes the whistles_cbonus pref, which
        // State.Set_Current_Chance_To_Save_Index copies into save_from_sides_bonus_index.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("whistles_cbonus"), State.save_from_sides_bonus_index));
        Assert.Contains("sound: prize_recieved", game.Output);
        game.Wait(1.5f);
        // x -5 is the collections screen, which opens by itself 1.5 s later to show the unlocked
        // tier.
        Assert.Equal(-5, Game.Menu_X());
        Assert.Equal("Tier 1 of 6 unlocked!", Game.Text("unlocked_text"));
        Assert.Equal("tier_1", Game.Find("lock_0").renderer.material.mainTexture.name);
        Assert.Contains("sound: collection_unlocked", game.Output);
    }

    [Fact]
    public void The_collections_screen_shows_sells_scrolls_and_goes_back()
    {
        using var game = new Game(("total_coins", 30), ("collectable01", 2));
        game.Main();
        game.Tap(Game.Find("continue_button"));
        game.Tap(Game.Find("prizes_button"));
        Assert.Equal(-5, Game.Menu_X());
        Assert.Equal("x2", Game.Text("collectable_count_01"));
        game.Wait(0.2f);
        // Selling one of the two Witch items pays 10 Coins, so 30 + 10 = 40, and the count drops
        // to x1.
        game.Tap(Game.Find("F_Witch_Broom"));
        Assert.Equal("Sell 1 Witch's Item for 10 Coins.", Game.Text("trade_message_line"));
        game.Tap(Game.Find("sell_button"));
        Assert.Equal((40, "x1"), (State.player_coins, Game.Text("collectable_count_01")));
        Assert.Contains("sound: sell", game.Output);
        game.Tap(Game.Find("lock_3"));
        Assert.StartsWith("Tombstone Walls stay up longer.", Game.Text("bonus_message_line"));
        Transform list = State.collections_manager_script.transform;
        // An upward swipe keeps the list moving after the finger lifts. Swiping the other way
        // twice pulls it below its rest position, and it settles back there within four seconds.
        Host.Swipe(400, 500, 900);
        game.Wait(0.5f);
        float scrolled = list.localPosition.y;
        Assert.True(scrolled > 1.2f);
        game.Wait(0.5f);
        Assert.True(list.localPosition.y > scrolled);
        Host.Swipe(400, 900, 100);
        Host.Swipe(400, 900, 100);
        Assert.True(list.localPosition.y < 0.85f);
        game.Wait(4);
        Assert.Equal(0.8515975f, list.localPosition.y);
        Assert.Contains("sound: wolf_howl", game.Output);
        game.Tap(Game.Find("collections_back_button"));
        Assert.Equal(0, Game.Menu_X());
    }

    [Fact]
    public void The_menus_rotate_ads_open_offers_and_quit_and_pack_buttons_darken()
    {
        using var game = new Game();
        game.Main();
        Texture ad = State.menus_script.MAT_AD_MATERIAL.mainTexture;
        // 78 seconds is long enough for the ad texture to change at least once.
        game.Wait(78);
        Assert.NotEqual(ad, State.menus_script.MAT_AD_MATERIAL.mainTexture);
        game.Tap(Game.Find("ad_space"));
        Assert.Contains("open url: https://market.android.com/details?id=com.", game.Output);
        game.Tap(Game.Find("free_coins_button"));
        Assert.Contains("tapjoy: offer wall opened", game.Output);
        GameObject pack = Game.Find("300_coins_button");
        // These are one-frame touches: pressing the pack darkens it, and dragging onto the ad
        // space restores white, the same press-and-cancel pattern WelcomeScreen uses.
        Game.Touch(TouchPhase.Began, pack);
        Assert.Equal(Color.black, pack.renderer.material.color);
        Game.Touch(TouchPhase.Moved, Game.Find("ad_space"));
        Assert.Equal(Color.white, pack.renderer.material.color);
        // Escape slides the menus to x 15 to ask about quitting; No returns to 0, and Yes sets
        // Engine.quit.
        Host.Key_Escape();
        Assert.Equal(15, Game.Menu_X());
        game.Tap(Game.Find("quit_no_button"));
        Assert.Equal(0, Game.Menu_X());
        Host.Key_Escape();
        game.Tap(Game.Find("quit_yes_button"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Offer_points_are_credited_once_with_their_message()
    {
        using var game = new Game();
        game.Main();
        // The offer server reports a running tally. The first report of 25 pays 25 Coins, and
        // reporting the same 25 again leaves the count at 75, with cp_points_rec holding 25.
        TapjoyAndroid.points_on_server = 25;
        game.Tap(Game.Find("free_coins_button"));
        Assert.Equal((75, "+25 Coins!"), (State.player_coins, Game.Text("bought_coins_message")));
        game.Tap(Game.Find("free_coins_button"));
        Assert.Equal((75, 25), (State.player_coins, PlayerPrefs.GetInt("cp_points_rec")));
        game.Wait(6);
        Assert.False(Game.Find("bought_coins_message").active);
    }

    [Fact]
    public void Store_callbacks_add_bought_coins_once_and_report_failures()
    {
        using var game = new Game();
        game.Main();
        State.IAP_script.StartCoroutine(State.IAP_script.Communicating_With_iTunes());
        game.Wait(0.5f);
        Assert.StartsWith("Communicating with iTunes.", Game.Text("communicating"));
        // The same purchase completed twice adds 300 Coins only once, so 50 + 300 = 350; a
        // different product 2.5 s later adds its 50.
        State.IAP_script.Purchase_Complete(InAppPurchasing.IAP_300_Coins_Free);
        State.IAP_script.Purchase_Complete(InAppPurchasing.IAP_300_Coins_Free);
        Assert.Equal((350, "+300 Coins!"), (State.player_coins, Game.Text("bought_coins_message")));
        game.Wait(0.5f);
        Assert.False(Game.Find("communicating").active);
        game.Wait(2);
        State.IAP_script.Purchase_Complete(InAppPurchasing.IAP_50_Coins_Free);
        Assert.Equal(400, State.player_coins);
        // A failed purchase replaces the communicating text with the connection message.
        State.IAP_script.StartCoroutine(State.IAP_script.Purchase_Failed());
        game.Wait(1);
        Assert.Equal("Internet Connection Required.", Game.Text("communicating"));
    }

    [Fact]
    public void The_plow_moves_back_and_forth_and_saves_at_the_back_once_a_second()
    {
        using var game = new Game();
        game.Main();
        Transform plow = Game.Find("plow").transform;
        Coin special = Game.Coins(type => type != 0)[0];
        special.transform.position = new Vector3(0.5f, 0.16f, -1.5f);
        // 150 frames of 1/30 s make five seconds, and back and front record the plow's largest and
        // smallest z over that time.
        float back = 0, front = 9;
        for (int i = 0; i < 150; i++)
        {
            game.Wait(1f / 30);
            back = Math.Max(back, plow.position.z);
            front = Math.Min(front, plow.position.z);
        }
        Assert.True(back >= 1.66f && front <= 0.52f);
        // The coin moved to x 0.5 is among the first three saved specials, written while the plow
        // was moving.
        Assert.Contains(Enumerable.Range(0, 3), i => PlayerPrefs.GetFloat("s_sp_coin_x" + i) == 0.5f);
        plow.gameObject.GetComponent<Plow>().Save_Special_Stuff();
        special.transform.position = new Vector3(0.7f, 0.16f, -1.5f);
        // The second of these two saves comes within the same second as the first, so the coin's
        // new x of 0.7 is not written.
        plow.gameObject.GetComponent<Plow>().Save_Special_Stuff();
        Assert.DoesNotContain(Enumerable.Range(0, 3), i => PlayerPrefs.GetFloat("s_sp_coin_x" + i) == 0.7f);
    }

    [Fact]
    public void Xp_raises_the_level_which_is_kept_and_raises_the_regeneration_limit()
    {
        using (var game = new Game(("total_coins", 30), ("total_xp", 99)))
        {
            game.Main();
            // 99 XP gives level 1 + 99 / 100 = 1 and a limit of 50 + 0; one coin's 1 XP makes 100,
            // which gives level 2 and a limit of 51.
            Assert.Equal((1, 50), (Progression.current_level, State.Get_Coin_Regen_Limit()));
            Host.Fall("pan", "coin");
            Assert.Equal((2, 51, 100), (Progression.current_level, State.Get_Coin_Regen_Limit(), PlayerPrefs.GetInt("total_xp")));
        }
        // A new game with 100 XP starts at level 2, because WelcomeScreen.Start runs
        // Progression.Set_Progression.
        using (var game = new Game(("total_coins", 30), ("total_xp", 100)))
        {
            game.Main();
            Assert.Equal(2, Progression.current_level);
        }
    }

    [Fact]
    public void The_screen_picks_the_800x1280_layout_and_bought_ads_removes_the_ad()
    {
        using var game = new Game();
        game.Main();
        Transform ad = Game.Find("ad_space").transform;
        // The 800x1280 layout sets the ad's y at once and its scale after 0.6 s; bought_ads then
        // moves it to y 50.
        Assert.Equal(2.28f, ad.localPosition.y);
        game.Wait(0.6f);
        Assert.Equal(3, ad.localScale.x);
        Game.Find("AndroidResizeManager").GetComponent<AndroidResizeManager>().bought_ads();
        Assert.Equal(50, ad.localPosition.y);
    }

    [Fact]
    public void The_lazy_eyeball_wobbles()
    {
        using var game = new Game();
        game.Main();
        Transform eye = Game.Find("lazy_eyeball").transform;
        // Three rotations sampled half a second apart are all different, so the eye keeps moving.
        var looks = Enumerable.Range(0, 3).Select(_ => { game.Wait(0.5f); return eye.eulerAngles; }).ToArray();
        Assert.Equal(3, looks.Distinct().Count());
    }

    [Fact]
    public void The_helpers_read_prefs_with_defaults_cycle_count_and_format_numbers()
    {
        // The helpers are called right after the Game is built, without Main.
        using var game = new Game(("rate", 2.5f), ("name", "ghost"));
        // Get_Pref returns the given default for a missing key and the stored value otherwise,
        // with the type of the default choosing which kind of pref is read.
        Assert.Equal((7, 2.5f, "ghost", 1.5f), (sTools.Get_Pref("missing", 7), sTools.Get_Pref("rate", 0f), sTools.Get_Pref("name", ""), sTools.Get_Pref("missing", 1.5f)));
        // Get_Next_Cycle_Pref counts up from a missing pref and wraps at the count, so a count of
        // 3 gives 1, 2, 0.
        Assert.Equal(new[] { 1, 2, 0 }, Enumerable.Range(0, 3).Select(_ => sTools.Get_Next_Cycle_Pref("cycle", 3)));
        // Increment_Pref returns the new total: 0 + 3 = 3, then 3 + 5 = 8.
        Assert.Equal((3, 8), (sTools.Increment_Pref("count", 3), sTools.Increment_Pref("count", 5)));
        Assert.Equal(("1,234,567", "999", "1,000"), (sTools.Add_Commas_To_Number(1234567), sTools.Add_Commas_To_Number(999), sTools.Add_Commas_To_Number(1000)));
        // Numbers are shown with two decimals and no leading zero, and a negative number gives
        // ERROR.
        Assert.Equal((".05", ".50", "12.75", "ERROR"), (sTools.Truncate_Number_Two_Digits(0.05f), sTools.Truncate_Number_Two_Digits(0.5f), sTools.Truncate_Number_Two_Digits(12.75f), sTools.Truncate_Number_Two_Digits(-1)));
        Assert.Equal(4, sTools.Get_Device_Generation());
    }
}
