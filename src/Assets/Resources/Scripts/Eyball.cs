using UnityEngine;

/// <summary>
/// Turns this object to look at a target point that drifts on the XZ plane toward a destination,
/// which is itself re-picked relative to this object's position.
/// </summary>
public class Eyball : MonoBehaviour {

    Vector3 target_position;
    Vector3 targets_move_destination;
    Transform TRANSFORM;
    Vector2 previous_move_speed = new Vector2(0,0);
    /// <summary>
    /// This is compared against a squared XZ distance, so the real arrival radius is about 0.032
    /// units.
    /// </summary>
    float m_minimum_distance_for_movement = 0.001f;
    float y_offset = 0.4f;//the eyball is a child of the monster, and is originally placed at the monster's position, so the Y value needs offsetting

	public void Awake () 
	{
        TRANSFORM = transform;
	}

    public void Start()
    {
        // Start runs after Awake, so TRANSFORM is already cached here.
        target_position = TRANSFORM.position;
        target_position.y += y_offset;
        //-------- Choose whether lazy eyeball faces left or right ---------//
        target_position.z += 1;
        //Z must always be offset, because the actual eyes are 3D sprites that are actually placed behind
        //the baking board, which is behind most other objects
        if (Random.Range(0, 2) == 0)
            target_position.x += 1;
        else
            target_position.x -= 1;
    }

    float m_move_timer = -1;
    bool m_make_new_dest = true;
	public void Update () 
	{
        // Only Y is re-pinned to the eye's height each frame; X and Z change only through the
        // drift below.
        target_position.y = TRANSFORM.position.y + y_offset;
        //---------------- Make the eyeball wobble, to emulate lazy-eye ----------------//
        Vector2 player_direction = new Vector2();
        player_direction.x = target_position.x - TRANSFORM.position.x;
        player_direction.y = target_position.z - TRANSFORM.position.z;
        Vector2 distance_between_targets_position = new Vector2();
        distance_between_targets_position.x = target_position.x - targets_move_destination.x;
        distance_between_targets_position.y = target_position.z - targets_move_destination.z;
        var distance_between_target_position_and_target_move_destination = distance_between_targets_position.sqrMagnitude;
        // Both values are squared, so comparing them gives the same result as comparing real
        // distances. When the destination is no farther from the target than the target is from
        // the eye, it is mirrored through the eye at 1.4 times the offset. For example, an offset
        // of (1,0) gives a destination 1.4 units out on the other side.
        var player_distance = player_direction.sqrMagnitude;
        //We use .sqrMagnitude instead of .magnitude for better performance
        if (!(distance_between_target_position_and_target_move_destination > player_distance))
        {
            //If the player is between the target the the current target position,
            //then we want to look at the player so the lazy eyeball looks like its trying
            //to catch the player
            targets_move_destination.x = TRANSFORM.position.x - player_direction.x * 1.4f;//find the opposite angle to the vector (to look away from player)
            targets_move_destination.z = TRANSFORM.position.z - player_direction.y * 1.4f;//and increase its magnitude (the lazy eyeball will look the original direction as soon as it reaches the player), long range makes for a more believable lazy-eyeball
        }
        //----------------- Actually move to the target position --------------//
        if (distance_between_target_position_and_target_move_destination < m_minimum_distance_for_movement)//prevents weird wobbling at the edge of target circle
        {
            // This stamps the arrival time. For 0.2 s after leaving the radius, every frame
            // re-picks a destination.
            m_move_timer = Time.time;
            TRANSFORM.LookAt(target_position, new Vector3(0, 0, 0));
        }
        else
        {
            if( Time.time - m_move_timer < 0.2f)//shortly after reaching the target, keep picking a new destination
            {
                m_make_new_dest = true;
            }
            if (m_make_new_dest)
            {
                m_make_new_dest = false;//this prevents it from making new destinations continually
                // Multiplying by -2 puts the destination on the same side as the target, at twice
                // its offset. For example, an offset of (1,0) gives a destination 2 units out on
                // that side.
                targets_move_destination.x = TRANSFORM.position.x - player_direction.x * -2f;
                targets_move_destination.z = TRANSFORM.position.z - player_direction.y * -2f;
            }
            Vector2 directionVector;
            directionVector.x = target_position.x - targets_move_destination.x;
            directionVector.y = target_position.z - targets_move_destination.z;
            // At 5 per second and 60 fps, one step covers about 1/12 of the remaining gap before
            // blending.
            Vector2 moveSpeed = (new Vector2(directionVector.x, directionVector.y) * Time.deltaTime * 5);//multiply to slow down movement to a crawl
            moveSpeed = (moveSpeed + previous_move_speed) * 0.5f;//blending between current and last move speed
            // directionVector points from the destination to the target, so subtracting part of it
            // moves the target toward the destination.
            target_position -= new Vector3(moveSpeed.x, 0, moveSpeed.y);
            TRANSFORM.LookAt(target_position, new Vector3(0, 0, 0));
        }
	}
}
