/*
 * Runs the coin-dropping play loop from one object registered in State. Each Update refreshes the
 * regeneration timer, moves the hole fillers, updates the remaining-drop dots and calls the
 * spawner's friction setup. Taps pass through Game_Script_Tapping and Button_Down, which clamp the
 * hit point and hand it to Drop_Coin. Drop_Coin refuses when the player has no coins or when all
 * four slots of a rolling window of drop times fall inside COIN_LIMIT_DURATION. Otherwise it
 * spawns a plain or boxed coin. The powerup coroutines set the spawner's purple fields and start
 * the spawner's own routines after a delay.
 */
using UnityEngine;
using System.Collections;

public class sGame : MonoBehaviour {

	// Must Be Set to Event Arguments
	public ParticleEmitter FX_COIN_SHOP_SPARKLE;
	public Transform TRANS_COIN_SPAWNER;
	public GameObject PREFAB_GOLD_COIN;			// - Must be Set
	public GameObject PREFAB_GOLD_COIN_W_BOX;
	
	public GameObject OBJ_DOT_ARROWS_PARENT;
	/// <summary>
	/// Number of Manage_Dot_Arrows_Count coroutines still waiting. The flash loop keeps toggling
	/// while this is above zero.
	/// </summary>
	int m_dot_arrow_count = 0;
	
	public GameObject OBJ_NO_COINS_ARROWS_PARENT;		// Needed in editor.  Otherwise the object cant be deactivated from code
	int m_no_coins_arrow_count = 0;
	
	public GameObject OBJ_FLOOR_BUTTON;		// - Must be Set
	public GameObject OBJ_PLOW;
	public GameObject[] COIN_DROP_LOCATION_OBJECTS;		// - Must be Set
	float MINIMUM_SPAWN_POSITION_Z = 0.6f;
	
	public GameObject OBJ_T_TAP_HERE;
	
	float COIN_LIMIT_DURATION = 4;		// This is in seconds
	/// <summary>
	/// Ring buffer of the last four drop times, indexed by m_droped_time_index. A drop is allowed
	/// only when the slot about to be overwritten is at least COIN_LIMIT_DURATION old.
	/// </summary>
	float[] a_coin_dropped_times = new float[]{-4f, -4f, -4f, -4f};
	int m_droped_time_index = 0;
	
	/// <summary>
	/// Drops still available. Coins_Dropped_Limiting recomputes this each frame, and it is passed
	/// to the tutorial popup.
	/// </summary>
	int m_dropped_coins_count;
	int MAX_COINS_DROPPED = 4;
	public Renderer[] A_COIN_DOT_RENDERERS;
	
	// Must Be Set to Event Arguments
	public TextMesh TEXT_REGEN_TIMER;
	
	/// <summary>
	/// Local z targets for the fillers. Decreasing z raises them to the active position, and
	/// increasing z lowers them. The speed is in units per second.
	/// </summary>
	float HOLE_FILLERS_ACTIVE_POSITION_Z = -0.95f;
	float HOLE_FILLERS_INACTIVE_POSITION_Z = 1.2f;
	float HOLE_FILLERS_MOVE_SPEED = 0.75f;
	float m_hole_fillers_start_time;
	public Transform TRANS_HOLE_FILLERS;
	bool m_hole_fillers_rising, m_hole_fillers_dropping;
	
	public TutorialPopup S_TUTORIAL_POPUP;
	
	/// <summary>
	/// Counts No_Coin_Dots_SFX coroutines in their 2 second wait, so at most two max-coins sounds
	/// overlap.
	/// </summary>
	int m_no_dots_sfx_count = 0;
	
	public virtual void Awake () {
		// Set in Awake, which runs before any Start, so other scripts can reach this one through
		// State.
		State.game_script = this;	
	}
	
	public virtual void Start ()
	{
		TEXT_REGEN_TIMER.renderer.material.color = Color.black;
		TEXT_REGEN_TIMER.renderer.material.renderQueue = 10000;
		
		// Scales the window by timeScale and seeds every slot at minus the window, so all four
		// start expired. With timeScale 2, the 4 second window becomes 8.
		COIN_LIMIT_DURATION *= Time.timeScale;
		
		for (int i = 0; i < a_coin_dropped_times.Length; ++i)
			a_coin_dropped_times[i] = -COIN_LIMIT_DURATION;
		
		OBJ_T_TAP_HERE.renderer.material.color = Color.black;
		OBJ_T_TAP_HERE.renderer.material.renderQueue = 10000;
	}
	
