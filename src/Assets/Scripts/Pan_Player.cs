/*
 * Handles objects reaching the player's collection area. Coins add XP and one coin, special coins
 * also run their effects and bonus payouts, and trinkets start the prize message. Coins caught
 * less than a second apart form a streak. Update pays the streak into bonus points once it ends,
 * and crossing a threshold makes Determine_Bonus_Type drop a special coin or a trinket. Coin
 * totals are shown scaled by digit count and saved to PlayerPrefs, with saves batched while coins
 * keep arriving. Update animates the streak, special-coin and prize messages each frame, driven by
 * flags the other methods set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Pan_Player : MonoBehaviour {

	public TextMesh TEXT_TOTAL_COINS;
	/// <summary>
	/// Seconds allowed between caught coins before Update ends the streak and pays its bonus.
	/// </summary>
	private float MAX_DELAY_BETWEEN_COINS = 1;
	private float m_time_of_last_coin;
	/// <summary>
	/// Current streak length, held at no more than TRANS_BONUS_MESSAGES.Length; message index
	/// count-1 is the one on screen.
	/// </summary>
	private int m_coin_bonus_count;
	public Transform[] TRANS_BONUS_MESSAGES;
	public Transform TRANS_PRIZE_MESSAGE;
	public Transform TRANS_BLUE_COIN_MESSAGE;
	public Transform TRANS_RED_COIN_MESSAGE;
	public Transform TRANS_SILVER_COIN_MESSAGE;
	public Transform TRANS_TEAL_COIN_MESSAGE;
	public Transform TRANS_BONUS_XP_MESSAGE;
	/// <summary>
	/// Special-coin message state: the message being shown, whether it is floating, and when it
	/// started, for the display timeout in Update.
	/// </summary>
	private bool m_floating_special_message_up;
	private Transform m_special_recieved_message_trans;
	private float m_time_of_special_message_start;
	/// <summary>
	/// Messages float up from -0.3 to -0.1 in local y; y values of -50 or 50 park them off screen.
	/// </summary>
	private float BONUS_MSG_START_POS_Y = -0.3f;
	private float BONUS_MSG_MAX_POS_Y = -0.1f;
	private bool m_floating_bonus_message_up;
	private bool m_prize_message_floating_up;
	/// <summary>
	/// Prize animation phases in order: floating up (with expanding alongside), waiting, then
	/// floating to the button (with shrinking alongside).
	/// </summary>
	private bool m_prize_waiting;
	private bool m_prize_message_floating_to_button;
	private bool m_prize_message_expanding;
	private bool m_prize_message_shrinking;
	public ParticleEmitter EMMITER_PRIZE_MESSAGE;
	private float MAX_PRIZE_SCALE_X = 0.5f;
	private float PRIZE_MSG_EXPAND_SPEED = 2.2f;
	private float MIDSCREEN_PRIZE_MESSAGE_POS_Y = 0.18f;
	private float PRIZE_MESSAGE_SPEED = 0.9f;
	private float PRIZE_WAIT_TIME = 1f;
	private float PRIZE_FINAL_POS_X = 1f;
	private float m_prize_wait_start_time = 1f;
	/// <summary>
	/// Equal components mean the prize message rises in y by the same amount it moves in x.
	/// </summary>
	private Vector2 DIRECTION_TO_PRIZE_BUTTON = new Vector2(1f, 1f);
	private TutorialPopup tutorial_popup_script;
	private float m_coin_text_default_size;
	/// <summary>
	/// Text scale factors for totals of 3 and 4+ digits, applied to m_coin_text_default_size.
	/// </summary>
	private float m_coin_text_3_digit_multiplier = 0.8f;
	private float m_coin_text_4_digit_multiplier = 0.65f;
	private float BONUS_MESSAGE_SPEED = 0.5f;
	public ParticleEmitter EMITTER_PLUS_COIN_FX;
	/// <summary>
	/// Bonus points carried across streaks until they reach the drop threshold.
	/// </summary>
	private int m_bonus_count;
	private int m_bonus_count_requirement = 90;
	/// <summary>
	/// Points per streak length, indexed by the clamped count: a streak of 3 adds 36.
	/// </summary>
	private int[] a_bonus_increments = new int[]{0, 11, 23, 36, 50, 65, 81};
	/// <summary>
	/// Number of coin popups still within their 3 s display, so only the last one to expire clears
	/// the text.
	/// </summary>
	private int pop_up_count;
	public TextMesh TEXT_COIN_INCOME_POPUP;
	/// <summary>
	/// True while a batched coin save is pending in Add_Coin_To_Player.
	/// </summary>
	private bool m_updating_coins_pref;
	private int MAX_TRINKETS_IN_PLAY = 2;
	private int MAX_NON_SILVER_SPECIAL_COINS_IN_PLAY = 4;
	/// <summary>
	/// Drop counter value TRINKET_DROP_FREQUENCY-1 (2) is the trinket turn, so one bonus drop in
	/// three tries for a trinket.
	/// </summary>
	private int TRINKET_DROP_FREQUENCY = 3;
	private float m_sepcial_message_display_time = 3f;

	public void Awake () {
		// Set in Awake so State.pan_player_script is available before any Start runs.
		State.pan_player_script = this;
	}

	public void Start () {
		
		// Captured before Display_Total_Coins, which scales the text relative to this base.
		m_coin_text_default_size = TEXT_TOTAL_COINS.transform.localScale.x;
		Display_Total_Coins();
		
		// A render queue of 10000 draws these after materials with lower queues, keeping them on
		// top.
		TEXT_TOTAL_COINS.renderer.material.renderQueue = 10000;
		TEXT_COIN_INCOME_POPUP.renderer.material.renderQueue = 10000;
		EMITTER_PLUS_COIN_FX.renderer.material.renderQueue = 10000;
		
		TEXT_TOTAL_COINS.renderer.material.color = Color.black;
		TEXT_COIN_INCOME_POPUP.renderer.material.color = Color.black;
		
		//Modify wait time by Game_Speed
		PRIZE_WAIT_TIME *= State.unpaused_game_speed;
		
		// Passing 0 lets the saved got_prize_once pref choose between 40 and 90.
		Set_Bonus_Count_Requirement(0);
		
		tutorial_popup_script = (TutorialPopup)gameObject.GetComponent(typeof(TutorialPopup));
	}

	/// <summary>
	/// The lower 40-point threshold applies only while both the saved pref and the argument are 0;
	/// a nonzero value in either gives 90.
	/// </summary>
	public void Set_Bonus_Count_Requirement (int got_prize_once) {
		
		if (sTools.Get_Pref("got_prize_once", 0) == 0 && got_prize_once == 0)
			m_bonus_count_requirement = 40;
		else
			m_bonus_count_requirement = 90;
	}

	public void OnTriggerEnter (Collider other_collider) {
		
		GameObject other_object = other_collider.gameObject;
		Coin coin = (Coin)other_object.GetComponent(typeof(Coin));
		
		// The coin check and the Trinket tag check below are independent, so both can run for the
		// same object.
		if (coin) {
			
			// Type 0 is a basic coin; any other type runs its special effect and gets silver or
			// non-silver XP.
			if (coin.m_coin_type == 0)
				State.progression_script.Add_XP(Progression.basic_coin_xp);
			else {
				Special_Coin_Effect(coin.m_coin_type);
				
				if (coin.m_coin_type == State.Silver_Coin_Index)
					State.progression_script.Add_XP(Progression.silver_coin_xp);
				else
					State.progression_script.Add_XP(Progression.special_non_silver_coin_xp);
				
				// A positive bonus is paid plus one: a bonus of 2 adds 3 XP.
				if (State.bonus_xp_for_prizes_and_special_coins > 0)
					State.progression_script.Add_XP(State.bonus_xp_for_prizes_and_special_coins + 1);
			}
			
			// Every coin extends the streak and adds exactly one coin, saved in a batch;
			// Special_Coin_Effect pays any extra bonus on its own.
			Coin_Drop_Bonus(coin.m_coin_type);
			StartCoroutine(Add_Coin_To_Player(1, false));
			State.sound_script.play_collision_sfx("new_coin");
			State.spawner_script.Remove_Coin(other_object);
			
			if (coin.m_coin_type != 0)
				State.spawner_script.Save_Special_Coins_In_Game();
		}
		
		if (other_object.tag == "Trinket") {
			
			if (State.bonus_xp_for_prizes_and_special_coins > 0)
				State.progression_script.Add_XP(State.bonus_xp_for_prizes_and_special_coins + 1);
			
			State.progression_script.Add_XP(Progression.prize_coin_xp);
			// Started on the collections manager so the coroutine runs on that component.
			State.collections_manager_script.StartCoroutine(State.collections_manager_script.Trinket_Recieved(other_object));
			State.sound_script.play_character_sfx("prize_recieved");
			Prize_Message_Start();
		}
	}

	/// <summary>
	/// Shows the amount and emits sparkles for 3 s. Overlapping calls each raise pop_up_count, so
	/// an older call's timer cannot blank a newer popup.
	/// </summary>
	public IEnumerator Pop_Up_Coin_Income (int amount) {
		
		pop_up_count++;
		TEXT_COIN_INCOME_POPUP.text = "+" + amount;
		EMITTER_PLUS_COIN_FX.emit = true;
		
		yield return new WaitForSeconds(3);
		
		pop_up_count--;
		if (pop_up_count <= 0) {
			TEXT_COIN_INCOME_POPUP.text = "";
			EMITTER_PLUS_COIN_FX.emit = false;
		}
	}

	/// <summary>
	/// Adds amount to State.player_coins and redraws at once; 0 does nothing. With update_pref_now
	/// false, the first call waits 1.5 s and then saves whatever total has built up, and calls
	/// during that wait only update the count and return.
	/// </summary>
	public IEnumerator Add_Coin_To_Player (int amount, bool update_pref_now) {
		
		if (amount == 0) yield break;
		
		State.player_coins += amount;
		Display_Total_Coins();
		
		// Only gains turn the shop sparkle off.
		if (amount > 0)
			State.game_script.FX_COIN_SHOP_SPARKLE.emit = false;
		
		if (update_pref_now) {
			PlayerPrefs.SetInt("total_coins", State.player_coins);
		}
		else {
			//Batch pref saves while coins keep coming in
			if (m_updating_coins_pref) yield break;
			
			m_updating_coins_pref = true;
			yield return new WaitForSeconds(1.5f);
			m_updating_coins_pref = false;
			
			PlayerPrefs.SetInt("total_coins", State.player_coins);
		}
	}

	/// <summary>
	/// Scales the text by digit count: 1234 shows at 0.65 of the default scale, 150 at 0.8, 99 at
	/// full size.
	/// </summary>
	public void Display_Total_Coins () {
		
		TEXT_TOTAL_COINS.text = State.player_coins.ToString();
		
		float text_size;
		if (State.player_coins >= 1000) {
			text_size = m_coin_text_default_size * m_coin_text_4_digit_multiplier;
			TEXT_TOTAL_COINS.transform.localScale = new Vector3(text_size, text_size, text_size);
		}
		else if (State.player_coins >= 100) {
			text_size = m_coin_text_default_size * m_coin_text_3_digit_multiplier;
			TEXT_TOTAL_COINS.transform.localScale = new Vector3(text_size, text_size, text_size);
		}
		else
			TEXT_TOTAL_COINS.transform.localScale = new Vector3(m_coin_text_default_size, m_coin_text_default_size, m_coin_text_default_size);
	}

	/// <summary>
	/// Records the catch time for Update's streak timeout. Past the last message, the count stays
	/// at the array length and the display is not advanced, so a long streak pays as the longest
	/// one.
	/// </summary>
	public void Coin_Drop_Bonus (int coin_type) {
		
		m_time_of_last_coin = Time.time;
		m_coin_bonus_count++;
		
		if (m_coin_bonus_count > TRANS_BONUS_MESSAGES.Length)
			m_coin_bonus_count = TRANS_BONUS_MESSAGES.Length;
		else
			Display_Coin_Bonus(m_coin_bonus_count, coin_type);
	}

	/// <summary>
	/// Every count goes to the tutorial check. Count 1 resets the first message to the start
	/// height, and a special coin drops it to -0.5 and leaves it still. Later counts put the new
	/// message at the previous one's height and move the previous one to -50, so the streak reads
	/// as one changing message.
	/// </summary>
	public void Display_Coin_Bonus (int count, int coin_type) {
		
		tutorial_popup_script.Check_Tutorial(count, 0);
		
		if (count >= 1) {
			
			m_floating_bonus_message_up = true;
			
			if (count == 1) {
				Transform first_message = TRANS_BONUS_MESSAGES[count - 1];
				
				Vector3 start_position = first_message.localPosition;
				start_position.y = BONUS_MSG_START_POS_Y;
				first_message.localPosition = start_position;
				
				if (coin_type > 0) {
					m_floating_bonus_message_up = false;
					
					Vector3 lowered_position = first_message.localPosition;
					lowered_position.y = first_message.localPosition.y - 0.2f;
					first_message.localPosition = lowered_position;
				}
			}
			else {
				// Needs count no larger than the array length, which Coin_Drop_Bonus ensures.
				Transform previous_message = TRANS_BONUS_MESSAGES[count - 2];
				Transform current_message = TRANS_BONUS_MESSAGES[count - 1];
				
				Vector3 current_position = current_message.localPosition;
				current_position.y = previous_message.localPosition.y;
				current_message.localPosition = current_position;
				
				//Hide the previous message off screen
				Vector3 previous_position = previous_message.localPosition;
				previous_position.y = -50;
				previous_message.localPosition = previous_position;
			}
		}
	}

	/// <summary>
	/// If a special message is up, the new one takes its current height and the old one moves to y
	/// 50; otherwise the new one starts at -0.3. Either way the 3 s timer restarts.
	/// </summary>
	public void Display_Special_Message (Transform transform_to_display) {
		
		if (m_special_recieved_message_trans) {
			Vector3 display_position = transform_to_display.localPosition;
			display_position.y = m_special_recieved_message_trans.localPosition.y;
			transform_to_display.localPosition = display_position;
			
			//Hide the message currently shown
			Vector3 old_position = m_special_recieved_message_trans.localPosition;
			old_position.y = 50;
			m_special_recieved_message_trans.localPosition = old_position;
		}
		else {
			Vector3 start_position = transform_to_display.localPosition;
			start_position.y = BONUS_MSG_START_POS_Y;
			transform_to_display.localPosition = start_position;
		}
		
		m_special_recieved_message_trans = transform_to_display;
		m_floating_special_message_up = true;
		m_time_of_special_message_start = Time.time;
	}

	/// <summary>
	/// The streak length picks points after clamping to 0..6: a streak of 5 adds 65. Streaks over 3
	/// also turn a random coin silver. The threshold is the requirement minus the current
	/// drop-frequency modifier; with 90 and a modifier of 10, 80 points trigger a drop, and any
	/// excess is dropped on reset.
	/// </summary>
	public void Apply_Coin_Bonus (int count) {
		
		count = Mathf.Clamp(count, 0, a_bonus_increments.Length - 1);
		m_bonus_count += a_bonus_increments[count];
		
		if (count > 3)
			State.spawner_script.StartCoroutine(State.spawner_script.Convert_Random_Coin_To_Special(false, State.Silver_Coin_Index));
		
		if (m_bonus_count >= m_bonus_count_requirement - State.bonus_special_drop_frequency_modifier[State.drop_frequency_bonus_index]) {
			m_bonus_count = 0;
			Determine_Bonus_Type();
		}
	}

	/// <summary>
	/// Reads a pref counter that cycles 0, 1, 2 (default 2). Off the trinket turn, it converts a
	/// coin if fewer than 4 non-silver specials are in play: red (type 2) when over 60 coins exist
	/// and none is red, otherwise the call with true and 0. On the trinket turn, a trinket spawns
	/// if fewer than 2 are in play. Every other case converts a coin to silver.
	/// </summary>
	public void Determine_Bonus_Type () {
		
		bool trinket_allowed = State.collections_manager_script.a_obj_trinkets_in_play_area.length < MAX_TRINKETS_IN_PLAY;
		
		int non_silver_special_count = 0;
		int red_coin_count = 0;
		
		// Counts non-silver and red special coins currently in play for the limits below.
		foreach (object special_coin_item in State.spawner_script.m_special_coins_in_game) {
			GameObject special_coin = (GameObject)special_coin_item;
			Coin coin = (Coin)special_coin.GetComponent(typeof(Coin));
			
			if (!coin.Is_Silver_Coin())
				non_silver_special_count++;
			if (coin.Is_Red_Coin())
				red_coin_count++;
		}
		
		bool special_coin_allowed = non_silver_special_count < MAX_NON_SILVER_SPECIAL_COINS_IN_PLAY;
		int special_drop_counter = sTools.Get_Pref("special_drop_counter", 2);
		
		if (special_coin_allowed && special_drop_counter != TRINKET_DROP_FREQUENCY - 1) {
			int total_coins = State.spawner_script.Get_Total_Coins();
			
			if (total_coins > 60 && red_coin_count <= 0)
				State.spawner_script.StartCoroutine(State.spawner_script.Convert_Random_Coin_To_Special(false, 2));
			else
				State.spawner_script.StartCoroutine(State.spawner_script.Convert_Random_Coin_To_Special(true, 0));
			
			// Every branch advances the counter, so a blocked trinket turn still passes.
			special_drop_counter++;
		}
		else if (trinket_allowed && special_drop_counter == TRINKET_DROP_FREQUENCY - 1) {
			State.collections_manager_script.StartCoroutine(State.collections_manager_script.Spawn_Random_Trinket());
			special_drop_counter++;
		}
		else {
			State.spawner_script.StartCoroutine(State.spawner_script.Convert_Random_Coin_To_Special(false, State.Silver_Coin_Index));
			special_drop_counter++;
		}
		
		// Wraps 3 back to 0 before saving.
		special_drop_counter %= TRINKET_DROP_FREQUENCY;
		PlayerPrefs.SetInt("special_drop_counter", special_drop_counter);
	}

	/// <summary>
	/// Each known type adds its upgrade-indexed value and triggers its effect and message. Silver
	/// adds 1 more, giant 4 more, and XP coins 6/7/8 grant 15/30/50 XP. Unknown types pay nothing.
	/// Blue, red and teal pay only their upgrade value, so a 0 entry shows no popup.
	/// </summary>
	public void Special_Coin_Effect (int coin_type) {
		
		int bonus_coins = 0;
		
		if (coin_type == 1) {
			bonus_coins += State.bonus_blue_coin_value_increase[State.special_coin_value_bonus_index];
			State.game_script.StartCoroutine(State.game_script.Coin_Shower());
			Display_Special_Message(TRANS_BLUE_COIN_MESSAGE);
		}
		else if (coin_type == 2) {
			bonus_coins += State.bonus_red_coin_value_increase[State.special_coin_value_bonus_index];
			State.game_script.StartCoroutine(State.game_script.Drop_Giant_Coin());
			Display_Special_Message(TRANS_RED_COIN_MESSAGE);
		}
		else if (coin_type == 3) {
			bonus_coins += State.bonus_lightblue_coin_value_increase[State.special_coin_value_bonus_index];
			State.game_script.StartCoroutine(State.game_script.Fill_Holes_Start());
			Display_Special_Message(TRANS_TEAL_COIN_MESSAGE);
		}
		else if (coin_type == State.Silver_Coin_Index) {
			bonus_coins += State.bonus_silver_coin_value_increase[State.special_coin_value_bonus_index];
			bonus_coins += 1;
			State.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_SILVER_COIN_MESSAGE);
		}
		else if (coin_type == State.Giant_Coin_Index) {
			bonus_coins += State.bonus_giant_coin_value_increase[State.special_coin_value_bonus_index];
			bonus_coins += 4;
			State.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_SILVER_COIN_MESSAGE);
		}
		else if (coin_type == 6) {
			bonus_coins += State.bonus_XP_coin_value_increase[State.special_coin_value_bonus_index];
			State.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_BONUS_XP_MESSAGE);
			State.progression_script.Add_XP(15);
		}
		else if (coin_type == 7) {
			bonus_coins += State.bonus_XP_coin_value_increase[State.special_coin_value_bonus_index];
			State.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_BONUS_XP_MESSAGE);
			State.progression_script.Add_XP(30);
		}
		else if (coin_type == 8) {
			bonus_coins += State.bonus_XP_coin_value_increase[State.special_coin_value_bonus_index];
			State.sound_script.play_menu_sfx("sell");
			Display_Special_Message(TRANS_BONUS_XP_MESSAGE);
			State.progression_script.Add_XP(50);
		}
		else
			bonus_coins = 0;
		
		if (bonus_coins > 0) {
			// Saved at once; the popup adds 1 for the coin OnTriggerEnter adds, so a silver with a
			// 0 upgrade entry shows +2.
			StartCoroutine(Add_Coin_To_Player(bonus_coins, true));
			StartCoroutine(Pop_Up_Coin_Income(bonus_coins + 1));
		}
	}

	/// <summary>
	/// Resets every prize flag to the float-up and expand phase, so a new trinket restarts an
	/// animation already running. The message restarts below the screen at scale 0.074.
	/// </summary>
	public void Prize_Message_Start () {
		
		m_prize_message_floating_up = true;
		m_prize_message_expanding = true;
		m_prize_message_floating_to_button = false;
		m_prize_message_shrinking = false;
		m_prize_waiting = false;
		
		EMMITER_PRIZE_MESSAGE.emit = true;
		
		TRANS_PRIZE_MESSAGE.localPosition = new Vector3(0, -0.61f, 0.81f);
		TRANS_PRIZE_MESSAGE.localScale = new Vector3(0.074f, 0.074f, 0.074f);
	}

	public void Update () {
		
		float move_step;
		float new_y;
		Vector3 position;
		
		//Coin streak bonus message
		if (m_coin_bonus_count > 0) {
			// Indexing relies on the count never exceeding the array length.
			Transform bonus_message = TRANS_BONUS_MESSAGES[m_coin_bonus_count - 1];
			
			if (m_floating_bonus_message_up) {
				move_step = Time.deltaTime * BONUS_MESSAGE_SPEED;
				new_y = bonus_message.localPosition.y + move_step;
				
				position = bonus_message.localPosition;
				if (new_y < BONUS_MSG_MAX_POS_Y)
					position.y = new_y;
				else
					position.y = BONUS_MSG_MAX_POS_Y;
				bonus_message.localPosition = position;
			}
			
			// After more than MAX_DELAY_BETWEEN_COINS without a coin, the streak is paid, its
			// message is parked and the count resets.
			if (Time.time - m_time_of_last_coin > MAX_DELAY_BETWEEN_COINS) {
				Apply_Coin_Bonus(m_coin_bonus_count);
				
				position = bonus_message.localPosition;
				position.y = -50;
				bonus_message.localPosition = position;
				
				m_coin_bonus_count = 0;
				m_floating_bonus_message_up = false;
			}
		}
		
		//Special coin message
		Transform special_message = m_special_recieved_message_trans;
		if (m_floating_special_message_up) {
			move_step = Time.deltaTime * BONUS_MESSAGE_SPEED;
			new_y = special_message.localPosition.y + move_step;
			
			position = special_message.localPosition;
			if (new_y < BONUS_MSG_MAX_POS_Y)
				position.y = new_y;
			else
				position.y = BONUS_MSG_MAX_POS_Y;
			special_message.localPosition = position;
		}
		
		// Hides the message 3 s after the latest Display_Special_Message call.
		if (m_floating_special_message_up && Time.time - m_time_of_special_message_start > m_sepcial_message_display_time) {
			position = special_message.localPosition;
			position.y = -50;
			special_message.localPosition = position;
			
			m_floating_special_message_up = false;
			m_special_recieved_message_trans = null;
		}
		
		//Prize message
		if (m_prize_message_floating_up) {
			// Rises to 0.18, then the wait timer below starts.
			move_step = Time.deltaTime * PRIZE_MESSAGE_SPEED;
			new_y = TRANS_PRIZE_MESSAGE.localPosition.y + move_step;
			
			position = TRANS_PRIZE_MESSAGE.localPosition;
			if (new_y < MIDSCREEN_PRIZE_MESSAGE_POS_Y) {
				position.y = new_y;
				TRANS_PRIZE_MESSAGE.localPosition = position;
			}
			else {
				position.y = MIDSCREEN_PRIZE_MESSAGE_POS_Y;
				TRANS_PRIZE_MESSAGE.localPosition = position;
				
				m_prize_wait_start_time = Time.time;
				m_prize_message_floating_up = false;
				m_prize_waiting = true;
			}
		}
		else if (m_prize_message_floating_to_button) {
			move_step = Time.deltaTime * PRIZE_MESSAGE_SPEED;
			// From x 0, y rises by the same amount as x until x reaches 1, ending about 1 unit
			// higher.
			float new_x = TRANS_PRIZE_MESSAGE.localPosition.x + move_step * DIRECTION_TO_PRIZE_BUTTON.x;
			new_y = TRANS_PRIZE_MESSAGE.localPosition.y + move_step * DIRECTION_TO_PRIZE_BUTTON.y;
			
			if (new_x < PRIZE_FINAL_POS_X) {
				position = TRANS_PRIZE_MESSAGE.localPosition;
				position.x = new_x;
				TRANS_PRIZE_MESSAGE.localPosition = position;
				
				position = TRANS_PRIZE_MESSAGE.localPosition;
				position.y = new_y;
				TRANS_PRIZE_MESSAGE.localPosition = position;
			}
			else {
				position = TRANS_PRIZE_MESSAGE.localPosition;
				// Parks the message off screen. Prize_Message_Start sets its position again on the
				// next prize.
				position.x = 0;
				TRANS_PRIZE_MESSAGE.localPosition = position;
				
				position = TRANS_PRIZE_MESSAGE.localPosition;
				position.y = -30;
				TRANS_PRIZE_MESSAGE.localPosition = position;
				
				m_prize_message_floating_to_button = false;
				m_prize_message_shrinking = false;
			}
		}
		else if (m_prize_waiting && Time.time - m_prize_wait_start_time > PRIZE_WAIT_TIME) {
			// PRIZE_WAIT_TIME was scaled by game speed in Start.
			m_prize_message_floating_to_button = true;
			m_prize_message_shrinking = true;
			m_prize_waiting = false;
			EMMITER_PRIZE_MESSAGE.emit = false;
		}
		
		float scale_step;
		// Growth is proportional to the current scale each frame, so it speeds up from 0.074. The
		// flag clears on the frame that reaches 0.5, and that frame's overshoot is still applied.
		if (m_prize_message_expanding) {
			scale_step = Time.deltaTime * PRIZE_MSG_EXPAND_SPEED;
			Vector3 new_scale = TRANS_PRIZE_MESSAGE.localScale + TRANS_PRIZE_MESSAGE.localScale * scale_step;
			
			if (new_scale.x >= MAX_PRIZE_SCALE_X)
				m_prize_message_expanding = false;
			
			TRANS_PRIZE_MESSAGE.localScale = new_scale;
		}
		else if (m_prize_message_shrinking) {
			// Shrinks at twice the growth rate, and only after expanding has ended. It stops when
			// the move to the button clears the flag.
			scale_step = Time.deltaTime * PRIZE_MSG_EXPAND_SPEED * 2f;
			TRANS_PRIZE_MESSAGE.localScale = TRANS_PRIZE_MESSAGE.localScale - TRANS_PRIZE_MESSAGE.localScale * scale_step;
		}
	}
}
