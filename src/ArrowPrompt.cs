/*
 * Shows and hides an on-screen prompt made of a circle, an optional arrow and a text message, and
 * sets high render queues on them so the prompt draws after most other geometry.
 */
using System;
using UnityEngine;

[Serializable]
public class ArrowPrompt : UnityEngine.MonoBehaviour
{
	public string message_type;
	public GameObject OBJ_CIRCLE;
	public GameObject OBJ_ARROW;
	public TextMesh TEXT_MESSAGE;

	public virtual void Awake()
	{
		this.TEXT_MESSAGE.gameObject.renderer.material.color = UnityEngine.Color.black;
	}

	public virtual void Display(bool use_arrow)
	{
		gameObject.active = true;
		this.OBJ_CIRCLE.active = true;
		this.OBJ_CIRCLE.renderer.material.renderQueue = 13000;
		if (use_arrow)
		{
			this.OBJ_ARROW.renderer.material.renderQueue = 13000;
			this.OBJ_ARROW.active = true;
		}
		this.TEXT_MESSAGE.gameObject.active = true;
		// The text uses a later queue than the circle and arrow, so it draws on top of them.
		this.TEXT_MESSAGE.renderer.material.renderQueue = 13100;
	}

	public virtual void Display_Custom(bool use_arrow, int arrow_angle, float text_size, string message)
	{
		this.Display(use_arrow);
		if (use_arrow)
		{
			// Rotates the arrow's parent about z only and keeps its x and y angles, so the arrow
			// points at arrow_angle degrees.
			OBJ_ARROW.transform.parent.localEulerAngles = new UnityEngine.Vector3(OBJ_ARROW.transform.parent.localEulerAngles.x, OBJ_ARROW.transform.parent.localEulerAngles.y, arrow_angle);
		}
		this.TEXT_MESSAGE.text = message;
	}

	public virtual void Hide(bool destroy)
	{
		if (destroy)
		{
			Destroy(gameObject);
		}
		else
		{
			// Deactivates the prompt and all its children, so Display must reactivate each part it
			// needs.
			gameObject.SetActiveRecursively(false);
		}
	}
}
