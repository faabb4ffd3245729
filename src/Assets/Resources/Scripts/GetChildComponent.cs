using UnityEngine;

/// <summary>
/// This class has no behaviour; only its attachment to the prefab matters.
/// </summary>
public class GetChildComponent : MonoBehaviour {

	public void Update () 
    {
        //This script doesn't do anything, but is still attached to the Cookie Doodles prefab, which means the prefab cannot be deleted
        //from the scene (it is placed, because I find it hard to place an object behind/infront of other objects without placing it in the editor first)
	}
}