	public virtual IEnumerator Coin_Shower ()
	{
		// Thunder plays and the spawner's purple fields are set at once, but the shower itself
		// starts 2 seconds later.
		State.sound_script.play_halloween_sfx("thunder");
		State.spawner_script.m_setting_machine_purple = 1;
		State.spawner_script.m_time_to_stay_purple = 8;
		
		yield return new WaitForSeconds(2);
		
		State.spawner_script.StartCoroutine_Auto(State.spawner_script.Coin_Shower());
	}
	
	public virtual IEnumerator Drop_Giant_Coin ()
	{
		State.sound_script.play_halloween_sfx("thunder");
		State.spawner_script.m_setting_machine_purple = 1;
		State.spawner_script.m_time_to_stay_purple = 6;
		
		yield return new WaitForSeconds(2);
		
		State.spawner_script.StartCoroutine_Auto(State.spawner_script.Spawn_Giant_Coin());
	}
	
	public virtual IEnumerator Fill_Holes_Start ()
	{
		// Activates the fillers first, because Hole_Filling deactivates them once they are fully
		// lowered.
		TRANS_HOLE_FILLERS.gameObject.SetActiveRecursively(true);
		
		State.sound_script.play_halloween_sfx("thunder");
		State.spawner_script.m_setting_machine_purple = 1;
		State.spawner_script.m_time_to_stay_purple = 10;
		
		yield return new WaitForSeconds(1);
		
		// This is in case fillers are mid drop when powerup is used
		if (TRANS_HOLE_FILLERS.localPosition.z > HOLE_FILLERS_ACTIVE_POSITION_Z)
		{	
			m_hole_fillers_dropping = false;
			m_hole_fillers_rising = true;
		}
		
		// Set even when the fillers are already up, so a repeat use restarts the barrier timer
		// that Hole_Filling measures.
		m_hole_fillers_start_time = Time.time;
		
		yield return new WaitForSeconds(0.5f);
		
		State.sound_script.play_character_sfx("barriers");
	}
	
	public virtual void Hole_Filling ()
	{		
		// Called every Update. Each step is deltaTime times the speed, clamped at the target. At
		// 60 fps a step is 0.75/60 = 0.0125, so a full rise from 1.2 to -0.95 (2.15 units) takes
		// about 2.9 seconds.
		if (m_hole_fillers_rising)
		{
			float new_z = Time.deltaTime * HOLE_FILLERS_MOVE_SPEED;
			
			new_z =  TRANS_HOLE_FILLERS.localPosition.z - new_z;
			
			if (new_z <= HOLE_FILLERS_ACTIVE_POSITION_Z)
			{
				Vector3 pos = TRANS_HOLE_FILLERS.localPosition;
				pos.z = HOLE_FILLERS_ACTIVE_POSITION_Z;
				TRANS_HOLE_FILLERS.localPosition = pos;
				
				m_hole_fillers_rising = false;
			}
			else
			{
				Vector3 pos = TRANS_HOLE_FILLERS.localPosition;
				pos.z = new_z;
				TRANS_HOLE_FILLERS.localPosition = pos;
			}
		}
		
		else if (m_hole_fillers_dropping)
		{
			float new_z = Time.deltaTime * HOLE_FILLERS_MOVE_SPEED;
			
			new_z =  TRANS_HOLE_FILLERS.localPosition.z + new_z;
			
			if (new_z >= HOLE_FILLERS_INACTIVE_POSITION_Z)
			{
				Vector3 pos = TRANS_HOLE_FILLERS.localPosition;
				pos.z = HOLE_FILLERS_INACTIVE_POSITION_Z;
				TRANS_HOLE_FILLERS.localPosition = pos;
				
				m_hole_fillers_dropping = false;
				TRANS_HOLE_FILLERS.gameObject.SetActiveRecursively(false);
			}
			else
			{
				Vector3 pos = TRANS_HOLE_FILLERS.localPosition;
				pos.z = new_z;
				TRANS_HOLE_FILLERS.localPosition = pos;
			}
		}
		else if (TRANS_HOLE_FILLERS.localPosition.z <= HOLE_FILLERS_ACTIVE_POSITION_Z)
		{
			if (Time.time - m_hole_fillers_start_time >= State.bonus_barrier_duration[State.coin_walls_bonus_index])
			{	
				m_hole_fillers_dropping = true;
				State.sound_script.play_character_sfx("barriers");
			}
		}
	}
	
