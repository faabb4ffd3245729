/*
 * Spawns, tracks and restores the coins on a coin-pusher bed and runs a few machine effects. Start
 * fills the bed with 45 gold coins, then rebuilds the special coins saved in PlayerPrefs. Later
 * coins arrive through Coin_Shower, Spawn_Giant_Coin and Convert_Random_Coin_To_Special. Every
 * coin is kept in one of three collections (plain gold, gold from the box-collider prefab,
 * special); their combined count drives the friction level, and Earthquake and Remove_Coin walk
 * all three. Special coins are written back to PlayerPrefs after a giant coin is added or a coin
 * is converted, and Update runs a small tint state machine on the machine and plow renderers.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Spawner : MonoBehaviour {
	
	public Machine S_MACHINE; //Assign in Inspector
	
	public GameObject PREFAB_GOLD_COIN; //Assign in Inspector
	public GameObject PREFAB_GOLD_COIN_W_BOX; //Assign in Inspector
	
	public Texture[] A_COIN_TEXTURES; //Assign in Inspector
	
	public Material MAT_SPECIAL_COIN; //Assign in Inspector
	
	int SILVER_COIN_INDEX = 4;

	/// <summary>
	/// Gold coins made from PREFAB_GOLD_COIN; Convert_Random_Coin_To_Special takes from this list
	/// first and moves the coin to the special collection.
	/// </summary>
	List<GameObject> m_gold_coins_in_game = new List<GameObject>();
	/// <summary>
	/// Gold coins made from PREFAB_GOLD_COIN_W_BOX; the 36 grid coins from Spawn_Coins all land
	/// here.
	/// </summary>
	List<GameObject> m_gold_coins_using_box_in_game = new List<GameObject>();
	/// <summary>
	/// Untyped UnityScript array, so every read casts the element back to GameObject; this is the
	/// collection Save_Special_Coins_In_Game writes out.
	/// </summary>
	public UnityScript.Lang.Array m_special_coins_in_game = new UnityScript.Lang.Array();
	
	public Transform TRANS_GIANT_COIN_SPAWN; //Assign in Inspector
	
	/// <summary>
	/// Set in Awake to this component's own transform; Earthquake shakes it and then restores
	/// STARTING_CAMERA_ANGLES.
	/// </summary>
	Transform TRANS_CAMERA;
	public Transform TRANS_MACHINE; //Assign in Inspector

	Vector3 STARTING_CAMERA_ANGLES;
	
	public Renderer RENDERER_MACHINE; //Assign in Inspector
	public Renderer RENDERER_PLOW; //Assign in Inspector
	
	//Quake
	Vector3 EARTH_QUAKE_VELOCITY = new Vector3( 0f, 1.2f, -0.95f );
	/// <summary>
	/// Only coins with z above MIN_Z_FOR_QUAKE get pushed; MAX_Z_FOR_QUAKE sets the delay, e.g. z =
	/// -1.0 waits (0.3 + 1.0) * 0.15 = 0.195 s.
	/// </summary>
	const float MIN_Z_FOR_QUAKE = -2.1f;
	const float MAX_Z_FOR_QUAKE = 0.3f;
	const float QUAKE_YIELD_MULTIPLIER = 1f;
	
	//Machine
	float m_decrease_R_speed = -6;
	float m_decrease_G_speed = -6;
	
	/// <summary>
	/// How long the full tint holds once the machine's red channel reaches -8.
	/// </summary>
	public float m_time_to_stay_purple = 3f;
	float m_time_start_purple;
	/// <summary>
	/// Tint state: 0 normal, 1 darkening, 2 holding, -1 restoring; Update only moves it 1 -&gt; 2
	/// -&gt; -1 -&gt; 0, so entering state 1 comes from outside.
	/// </summary>
	public int m_setting_machine_purple = 0;
	
	/// <summary>
	/// First of the last three texture slots, set in Start to A_COIN_TEXTURES.Length - 3;
	/// Convert_Random_Coin_To_Special treats those three slots as XP coins.
	/// </summary>
	public static int m_xp_coin_15_index;
	/// <summary>
	/// A 3 x 3 shower grid with its centre skipped gives 8 coins per shower.
	/// </summary>
	int COIN_ROWS_PER_SHOWER = 3;
	int COINS_PER_SHOWER_ROW = 3;
	
	//Gold Coin Friction
	const int FRICTION_LEVEL_COUNT = 5;
	int m_friction_level;
	/// <summary>
	/// Coin-count thresholds paired by index with m_friction_values; the first threshold above the
	/// count wins, e.g. 70 coins picks index 2 and friction 0.15.
	/// </summary>
	int[] m_friction_levels = new int[ FRICTION_LEVEL_COUNT ] { 55, 65, 75, 85, 100 };
	float[] m_friction_values = new float[ FRICTION_LEVEL_COUNT ] { 0.3f, 0.2f, 0.15f, 0.04f, 0.01f };
		
	//Loading Special Coins
	const float SPECIAL_COIN_LOADING_SPAWN_POS_Y = 0.1f;
	
	/// <summary>
	/// Box checked by Destroy_If_Out_Of_Bounds for coins restored in Load_Special_Coins_In_Game.
	/// </summary>
	float LOAD_MIN_X = -1.3f;  float LOAD_MAX_X = 1.3f;
	float LOAD_MIN_Y = -0.5f;  float LOAD_MAX_Y = 1.5f;
	float LOAD_MIN_Z = -2.4f;  float LOAD_MAX_Z = 1.6f;
	
	//-----Functions-------//
	public virtual int Get_Total_Coins()
	{
		// Counts list entries, so a gold coin destroyed without Remove_Coin is still counted.
		return m_gold_coins_in_game.Count + m_gold_coins_using_box_in_game.Count + m_special_coins_in_game.Count;
	}
	
	public virtual void Awake()
	{
		// Setup_Gold_Coin_Friction reads the coin count through this static reference.
		State.spawner_script = this;
		
		TRANS_CAMERA = transform;
		// Captured before any shake so Earthquake can snap back to the exact starting angles.
		STARTING_CAMERA_ANGLES = TRANS_CAMERA.eulerAngles;
	}
	
	public virtual IEnumerator Spawn_Giant_Coin()
	{
		State.sound_script.play_character_sfx( "giant_coin_falling" );
		
		yield return new WaitForSeconds( 1f );
		
		// The giant coin uses the ordinary gold prefab; size and type make it giant.
		GameObject giant_coin = (GameObject)Instantiate( PREFAB_GOLD_COIN, TRANS_GIANT_COIN_SPAWN.position, TRANS_GIANT_COIN_SPAWN.rotation );
		Vector3 giant_velocity = giant_coin.rigidbody.velocity;
		giant_velocity.z = 1.1f;
		giant_coin.rigidbody.velocity = giant_velocity;
		// Added before its type is set; the save at the end reads the type from the Coin script.
		Add_New_Special_Coin( giant_coin );  //always special
		
		Coin coin_script = (Coin)giant_coin.GetComponent( typeof( Coin ) );
		coin_script.Set_Coin_Type( State.Giant_Coin_Index ); //always special coin after
		coin_script.enabled = true;
		
		// Same 2 x 2 x 1.5 scale that Load_Special_Coins_In_Game gives a saved giant coin, so it
		// comes back at the same size.
		Vector3 giant_scale = giant_coin.transform.localScale;
		giant_scale.x = giant_scale.x * 2;
		giant_scale.y = giant_scale.y * 2;
		giant_scale.z = giant_scale.z * 1.5f;
		giant_coin.transform.localScale = giant_scale;
		
		Save_Special_Coins_In_Game();
	}
	
	public virtual void Update()
	{		
		//Machine turn purple
		if ( m_setting_machine_purple == 1 )
		{
			// The darkening keeps going past zero; only the red channel of the machine is tested,
			// and the plow darkens at 0.8 times the rate.
			if ( RENDERER_MACHINE.material.color.r <= -8f )
			{
				m_setting_machine_purple = 2;
				m_time_start_purple = Time.time;
			}
			else
			{
				Color machine_color = RENDERER_MACHINE.material.color;
				machine_color.r = machine_color.r + m_decrease_R_speed * Time.deltaTime;
				machine_color.g = machine_color.g + m_decrease_G_speed * Time.deltaTime;
				RENDERER_MACHINE.material.color = machine_color;
				
				Color plow_color = RENDERER_PLOW.material.color;
				plow_color.r = plow_color.r + m_decrease_R_speed * Time.deltaTime * 0.8f;
				plow_color.g = plow_color.g + m_decrease_G_speed * Time.deltaTime * 0.8f;
				RENDERER_PLOW.material.color = plow_color;
			}
		}
		else if ( m_setting_machine_purple == -1 ) 
		{
			
			// Once red is back to 1, both channels are set to exactly 1 so the overshoot from the
			// last frame is removed.
			if ( RENDERER_MACHINE.material.color.r >= 1f )
			{
				m_setting_machine_purple = 0;  //normal state
				
				Color machine_color = RENDERER_MACHINE.material.color;
				machine_color.r = 1;
				machine_color.g = 1;
				RENDERER_MACHINE.material.color = machine_color;
				
				Color plow_color = RENDERER_PLOW.material.color;
				plow_color.r = 1;
				plow_color.g = 1;
				RENDERER_PLOW.material.color = plow_color;
			}
			else
			{
				Color machine_color = RENDERER_MACHINE.material.color;
				// Subtracting the negative speeds raises the channels at twice the darkening rate
				// (12 per second), so -8 back to 1 takes about 0.75 s; the plow uses 1.6.
				machine_color.r = machine_color.r - m_decrease_R_speed * Time.deltaTime * 2;
				machine_color.g = machine_color.g - m_decrease_G_speed * Time.deltaTime * 2;
				RENDERER_MACHINE.material.color = machine_color;
					
				Color plow_color = RENDERER_PLOW.material.color;
				plow_color.r = plow_color.r - m_decrease_R_speed * Time.deltaTime * 1.6f;
				plow_color.g = plow_color.g - m_decrease_G_speed * Time.deltaTime * 1.6f;
				RENDERER_PLOW.material.color = plow_color;
			}
		}
		//Set to return
		else if ( m_setting_machine_purple == 2 )
		{
			// Time is measured from the frame that entered state 2.
			if ( Time.time - m_time_start_purple >= m_time_to_stay_purple ) m_setting_machine_purple = -1;
		}
	}
	
	/// <summary>
	/// Each coin gets its own coroutine so the distance-based delays run side by side rather than
	/// one after another.
	/// </summary>
	public virtual IEnumerator Earthquake()
	{	
		//GOLD COINS
		foreach ( GameObject coin in m_gold_coins_in_game )
		{
			StartCoroutine( Apply_Earthquake_Velocity(coin) );
		}
		
		//GOLD COINS W/BOX COLLIDER
		foreach ( GameObject coin in m_gold_coins_using_box_in_game )
		{
			StartCoroutine( Apply_Earthquake_Velocity(coin) );
		}
		
		//SPECIAL COINS
		foreach ( GameObject coin in m_special_coins_in_game )
		{
			StartCoroutine( Apply_Earthquake_Velocity(coin) );
		}
		
		// Shake: four rotations 0.01 s apart, then an absolute reset, so the small net rotation
		// they leave behind is discarded.
		iPhoneUtils.Vibrate();
		
		TRANS_CAMERA.Rotate( 1, 1, 0 );
		yield return new WaitForSeconds(0.01f);
		TRANS_CAMERA.Rotate( -2, 0, 0 );
		yield return new WaitForSeconds(0.01f);
		TRANS_CAMERA.Rotate( 2, -2, 0 );
		yield return new WaitForSeconds(0.01f);
		TRANS_CAMERA.Rotate( -2, 0, 0 );
		yield return new WaitForSeconds(0.01f);
		
		TRANS_CAMERA.eulerAngles = STARTING_CAMERA_ANGLES;
	}
	
	public virtual IEnumerator Coin_Shower()
	{
		// All shower coins start from one point offset from the machine's coin spawn; each is
		// moved after it is instantiated.
		Transform spawn_trans = S_MACHINE.TRANS_COIN_SPAWN;
		
		Vector3 offset_location = new Vector3();
		offset_location.x = spawn_trans.position.x + 0.31f;
		offset_location.y = spawn_trans.position.y + 1.4f;
		offset_location.z = spawn_trans.position.z + 2.6f;
		
		int coins_rows = COIN_ROWS_PER_SHOWER;
		for ( int i = 0; i < COINS_PER_SHOWER_ROW; i++ )
		{
			for ( int j = 0; j < coins_rows; j++ )
			{
				// Skips the centre of the grid.
				if ( i == 1 && j == 1 ) continue; 
				
				GameObject new_coin = Spawn_Coin( offset_location, spawn_trans.rotation );
				
				Coin coin_script = (Coin)new_coin.GetComponent( typeof(Coin ) );
				coin_script.StartCoroutine( coin_script.Arrive_From_Shower( false ) );
				
				Vector3 coin_velocity = new_coin.rigidbody.velocity;
				coin_velocity.z = coin_velocity.z + 0.1f;
				new_coin.rigidbody.velocity = coin_velocity;
				Transform coin_trans = new_coin.transform;
				Vector3 coin_pos = coin_trans.position;
				// Columns are 0.46 apart; in the middle row the outer coins move 0.25 inward, e.g.
				// i = 1, j = 2 gives x + 0.92 - 0.25 = 0.67 and z + 0.25.
				coin_pos.x = coin_pos.x + j * 0.46f;
				
				if ( i == 1 )
				{
					if ( j == 0 )
					{
						coin_pos.x = coin_pos.x + 0.25f;
					}
					else if ( j == 2 )
					{
						coin_pos.x = coin_pos.x - 0.25f;
					}
				}
				
				coin_pos.z = coin_pos.z + ( i * 0.25f );
				coin_trans.position = coin_pos;
				
				yield return new WaitForSeconds( 0.10f );
			}
		}

		
		// Extra coins come from the bonus level's amount minus the base amount, so bonus index 0
		// adds none.
		for ( int i = 0; i < State.bonus_coin_shower_amount[ State.coin_shower_bonus_index ] - State.bonus_coin_shower_amount[0]; i++ )
		{
			yield return new WaitForSeconds( 0.2f );
			
			GameObject new_coin = Spawn_Coin( offset_location, spawn_trans.rotation );
			Coin coin_script = (Coin)new_coin.GetComponent( typeof(Coin ) );
			coin_script.StartCoroutine( coin_script.Arrive_From_Shower( true ) );
			
			Transform coin_trans = new_coin.transform;
			
			Vector3 coin_pos = coin_trans.position;
			// The random x range of 0.92 matches the grid width of two 0.46 steps.
			coin_pos.x = coin_pos.x + UnityEngine.Random.Range( 0f, 0.92f );
			coin_pos.z = coin_pos.z + UnityEngine.Random.Range( 0f, 0.5f );
			coin_trans.position = coin_pos;
		}
	}
	
	/// <summary>
	/// Random.Range with ints excludes its upper bound, so ri runs from -2 to device_generation -
	/// 1, and only -2 picks the box prefab; with device_generation 1 that is one chance in three.
	/// </summary>
	public virtual GameObject Spawn_Coin( Vector3 location, Quaternion rotation_to_use )
	{
		GameObject prefab = null;

		int ri = UnityEngine.Random.Range( -2, State.device_generation );
		if ( ri == -2 ) prefab = PREFAB_GOLD_COIN_W_BOX;
		else prefab = PREFAB_GOLD_COIN;
		
		GameObject coin = (GameObject)Instantiate( prefab, location, rotation_to_use );
		Add_New_Gold_Coin( coin, ri == -2 );
		return coin;
	}
	
	public virtual IEnumerator Apply_Earthquake_Velocity( GameObject coin )
	{	
		// Coroutines started from the lists can receive entries already destroyed.
		if ( !coin ) yield break;
		
		//the farther away it is from machine the longer it sits without earthquake
		float distance_from_coin_drop_area = MAX_Z_FOR_QUAKE - coin.transform.position.z;
		// Coins at or behind MIN_Z_FOR_QUAKE never wait or get pushed.
		if ( coin.transform.position.z - MIN_Z_FOR_QUAKE > 0 ) 
		{
			yield return new WaitForSeconds( distance_from_coin_drop_area * 0.15f );
			
			//Only need check again because of destruction in between intervals of this coroutine
			if ( coin )
			{
				// Position is tested again because the coin may have moved during the wait.
				if ( coin.transform.position.z - MIN_Z_FOR_QUAKE > 0 ) coin.rigidbody.velocity += EARTH_QUAKE_VELOCITY;
			}	
		}
	}
	
	public virtual void Add_New_Gold_Coin( GameObject coin, bool using_box_collider )
	{
		if ( using_box_collider ) m_gold_coins_using_box_in_game.Add( coin );
		else m_gold_coins_in_game.Add( coin );
	}
	
	public virtual void Add_New_Special_Coin( GameObject coin )
	{
		m_special_coins_in_game.Push( coin );
	}
	
	public virtual void Start()
	{
		// Must be set before any coin is converted, since the XP range depends on it.
		m_xp_coin_15_index = A_COIN_TEXTURES.Length - 3;
		
		// The bed is built first, then saved special coins are added on top of it.
		Spawn_Coins();
		
		Load_Special_Coins_In_Game();				
	}
	
	/// <summary>
	/// Sets dynamic friction for all gold coins, but not special ones, from the current coin count;
	/// it rewrites coins only when the level changes. The level starts at 0, so while fewer than 55
	/// coins exist the prefab friction is left alone, and at 100 or more no level matches and
	/// nothing changes.
	/// </summary>
	public virtual void Setup_Gold_Coin_Friction()
	{
		int total_coins_in_machine = State.spawner_script.Get_Total_Coins();
		
		for ( int i = 0; i < FRICTION_LEVEL_COUNT; i++ )
		{
			if ( total_coins_in_machine < m_friction_levels[i] )
			{
				// Already at this level, so the coins are left untouched.
				if ( i == m_friction_level ) return;
				
				if ( i != m_friction_level )
				{
					Coin coin_script = null;
					
					foreach ( GameObject coin in m_gold_coins_using_box_in_game )
					{
						if ( !coin ) continue;
						coin_script =  (Coin)coin.GetComponent( typeof( Coin ) );
						coin_script.Set_Coin_Dynamic_Friction( m_friction_values[i] );
					}
					
					foreach ( GameObject coin in m_gold_coins_in_game )
					{
						if ( !coin ) continue;
						coin_script =  (Coin)coin.GetComponent( typeof( Coin ) );
						coin_script.Set_Coin_Dynamic_Friction( m_friction_values[i] );
					}
					
					m_friction_level = i;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Picks a texture index, turns one random gold coin into a special coin of that type, animates
	/// it and saves. Callers need at least one gold coin in either gold list, since an empty box
	/// list would be indexed at 0.
	/// </summary>
	public virtual IEnumerator Convert_Random_Coin_To_Special( bool random, int coin_type )
	{
		//State
		int coin_texture_index = 0;
		
		if ( random )
		{
			//Set possible coin types
			int possible_coin_types = A_COIN_TEXTURES.Length - 3;
			
			//More types if highest level played
			// rest of coins if at level 15
			if ( Progression.current_level >= Progression.min_level_15_xp_coin ) possible_coin_types++;
			
			// random from possible coins
			coin_texture_index = UnityEngine.Random.Range( 1, possible_coin_types );
			while ( coin_texture_index == State.Giant_Coin_Index ) coin_texture_index = UnityEngine.Random.Range( 1, possible_coin_types );
			
			//Control xp index
			if ( coin_texture_index == m_xp_coin_15_index )
			{
				// Widens the first XP slot to two or three slots by level, e.g. with 10 textures
				// the XP index is 7 and level 50 yields 7, 8 or 9.
				if ( Progression.current_level >= Progression.min_level_50_xp_coin )
				{
					coin_texture_index = UnityEngine.Random.Range( m_xp_coin_15_index, m_xp_coin_15_index + 3 );
				}
				else if ( Progression.current_level >= Progression.min_level_30_xp_coin )
				{
					coin_texture_index = UnityEngine.Random.Range( m_xp_coin_15_index, m_xp_coin_15_index + 2 );
				}
			}
		}
		else
		{
			coin_texture_index = coin_type;
		}
		
		//Set
		GameObject selected_coin = null;
		
		// Plain gold coins are used first; box-collider coins only once none remain.
		if ( m_gold_coins_in_game.Count > 0 ) 
		{
			int rand_index = UnityEngine.Random.Range( 0, m_gold_coins_in_game.Count );
			selected_coin = m_gold_coins_in_game[ rand_index ];
			m_gold_coins_in_game.RemoveAt( rand_index );
		}
		else 
		{
			int rand_index = UnityEngine.Random.Range( 0, m_gold_coins_using_box_in_game.Count );
			selected_coin = m_gold_coins_using_box_in_game[ rand_index ];
			m_gold_coins_using_box_in_game.RemoveAt( rand_index );
		}
		
		selected_coin.renderer.material.mainTexture = A_COIN_TEXTURES[ coin_texture_index ];
		
		//Add to special coins
		Add_New_Special_Coin( selected_coin );
		
		Coin coin_script = (Coin)selected_coin.GetComponent( typeof( Coin ) );
		coin_script.Set_Coin_Type( coin_texture_index );
		coin_script.StartCoroutine_Auto( coin_script.Sparkle() );
		State.sound_script.play_character_sfx( "create_special_coin" );
		
		// Three steps of 1.08 grow the coin by about 1.26 in x and y; the check stops scaling if
		// the coin is destroyed mid-animation.
		for ( int i = 0; i < 3; i++ )
		{
			if ( selected_coin )
			{
				Vector3 coin_scale = selected_coin.transform.localScale;
				coin_scale.x = coin_scale.x * 1.08f;
				coin_scale.y = coin_scale.y * 1.08f;
				selected_coin.transform.localScale = coin_scale;
				
				yield return new WaitForSeconds( 0.01f );
			}
		}
		
		// Saved after the animation; Save skips destroyed entries.
		Save_Special_Coins_In_Game();
	} 
	
	public virtual GameObject Get_Random_Gold_Coin_Index()
	{
		// Returns the coin itself, only from the plain gold list, which must not be empty.
		return m_gold_coins_in_game[ UnityEngine.Random.Range( 0, m_gold_coins_in_game.Count ) ];
	}
	
	public virtual void Spawn_Coins()
	{
		Transform spawn_trans = S_MACHINE.TRANS_COIN_SPAWN;
		
		GameObject prefab = null;

		
		// Builds a 45-coin bed: 36 box-collider coins in a 6 x 6 grid 0.31 apart, then a row of 5
		// and a row of 4 plain coins offset by half and one spacing.
		for ( int i = 0; i < 45; i++  )
		{
			prefab = null;
			
			//Box colliders
			int dev_gen = State.device_generation; 
			
			int ri = UnityEngine.Random.Range( -2, dev_gen );
			bool using_box_collider = false;
			if ( i < 36 )
			{
				prefab = PREFAB_GOLD_COIN_W_BOX;
				using_box_collider = true;
			}
			else prefab = PREFAB_GOLD_COIN;
			
			GameObject coin = (GameObject)Instantiate( prefab, spawn_trans.position, spawn_trans.rotation );
			Add_New_Gold_Coin( coin, using_box_collider );
			
			Transform coin_trans = coin.transform;
			float x_offset = 0.31f;
			
			if ( i < 36 )
			{
				Vector3 coin_pos = coin_trans.position;
				// Column i % 6 and row i / 6, e.g. i = 14 gives column 2, row 2, so x + 0.62 and z
				// + 0.62.
				coin_pos.x = coin_pos.x + i % 6 * x_offset;
				coin_pos.z = coin_pos.z + i / 6 * x_offset;
				coin_trans.position = coin_pos;
				
				int random_y_rot = UnityEngine.Random.Range( 0, 360 );
				Vector3 coin_angles = coin_trans.eulerAngles;
				coin_angles.z = random_y_rot;
				coin_trans.eulerAngles = coin_angles;
				
				coin_trans.localScale = coin_trans.localScale * 0.97f;
				
				//Change weight of starting at beginning after many games
				if ( !State.is_new_player )
				{
					// Returning players get heavier, more damped grid coins; new players get
					// lighter ones.
					coin.rigidbody.mass = coin.rigidbody.mass + 0.2f;
					coin.rigidbody.drag = coin.rigidbody.drag + 1.2f;
				}
				else coin.rigidbody.mass = coin.rigidbody.mass - 0.2f;
			}
			else if ( i < 41 )
			{
				int sub_index = i - 36;
				
				Vector3 coin_pos = coin_trans.position;
				coin_pos.x = coin_pos.x + ( sub_index % 6 * x_offset + 0.5f * x_offset );
				// 6 * 0.31 - 0.062 puts this row at z + 1.798, just past the grid's last row.
				coin_pos.z = coin_pos.z + ( 6 * x_offset - x_offset * 0.2f );
				coin_trans.position = coin_pos;
				
				int random_y_rot = UnityEngine.Random.Range( 0, 360 );
				Vector3 coin_angles = coin_trans.eulerAngles;
				coin_angles.z = random_y_rot;
				coin_trans.eulerAngles = coin_angles;
				
				coin_trans.localScale = coin_trans.localScale * 0.96f;
			}
			else if ( i < 45 )
			{
				int sub_index = i - 41;
				
				Vector3 coin_pos = coin_trans.position;
				coin_pos.x = coin_pos.x + ( sub_index % 5 * x_offset + 1 * x_offset );
				// Four coins starting one spacing in, at z + 2.108.
				coin_pos.z = coin_pos.z + ( 7 * x_offset - x_offset * 0.2f );
				coin_trans.position = coin_pos;
				
				int random_y_rot = UnityEngine.Random.Range( 0, 360 );
				Vector3 coin_angles = coin_trans.eulerAngles;
				coin_angles.z = random_y_rot;
				coin_trans.eulerAngles = coin_angles;
				
				coin_trans.localScale = coin_trans.localScale * 0.96f;
			}
			
			Coin coin_script = (Coin)coin.GetComponent( typeof( Coin ) );
			// Marked as already landed.
			coin_script.touched_down = 1;
		}
	}
	
	/// <summary>
	/// Writes the live special coins under consecutive indices, so destroyed entries leave no gaps.
	/// Only type, x and z are kept, and the count is written last; keys above the new count stay in
	/// PlayerPrefs but Load never reads them.
	/// </summary>
	public virtual void Save_Special_Coins_In_Game()
	{
		int saved_count = 0;
		
		GameObject coin_object;
		for ( int i = 0; i < m_special_coins_in_game.Count; i++ )
		{
			coin_object = (GameObject)m_special_coins_in_game[i];
			if ( !coin_object ) 
			{
				continue;
			}
			
			Coin coin_script = (Coin)coin_object.GetComponent( typeof( Coin ) );
			Transform trans = coin_object.transform;
			
			PlayerPrefs.SetInt( "s_sp_coin_type" + saved_count, coin_script.m_coin_type );
			PlayerPrefs.SetFloat( "s_sp_coin_x" + saved_count, trans.position.x );
			PlayerPrefs.SetFloat( "s_sp_coin_z" + saved_count, trans.position.z );
			
			saved_count++;
		}
		
		PlayerPrefs.SetInt( "sp_coins_saved", saved_count );
	}
	
	/// <summary>
	/// Rebuilds saved special coins at their saved x and z, with y fixed at 0.16 and flat rotation.
	/// Missing keys default to type 1 and position 0.
	/// </summary>
	public virtual void Load_Special_Coins_In_Game()
	{
		int count = sTools.Get_Pref( "sp_coins_saved", 0 );
		for ( int i = 0; i < count; i++ )
		{
			GameObject coin_object = (GameObject)Instantiate( PREFAB_GOLD_COIN, S_MACHINE.TRANS_COIN_SPAWN.position, S_MACHINE.TRANS_COIN_SPAWN.rotation );
			Add_New_Special_Coin( coin_object );
			
			Coin coin_script = (Coin)coin_object.GetComponent( typeof( Coin ) );
			int coin_type = sTools.Get_Pref( "s_sp_coin_type" + i, 1 );
			
			// A giant coin takes texture 0 and the same 2 x 2 x 1.5 scale as Spawn_Giant_Coin;
			// other types use their own texture and a 1.3 scale.
			if ( coin_type == State.Giant_Coin_Index ) coin_object.renderer.material.mainTexture = A_COIN_TEXTURES[ 0 ];
			else coin_object.renderer.material.mainTexture = A_COIN_TEXTURES[ coin_type ];
			coin_script.Set_Coin_Type ( coin_type );
			coin_script.touched_down = 1;
			
			Transform trans = coin_object.transform;
			
			Vector3 coin_scale = trans.localScale;
			if ( coin_type == State.Giant_Coin_Index ) //is giant coin
			{
				coin_scale.x = coin_scale.x * 2;
				coin_scale.y = coin_scale.y * 2;
				coin_scale.z = coin_scale.z * 1.5f;
				trans.localScale = coin_scale;
				
				coin_script.touched_down = 1;
			}
			else
			{
				coin_scale.x = coin_scale.x * 1.3f;
				coin_scale.y = coin_scale.y * 1.3f;
				trans.localScale = coin_scale;
			}
			
			Vector3 coin_pos = trans.position;
			coin_pos.x = sTools.Get_Pref( "s_sp_coin_x" + i, 0f );
			coin_pos.y = 0.16f;
			coin_pos.z = sTools.Get_Pref( "s_sp_coin_z" + i, 0f );
			trans.position = coin_pos;
			
			Vector3 coin_angles = trans.eulerAngles;
			coin_angles.x = 90;
			coin_angles.y = 0;
			coin_angles.z = 0;
			trans.eulerAngles = coin_angles;
			
			// Runs after the coin has been added to the special array, so Remove_Coin can drop it
			// there.
			Destroy_If_Out_Of_Bounds( trans );
		}
	}
	
	public virtual void Destroy_If_Out_Of_Bounds( Transform coin_transform )
	{
		bool remove_coin = false;
		// Comparisons are strict, so a coin exactly on a limit is kept.
		if ( coin_transform.position.x < LOAD_MIN_X || coin_transform.position.x > LOAD_MAX_X ) remove_coin = true;
		if ( coin_transform.position.y < LOAD_MIN_Y || coin_transform.position.y > LOAD_MAX_Y ) remove_coin = true;
		if ( coin_transform.position.z < LOAD_MIN_Z || coin_transform.position.z > LOAD_MAX_Z ) remove_coin = true;
		
		if ( remove_coin ) Remove_Coin( coin_transform.gameObject );
	}
	
	/// <summary>
	/// Takes the coin out of whichever collection holds it, then destroys it; List.Remove drops the
	/// first match in each gold list.
	/// </summary>
	public virtual void Remove_Coin( GameObject coin )
	{
		m_gold_coins_in_game.Remove( coin );
		m_gold_coins_using_box_in_game.Remove( coin );
		for ( int i = 0; i < m_special_coins_in_game.Count; i++ )
		{
			if ( (GameObject)m_special_coins_in_game[i] == coin ) m_special_coins_in_game.RemoveAt( i );
		}
		
		Destroy( coin );
	}
}
