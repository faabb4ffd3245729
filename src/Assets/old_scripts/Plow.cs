/*
 * Moves a rigidbody back and forth along z between two limits, turning around at each. On reaching
 * the back limit it saves trinkets and special coins, at most once per second.
 */
using UnityEngine;

[System.Serializable]
public class Plow : MonoBehaviour {

	private Transform TRANSFORM;
	private Rigidbody RIGIDBODY;
	private float MAX_FOWARD = 0.52f;
	private float MAX_BACK = 1.66f;

	private float m_movement_direction = 1;
	private float SPEED = 0.55f;
	private float time_of_last_save;
	private float SAVE_FREQUENCY = 1;
	
	public void Start () {
		
		RIGIDBODY = rigidbody;
		TRANSFORM = transform;
		
		//Modify Speed by Game_Speed
		SPEED /= State.unpaused_game_speed;
		
		RIGIDBODY.useConeFriction = false;
	}

	public void FixedUpdate () {
	
		// SPEED was divided by unpaused_game_speed in Start; a value of 2 gives 0.275 units per
		// second.
		float moveDistance = Time.deltaTime * SPEED ;
		
		Vector3 temp_position = TRANSFORM.position;
		RIGIDBODY.MovePosition( temp_position + new Vector3(0,0, (moveDistance*m_movement_direction)) );
		
		Vector3 current_position = TRANSFORM.position;
		
		if ( current_position.z <= MAX_FOWARD )
			m_movement_direction =1;
		else if (current_position.z >= MAX_BACK){
			m_movement_direction = -1;
			Save_Special_Stuff();
		}
	}	
	
	public void Save_Special_Stuff (){
		
		// time_of_last_save starts at 0, so no save happens before Time.time reaches one second.
		if (Time.time - time_of_last_save >= SAVE_FREQUENCY){
		
			time_of_last_save = Time.time;
			
			State.collections_manager_script.Save_Trinkets_In_Game();
			
			State.spawner_script.Save_Special_Coins_In_Game();
		}
		
	}
}