	public virtual IEnumerator No_Coin_Dots_SFX ()
	{
		if (m_no_dots_sfx_count > 1)
		{
			yield break;
		}
		
		m_no_dots_sfx_count++;
		
		State.sound_script.play_menu_sfx("max_coins_placed");
		
		yield return new WaitForSeconds(2);
		
		m_no_dots_sfx_count--;
	}
	
	/// <summary>
	/// The value 10 marks gravity as not yet read. The first call replaces it with the scene's
	/// gravity z.
	/// </summary>
	float m_original_gravity = 10;
	public virtual void gravity_assistance ()
	{
		if (m_original_gravity == 10)
			m_original_gravity = Physics.gravity.z;
		
		int level = Progression.current_level;
		
		// Below level 6, gravity z is one less than the original while coins are short. The limit
		// is fewer than 25 on levels under 4 and fewer than 15 on levels 4 and 5. Level 2 with 20
		// coins is assisted; level 5 with 20 coins is not.
		if (level < 6)
		{
			if ((level < 4 && State.player_coins < 25) || (State.player_coins < 15))
			{
				if (Physics.gravity.z != m_original_gravity - 1)
				{
					Vector3 pos = Physics.gravity;
					pos.z = m_original_gravity - 1;
					Physics.gravity = pos;
				}
			}
			else
			{
				if (Physics.gravity.z != m_original_gravity)
				{
					Vector3 pos = Physics.gravity;
					pos.z = m_original_gravity;
					Physics.gravity = pos;
				}
			}
		}
		else
		{
			if (Physics.gravity.z != m_original_gravity)
			{
				Vector3 pos = Physics.gravity;
				pos.z = m_original_gravity;
				Physics.gravity = pos;
			}
		}
	}
	
	int m_last_update_time;
	
	public virtual void Drop_Coin (GameObject touched_object, Vector3 hit_position)
	{
		gravity_assistance();
		
		if (OBJ_T_TAP_HERE)
		{
			// Destroying the hint is attempted on every drop, even a refused one. The check skips
			// it once it is gone.
			Destroy(OBJ_T_TAP_HERE);
		}
		
		if (State.player_coins < 1)
		{
			StartCoroutine_Auto(Flash_No_Coins_Arrows());
			State.sound_script.play_menu_sfx("coin_side_drop");
		}
		else if (Time.time - a_coin_dropped_times[m_droped_time_index] < COIN_LIMIT_DURATION)
		{
			// The slot the next drop would overwrite is younger than the window, so four drops
			// already fall inside it. Take drops at 0, 1, 2 and 3 s with a 4 s window: at 3.5 s
			// the slot holds 0, and 3.5 < 4, so the drop is refused. At 4.0 s it is allowed.
			StartCoroutine_Auto(Flash_Dot_Arrows());
			StartCoroutine_Auto(No_Coin_Dots_SFX());
		}
		else if (hit_position.z >= MINIMUM_SPAWN_POSITION_Z || 
			touched_object == OBJ_FLOOR_BUTTON || touched_object == OBJ_PLOW)
		{			
			// Before the last coin is spent, the object found by the name CrossPromoManager is
			// messaged. If it is absent, only a warning is logged.
			if (State.player_coins == 1)
			{
				GameObject cross_promo = GameObject.Find("CrossPromoManager");
				
				if (cross_promo)
					cross_promo.SendMessage("start_cross_promo");
				else
					Debug.LogWarning("sGAME: Couldn't Find CrossPromo Object!");
			}
			
			// Records this drop in the current slot and advances the index, wrapping from 3 to 0.
			a_coin_dropped_times[m_droped_time_index] = Time.time;
			m_droped_time_index = (m_droped_time_index + 1) % a_coin_dropped_times.Length;
			
			GameObject coin_prefab = null;
			
			int random_num = Random.Range(0, 100);
			int total_coins = State.spawner_script.Get_Total_Coins();
			int percentage_chance = 0;
			
			bool is_purple = false;
			
			// The boxed-coin chance grows with coins on the board. At least 60 gives 100, 55-59
			// gives 80, 50-54 gives 60, and fewer gives 0. Then 10 is added for each generation
			// the device is below Get_Num_Generations. Example: 52 coins and two generations
			// behind give 60 + 20 = 80, so random_num 0-79 picks the boxed prefab.
			if (total_coins >= 60)
				percentage_chance = 100;
			else if (total_coins >= 55 && total_coins < 60)
				percentage_chance = 80;
			else if (total_coins >= 50 && total_coins < 55)
				percentage_chance = 60;
			
			percentage_chance += 10 * (sTools.Get_Num_Generations() - State.device_generation);
			
			if (random_num < percentage_chance)
			{
				coin_prefab = PREFAB_GOLD_COIN_W_BOX;
				is_purple = true;
			}
			else
				coin_prefab = PREFAB_GOLD_COIN;
			
			// The coin spawns at the hit point with the plow's rotation and is registered with the
			// spawner. It then gets a random 0-359 degree turn around z and is lifted 0.5 in y.
			GameObject coin_to_drop = (GameObject)Instantiate(coin_prefab, hit_position, OBJ_PLOW.transform.rotation);
			
			State.spawner_script.Add_New_Gold_Coin(coin_to_drop, is_purple);
			
			coin_to_drop.transform.Rotate(0,0,Random.Range(0,360));
			
			Vector3 position = coin_to_drop.transform.position;
			position.y = coin_to_drop.transform.position.y + 0.5f;
			coin_to_drop.transform.position = position;
			
			// Passes -1 to the pan player's Add_Coin_To_Player for the coin just dropped.
			State.pan_player_script.StartCoroutine_Auto(State.pan_player_script.Add_Coin_To_Player(-1, false));
		}
	}

