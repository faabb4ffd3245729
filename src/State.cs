/*
 * Holds the static state that scripts use to reach one another: the scripts shown here store
 * themselves in their *_script field from Awake, so each field is null until its object has woken.
 * The seven-entry bonus tables are read through per-bonus indexes that the Set_ methods load from
 * prefs, and Set_All_Bonus_Indexes reloads them all at once. Get_Coin_Regen_Limit adds
 * Progression's level bonus to one table, so Progression.Set_Progression has to run first for the
 * limit to include the player's level.
 */
using System;
using UnityEngine;

[Serializable]
public class State : MonoBehaviour
{
	/// <summary>
	/// Coin type numbers as Coin.m_coin_type holds them; the tests count type 4 coins as silver and
	/// type 5 as the giant coin.
	/// </summary>
	public static int Silver_Coin_Index = 4;

	public static int Giant_Coin_Index = 5;

	public static CrossPromo cross_promo_script;

	public static InAppPurchasing IAP_script;

	public static sGame game_script;

	public static Menus menus_script;

	public static Sound sound_script;

	public static Pan_Player pan_player_script;

	public static Spawner spawner_script;

	public static TimeScript time_script;

	public static CollectionsManager collections_manager_script;

	public static WelcomeScreen welcome_screen_script;

	public static Progression progression_script;

	public static bool welcomed;

	public static int device_generation;

	public static int full_version;

	public static bool paused;

	public static float unpaused_game_speed = 1f;

	public static bool testing_reset_to_50_coins;

	public static bool testing_version_and_coins_display;

	public static bool awaiting_ask_to_restore_response;

	public static int player_coins;

	public static bool testing_in_editor;

	public static bool is_new_player;

	public static int testing_version_number = 4;

	/// <summary>
	/// Every bonus table has seven entries, so an index must stay within 0 to 6, or the lookup
	/// throws IndexOutOfRangeException. Index 0 is the default when the pref is absent: 30 seconds
	/// online and 9 minutes offline per coin.
	/// </summary>
	public static int[] bonus_online_seconds_per_coin = new int[7] { 30, 25, 24, 23, 23, 22, 21 };

	public static int[] bonus_offline_minutes_per_coin = new int[7] { 9, 8, 7, 6, 5, 4, 3 };

	public static int[] bonus_barrier_duration = new int[7] { 20, 25, 26, 27, 28, 29, 30 };

	/// <summary>
	/// Picks the online and offline regeneration rates. It is not regen_limit_bonus_index, which
	/// picks the limit, and the two are read from different prefs.
	/// </summary>
	public static int coin_regen_bonus_index;

	public static int coin_walls_bonus_index;

	public static int[] bonus_red_coin_value_increase = new int[7] { 0, 2, 3, 3, 3, 3, 4 };

	public static int[] bonus_blue_coin_value_increase = new int[7] { 0, 2, 2, 3, 3, 3, 3 };

	public static int[] bonus_lightblue_coin_value_increase = new int[7] { 0, 2, 2, 2, 3, 3, 3 };

	public static int[] bonus_silver_coin_value_increase = new int[7] { 0, 1, 1, 1, 1, 2, 2 };

	public static int[] bonus_giant_coin_value_increase = new int[7] { 0, 2, 3, 3, 4, 4, 5 };

	public static int special_coin_value_bonus_index;

	public static int[] bonus_XP_coin_value_increase = new int[7] { 0, 1, 1, 1, 1, 2, 2 };

	public static int bonus_xp_for_prizes_and_special_coins;

	public static int[] bonus_special_drop_frequency_modifier = new int[7] { 0, 10, 12, 14, 16, 18, 20 };

	public static int drop_frequency_bonus_index;

	public static int bonus_save_prize_from_side_chance = 1;

	public static float[] bonus_save_coins_from_side_chance = new float[7] { 0f, 0f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f };

	public static int save_from_sides_bonus_index;

	public static int[] bonus_coin_regen_limit = new int[7] { 50, 55, 60, 65, 70, 75, 80 };

	public static int regen_limit_bonus_index;

	public static int[] bonus_coin_shower_amount = new int[7] { 8, 10, 11, 12, 13, 14, 15 };

	public static int coin_shower_bonus_index;

	public static int initial_bonuses_unlocked;

	/// <summary>
	/// Example: index 0 at level 2 gives 50 + 1 = 51 Coins. extra_limit_increase stays 0 until
	/// Progression.Set_Progression has run.
	/// </summary>
	public static int Get_Coin_Regen_Limit()
	{
		return bonus_coin_regen_limit[regen_limit_bonus_index] + Progression.extra_limit_increase;
	}

	public static void Set_Coin_Regeneration_Index()
	{
		coin_regen_bonus_index = sTools.Get_Pref("bears_cbonus", 0);
	}

	public static void Set_Current_Barrier_Duration_Index()
	{
		coin_walls_bonus_index = sTools.Get_Pref("dice_cbonus", 0);
	}

	public static void Set_Current_Special_Coin_Value_Index()
	{
		special_coin_value_bonus_index = sTools.Get_Pref("gems_cbonus", 0);
	}

	public static void Set_Current_Drop_Frequency_Index()
	{
		drop_frequency_bonus_index = sTools.Get_Pref("hearts_cbonus", 0);
	}

	public static void Set_Current_Chance_To_Save_Index()
	{
		save_from_sides_bonus_index = sTools.Get_Pref("whistles_cbonus", 0);
	}

	public static void Set_Current_Coin_Regeneration_Index()
	{
		regen_limit_bonus_index = sTools.Get_Pref("yoyos_cbonus", 0);
	}

	public static void Set_Current_XP_Bonus_Value()
	{
		bonus_xp_for_prizes_and_special_coins = sTools.Get_Pref("teeth_cbonus", 0);
	}

	public static void Set_Current_Coin_Shower_Index()
	{
		coin_shower_bonus_index = sTools.Get_Pref("zombies_cbonus", 0);
	}

	/// <summary>
	/// Call this again after any bonus pref changes. initial_bonuses_unlocked counts only the six
	/// indexes tested below that are above 0; the XP bonus and the coin shower index are loaded but
	/// not counted.
	/// </summary>
	public static void Set_All_Bonus_Indexes()
	{
		Set_Coin_Regeneration_Index();
		Set_Current_Barrier_Duration_Index();
		Set_Current_Special_Coin_Value_Index();
		Set_Current_Drop_Frequency_Index();
		Set_Current_Chance_To_Save_Index();
		Set_Current_Coin_Regeneration_Index();
		Set_Current_XP_Bonus_Value();
		Set_Current_Coin_Shower_Index();
		initial_bonuses_unlocked = 0;
		if (coin_regen_bonus_index > 0)
		{
			initial_bonuses_unlocked++;
		}
		if (coin_walls_bonus_index > 0)
		{
			initial_bonuses_unlocked++;
		}
		if (special_coin_value_bonus_index > 0)
		{
			initial_bonuses_unlocked++;
		}
		if (drop_frequency_bonus_index > 0)
		{
			initial_bonuses_unlocked++;
		}
		if (save_from_sides_bonus_index > 0)
		{
			initial_bonuses_unlocked++;
		}
		if (regen_limit_bonus_index > 0)
		{
			initial_bonuses_unlocked++;
		}
	}

	public static void Reset_Static_Vars()
	{
	}
}
