using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class State : MonoBehaviour
{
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

	public static int[] bonus_online_seconds_per_coin = new int[7] { 30, 25, 24, 23, 23, 22, 21 };

	public static int[] bonus_offline_minutes_per_coin = new int[7] { 9, 8, 7, 6, 5, 4, 3 };

	public static int[] bonus_barrier_duration = new int[7] { 20, 25, 26, 27, 28, 29, 30 };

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

[Serializable]
public class TimeScript : MonoBehaviour
{
	private int MAX_HOUR_DIFF = 24;

	public virtual void Awake()
	{
		State.time_script = this;
	}

	public virtual void Start()
	{
	}

	public virtual int Get_Minutes_Passed()
	{
		DateTime now = DateTime.Now;
		int result = Determine_Minutes_Passed(now);
		PlayerPrefs.SetInt("logoff_month", now.Month);
		PlayerPrefs.SetInt("logoff_day", now.Day);
		PlayerPrefs.SetInt("logoff_hour", now.Hour);
		PlayerPrefs.SetInt("logoff_minute", now.Minute);
		return result;
	}

	public virtual int Determine_Minutes_Passed(DateTime time_now)
	{
		int result;
		if (!PlayerPrefs.HasKey("logoff_month"))
		{
			result = 0;
		}
		else
		{
			int logoff_month = sTools.Get_Pref("logoff_month", 0);
			if (time_now.Month == 1 && logoff_month == 12)
			{
				result = MAX_HOUR_DIFF * 60;
			}
			else
			{
				int month_diff = time_now.Month - logoff_month;
				int day_diff = time_now.Day - sTools.Get_Pref("logoff_day", 0);
				if (month_diff != 0)
				{
					result = MAX_HOUR_DIFF * 60;
				}
				else if (day_diff >= 2)
				{
					result = MAX_HOUR_DIFF * 60;
				}
				else
				{
					int hour_diff = time_now.Hour - sTools.Get_Pref("logoff_hour", 0);
					if (day_diff == 1)
					{
						hour_diff += 24;
					}
					if (hour_diff > MAX_HOUR_DIFF)
					{
						result = MAX_HOUR_DIFF * 60;
					}
					else
					{
						int minute_diff = time_now.Minute - sTools.Get_Pref("logoff_minute", 0);
						result = minute_diff + hour_diff * 60;
					}
				}
			}
		}
		return result;
	}
}

[Serializable]
public class TutorialPopup : MonoBehaviour
{
	public int numSecondsDelay = 2;

	public ArrowPrompt S_PROMPT_TRY_TAPPING;

	public ArrowPrompt S_PROMPT_DOUBLE_TRIPLE;

	public ArrowPrompt S_PROMPT_COIN_ATTACK;

	private int numSingleDrops;

	private int numTripleCoins;

	private static float pauseStart;

	private bool m_got_triple_popup;

	public virtual void Start()
	{
		m_got_triple_popup = sTools.Get_Pref("got_triple-coin_once", 0) == 1;
	}

	public virtual void Check_Tutorial(int bonus_count, int dropped_coins_count)
	{
		switch (bonus_count)
		{
		case 3:
			if (!m_got_triple_popup)
			{
				numTripleCoins++;
				if (numTripleCoins >= 3)
				{
					StartCoroutine_Auto(Display_TripleCoin_Tip());
				}
			}
			break;
		}
	}

	public virtual IEnumerator Display_SingleDrop_Tip()
	{
		S_PROMPT_TRY_TAPPING.Display(true);
		pauseStart = Time.realtimeSinceStartup;
		PlayerPrefs.SetInt("got_single-drop_tip_once", 1);
		yield return new WaitForSeconds(0.1f);
		Time.timeScale = 0f;
	}

	public virtual IEnumerator Display_TripleCoin_Tip()
	{
		S_PROMPT_DOUBLE_TRIPLE.Display(true);
		pauseStart = Time.realtimeSinceStartup;
		m_got_triple_popup = true;
		PlayerPrefs.SetInt("got_triple-coin_once", 1);
		yield return new WaitForSeconds(0.1f);
		Time.timeScale = 0f;
	}

	public virtual IEnumerator Display_CoinAttack_Tutorial()
	{
		S_PROMPT_COIN_ATTACK.Display(true);
		pauseStart = Time.realtimeSinceStartup;
		PlayerPrefs.SetInt("got_coin-attack_once", 1);
		yield return new WaitForSeconds(0.1f);
		Time.timeScale = 0f;
	}

	public virtual void Update()
	{
		if (InputTools.Get_Touch_Count() == 1)
		{
			Touch touch = new Touch();
			if (!InputTools.is_using_mouse)
			{
				touch = Input.GetTouch(0);
			}
			if (InputTools.Phase_is_Ended(touch))
			{
				float time_scale = Time.timeScale;
				float paused_seconds = Time.realtimeSinceStartup - pauseStart;
				if (time_scale == 0f)
				{
					if (!(paused_seconds < numSecondsDelay))
					{
						Time.timeScale = State.unpaused_game_speed;
						S_PROMPT_TRY_TAPPING.gameObject.SetActiveRecursively(false);
						S_PROMPT_DOUBLE_TRIPLE.gameObject.SetActiveRecursively(false);
						S_PROMPT_COIN_ATTACK.gameObject.SetActiveRecursively(false);
						State.paused = false;
					}
				}
			}
		}
	}
}

[Serializable]
public class WelcomeScreen : MonoBehaviour
{
	public GameObject OBJ_B_GET_FULL_VERSION;

	public Renderer RENDERER_T_CONTINUE;

	public Renderer RENDERER_T_GET_FULL_VERSION;

	public GameObject OBJ_B_CONTINUE;

	public TextMesh TEXT_COINS_GAINED;

	public TextMesh TEXT_OFFLINE_RATE;

	public TextMesh TEXT_ONLINE_RATE;

	public TextMesh TEXT_COIN_INCOME_RULES_2;

	public GameObject OBJ_B_WHY;

	public Renderer RENDERER_T_WHY;

	public ArrowPrompt S_PROMPT_WHY;

	private bool m_original_button_cancelled;

	private GameObject m_down_button;

	private Color m_original_button_color;

	private Color DOWN_COLOR = Color.white;

	private bool m_why_prompt_is_up;

	public virtual void Awake()
	{
		State.welcome_screen_script = this;
	}

	public virtual void Show_Welcome_Screen(int coins_gained, bool already_at_regen_lmit)
	{
		enabled = true;
		Income_Rules_Message();
		Display_Coins_Gained_Message(coins_gained, already_at_regen_lmit);
		Vector3 position = State.menus_script.TRANS_MENUS.position;
		position.x = 5;
		State.menus_script.TRANS_MENUS.position = position;
	}

	public virtual IEnumerator Why_Not_Prompt()
	{
		if (m_why_prompt_is_up)
		{
			yield break;
		}
		m_why_prompt_is_up = true;
		S_PROMPT_WHY.Display(false);
		yield return new WaitForSeconds(4);
		m_why_prompt_is_up = false;
		S_PROMPT_WHY.gameObject.SetActiveRecursively(false);
	}

	public virtual void Display_Coins_Gained_Message(int coins_gained, bool already_at_regen_lmit)
	{
		if (already_at_regen_lmit)
		{
			TEXT_COINS_GAINED.text = "You already have\nmore coins than the Coin\nRegeneration Limit.";
		}
		else
		{
			TEXT_COINS_GAINED.text = "While you were offline\nyou gained " + coins_gained + " Coins.";
		}
	}

	public virtual void Start()
	{
		Progression.Set_Progression();
		Set_Colors_And_RenderQueue();
		Calculate_Coins_Gained();
		Income_Rules_Message();
		enabled = true;
		if (!State.is_new_player)
		{
			Vector3 position = State.menus_script.TRANS_MENUS.position;
			position.x = 5;
			State.menus_script.TRANS_MENUS.position = position;
		}
		else
		{
			Vector3 position = State.menus_script.TRANS_MENUS.position;
			position.x = 0;
			State.menus_script.TRANS_MENUS.position = position;
		}
		if (State.full_version != 0)
		{
		}
	}

	public virtual void Calculate_Coins_Gained()
	{
		float minutes_passed = State.time_script.Get_Minutes_Passed();
		int regen_limit = State.Get_Coin_Regen_Limit();
		int coins_gained = (int)(minutes_passed / State.bonus_offline_minutes_per_coin[State.coin_regen_bonus_index]);
		bool already_at_regen_lmit = State.player_coins >= regen_limit;
		if (coins_gained > 0 && State.player_coins < regen_limit)
		{
			if (State.player_coins + coins_gained > regen_limit)
			{
				coins_gained = regen_limit - State.player_coins;
				State.pan_player_script.StartCoroutine_Auto(State.pan_player_script.Add_Coin_To_Player(coins_gained, true));
			}
			else
			{
				State.pan_player_script.StartCoroutine_Auto(State.pan_player_script.Add_Coin_To_Player(coins_gained, true));
			}
		}
		else if (coins_gained < 0)
		{
			coins_gained = 0;
		}
		Display_Coins_Gained_Message(coins_gained, already_at_regen_lmit);
	}

	public virtual void Income_Rules_Message()
	{
		TEXT_OFFLINE_RATE.text = State.bonus_offline_minutes_per_coin[State.coin_regen_bonus_index] + " Minutes";
		TEXT_ONLINE_RATE.text = State.bonus_online_seconds_per_coin[State.coin_regen_bonus_index] + " Seconds";
		TEXT_COIN_INCOME_RULES_2.text = "Regeneration Limit = " + State.Get_Coin_Regen_Limit() + " Coins";
	}

	public virtual void Set_Colors_And_RenderQueue()
	{
		Color color = renderer.material.color;
		color.a = 0.8f;
		renderer.material.color = color;
		RENDERER_T_CONTINUE.material.color = Color.black;
		RENDERER_T_CONTINUE.material.renderQueue = 10000;
		RENDERER_T_GET_FULL_VERSION.material.color = Color.black;
		RENDERER_T_GET_FULL_VERSION.material.renderQueue = 10000;
		RENDERER_T_WHY.material.color = Color.black;
		RENDERER_T_WHY.material.renderQueue = 10000;
	}

	public virtual void Update()
	{
		if (InputTools.Get_Touch_Count() > 0)
		{
			Touch touch = new Touch();
			if (!InputTools.is_using_mouse)
			{
				touch = Input.GetTouch(0);
			}
			if (InputTools.Phase_is_Began(touch))
			{
				m_down_button = null;
				if (InputTools.Raycast_Hit_Something(touch))
				{
					m_down_button = InputTools.hit_object;
					Button_Down(InputTools.hit_object);
				}
			}
			else if (InputTools.Phase_is_Ended(touch))
			{
				if (InputTools.Raycast_Hit_Something(touch))
				{
					if (InputTools.hit_object == m_down_button)
					{
						Button_Up(InputTools.hit_object);
					}
					else
					{
						Button_Cancel(m_down_button);
					}
				}
			}
			else if (InputTools.Raycast_Hit_Something(touch))
			{
				if (InputTools.hit_object != m_down_button)
				{
					if (!m_original_button_cancelled)
					{
						Button_Cancel(m_down_button);
					}
				}
				else if (m_original_button_cancelled)
				{
					Button_Down(InputTools.hit_object);
				}
			}
		}
	}

	public virtual void Button_Down(GameObject touched_object)
	{
		m_original_button_cancelled = false;
		if (touched_object == OBJ_B_CONTINUE)
		{
			m_original_button_color = RENDERER_T_CONTINUE.material.color;
			RENDERER_T_CONTINUE.material.color = DOWN_COLOR;
		}
		if (touched_object == OBJ_B_WHY)
		{
			RENDERER_T_WHY.material.color = DOWN_COLOR;
		}
	}

	public virtual void Button_Up(GameObject touched_object)
	{
		Button_Cancel(touched_object);
		if (touched_object == OBJ_B_CONTINUE)
		{
			Vector3 position = State.menus_script.TRANS_MENUS.position;
			position.x = 0;
			State.menus_script.TRANS_MENUS.position = position;
		}
		else if (touched_object == OBJ_B_GET_FULL_VERSION)
		{
			Application.OpenURL(sTools.Get_Pref("paid_url", string.Empty));
		}
		else if (touched_object == OBJ_B_WHY)
		{
			StartCoroutine_Auto(Why_Not_Prompt());
		}
	}

	public virtual void Button_Cancel(GameObject touched_object)
	{
		m_original_button_cancelled = true;
		if (touched_object == OBJ_B_CONTINUE)
		{
			RENDERER_T_CONTINUE.material.color = m_original_button_color;
		}
		if (touched_object == OBJ_B_WHY)
		{
			RENDERER_T_WHY.material.color = Color.black;
		}
	}
}