	public virtual void Coins_Dropped_Limiting ()
	{			
		// Counts slots still inside the window and shows one dot per remaining drop. With two
		// recent drops the count is 4 - 2 = 2, so dots 0 and 1 are enabled and dots 2 and 3 are
		// hidden.
		m_dropped_coins_count = MAX_COINS_DROPPED;
		
		for (int i = 0; i < a_coin_dropped_times.Length; ++i)
		{
			if (Time.time - a_coin_dropped_times[i] < COIN_LIMIT_DURATION)
				--m_dropped_coins_count;
		}
		
		for (int i = 0; i < A_COIN_DOT_RENDERERS.Length; ++i)
		{
			if (i >= m_dropped_coins_count)
				A_COIN_DOT_RENDERERS[i].enabled = false;
			else
				A_COIN_DOT_RENDERERS[i].enabled = true;
		}
	}
	
	public virtual IEnumerator Flash_Dot_Arrows ()
	{
		// The counter is incremented synchronously before this check. Only the call that finds it
		// at 1 runs the toggle loop; overlapping calls just extend the flashing by half a second.
		StartCoroutine_Auto(Manage_Dot_Arrows_Count());
		
		if (m_dot_arrow_count > 1)
			yield break;
		
		// Flips the arrows every 0.25 s until every counter has expired, then hides them.
		while (m_dot_arrow_count > 0)
		{
			OBJ_DOT_ARROWS_PARENT.SetActiveRecursively(!OBJ_DOT_ARROWS_PARENT.active);

			yield return new WaitForSeconds(0.25f);
		}
		
		OBJ_DOT_ARROWS_PARENT.SetActiveRecursively(false);
	}
	
	public virtual IEnumerator Manage_Dot_Arrows_Count ()
	{
		m_dot_arrow_count++;
		yield return new WaitForSeconds(0.5f);
		m_dot_arrow_count--;
	}
	
	public virtual IEnumerator Flash_No_Coins_Arrows ()
	{
		// Same pattern as Flash_Dot_Arrows, plus turning on the shop sparkle emitter.
		FX_COIN_SHOP_SPARKLE.emit = true;
		
		StartCoroutine_Auto(Manage_No_Coins_Arrows_Count());
		
		if (m_no_coins_arrow_count > 1)
			yield break;
		
		while (m_no_coins_arrow_count > 0)
		{
			OBJ_NO_COINS_ARROWS_PARENT.SetActiveRecursively(!OBJ_NO_COINS_ARROWS_PARENT.active);

			yield return new WaitForSeconds(0.25f);
		}
		
		OBJ_NO_COINS_ARROWS_PARENT.SetActiveRecursively(false);
	}
	
