/*
 * Lets callers handle the left mouse button as if it were a single touch. Get_Touch_Count sets the
 * shared is_using_mouse flag that the phase and position helpers read, so it must run before them
 * in a frame. Raycast_Hit_Something leaves its result in the static hit and hit_object.
 */
using UnityEngine;

public class InputTools : MonoBehaviour {
	public static bool is_using_mouse = false;
	public static bool raycast_hit_something = false;
	public static GameObject hit_object;
	public static RaycastHit hit;

	public static int Get_Touch_Count ()
	{
		if (Input.GetMouseButton(0) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
		{
			is_using_mouse = true;
			return 1;
		}
		else
		{
			is_using_mouse = false;
			return Input.touchCount;
		}
	}
	
	public static bool Phase_is_Began (Touch touch)
	{			
		if (!is_using_mouse)
			return (touch.phase == TouchPhase.Began);
		else
			return Input.GetMouseButtonDown(0);
	}

	public static bool Phase_is_Ended (Touch touch)
	{
		if (!is_using_mouse)
			return (touch.phase == TouchPhase.Ended);
		else
			return Input.GetMouseButtonUp(0);
	}
	
	public static Vector2 Get_Position (Touch touch)
	{
		if (!is_using_mouse)
			return touch.position;
		else
			return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}

	public static bool Raycast_Hit_Something (Touch touch)
	{		
		// While this flag is set, no ray is cast, and hit and hit_object keep their earlier
		// values.
		if (raycast_hit_something) return true;
		
		Ray ray = Camera.main.ScreenPointToRay(Get_Position(touch));
		
		if (Physics.Raycast(ray, out hit, 100.0f)) {
			hit_object = hit.collider.gameObject;
			return true;
		}
		return false;
	}
}