	public virtual IEnumerator Manage_No_Coins_Arrows_Count ()
	{
		m_no_coins_arrow_count++;
		yield return new WaitForSeconds(0.5f);
		m_no_coins_arrow_count--;
	}
	
	public virtual IEnumerator Play_Coin_Regen_Sound ()
	{
		yield return new WaitForSeconds(0.15f);
		State.sound_script.play_character_sfx("coin_regenerating");
	}

	public virtual void Regenerate_Coins ()
	{
		// Uses whole seconds of real time, so the cycle ignores timeScale. With a cooldown of 30
		// and 95 s elapsed, 95 % 30 = 5, so the timer shows 25.
		int current_time = (int)Time.realtimeSinceStartup;
		int cooldown = State.bonus_online_seconds_per_coin[State.coin_regen_bonus_index];
		int time_left = cooldown - current_time % cooldown;
		
		if (State.player_coins < State.Get_Coin_Regen_Limit())
			TEXT_REGEN_TIMER.text = time_left.ToString();
		else
			TEXT_REGEN_TIMER.text = string.Empty;
		
		// One second before each cooldown boundary, the regeneration sound is queued.
		// m_last_update_time lets each second fire only once across its many Update calls.
		if (((current_time + 1) % cooldown) == 0 && current_time != m_last_update_time)
		{
			m_last_update_time = current_time;
			
			if (State.player_coins < State.Get_Coin_Regen_Limit())
				StartCoroutine_Auto(Play_Coin_Regen_Sound());
		}

		// At the boundary a coin is added if the saved total_coins preference, defaulting to the
		// limit, is below the regeneration limit.
		if ((current_time % cooldown) == 0 && current_time != m_last_update_time)
		{
			m_last_update_time = current_time;
			
			if (sTools.Get_Pref("total_coins", State.Get_Coin_Regen_Limit()) < State.Get_Coin_Regen_Limit())
				State.pan_player_script.StartCoroutine_Auto(State.pan_player_script.Add_Coin_To_Player(1, true));
		}
	}
	
	public virtual void Update ()
	{
		Regenerate_Coins();
		Hole_Filling();
		Coins_Dropped_Limiting();
		State.spawner_script.Setup_Gold_Coin_Friction();
	}
	
	public virtual void Game_Script_Tapping ()
	{
		if (InputTools.Get_Touch_Count() == 1)
		{			
			// In editor testing no real touch exists, so a default Touch is passed and the helpers
			// read the mouse instead.
			Touch touch = new Touch();
			
			if (!State.testing_in_editor)
				touch = Input.GetTouch(0);
		
			// Coins drop on release, not on press.
			if (InputTools.Phase_is_Ended(touch))
			{
				if (InputTools.Raycast_Hit_Something(touch))
				{
					Button_Down(InputTools.hit_object);
				}
			}
		}
	}
	
	public virtual void LateUpdate ()
	{
		// Clearing the flag at the end of every frame makes the next Raycast_Hit_Something cast
		// again.
		InputTools.raycast_hit_something = false;
	}
	
	public virtual void Button_Down (GameObject touched_object)
	{		
		// Acts only on objects listed in COIN_DROP_LOCATION_OBJECTS while not paused. The adjusted
		// point is written back into InputTools.hit, so later readers see it.
		foreach (GameObject a in COIN_DROP_LOCATION_OBJECTS)
		{
			if (touched_object == a && !State.paused)
			{
				if (touched_object.name == "floor_Button_DNR")
				{					
					// Taps on floor_Button_DNR move 0.2 forward in z, and then any z below 0.7 is
					// raised to 0.7. A hit at 0.45 on that button becomes 0.65, then 0.7.
					float new_z = InputTools.hit.point.z + 0.2f;
					Vector3 pos = InputTools.hit.point;
					pos.z = new_z;
					InputTools.hit.point = pos;
				}
				
				if (InputTools.hit.point.z < 0.7f)
				{
					float true_z = 0.7f;
					Vector3 pos = InputTools.hit.point;
					pos.z = true_z;
					InputTools.hit.point = pos;
				}
			
				Drop_Coin(touched_object, InputTools.hit.point);
				
				// Drop_Coin does not update this count, so it still holds the value from the last
				// Coins_Dropped_Limiting run, before this drop.
				S_TUTORIAL_POPUP.Check_Tutorial(-1, m_dropped_coins_count);
			}
		}
	}
}
