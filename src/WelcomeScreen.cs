/*
 * Runs the welcome-back panel. On Start it loads the level so the regeneration limit includes it,
 * pays the coins regenerated offline, fills in the income texts, and slides the menus to x 5 for a
 * returning player or to 0 for a new one. Update turns touches into Button_Down, Button_Up and
 * Button_Cancel calls, and m_down_button and m_original_button_cancelled carry a press from one
 * frame to the next. Continue slides the menus back to 0, the full-version button opens the URL in
 * the paid_url pref, and Why shows a prompt for four seconds.
 */
using System;
using System.Collections;
using UnityEngine;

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

	/// <summary>
	/// Becomes true once the pressed button has been cancelled. It keeps a drag from cancelling
	/// twice and lets Update press the button again when the finger comes back.
	/// </summary>
	private bool m_original_button_cancelled;

	private GameObject m_down_button;

	private Color m_original_button_color;

	private Color DOWN_COLOR = Color.white;

	private bool m_why_prompt_is_up;

	public virtual void Awake()
	{
		State.welcome_screen_script = this;
	}

	/// <summary>
	/// Shows the count it is given without paying any coins; enabled is set so that Update handles
	/// the panel's buttons.
	/// </summary>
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
		// Set_Progression must run before Calculate_Coins_Gained and Income_Rules_Message, because
		// both read the limit that includes the level bonus.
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
		// Get_Minutes_Passed also overwrites the logoff stamp, so coins are paid only once for
		// each stamp.
		float minutes_passed = State.time_script.Get_Minutes_Passed();
		int regen_limit = State.Get_Coin_Regen_Limit();
		// Only whole coins count: 90 minutes at index 0 (9 minutes per coin) pays 10 Coins, and 8
		// minutes pays 0.
		int coins_gained = (int)(minutes_passed / State.bonus_offline_minutes_per_coin[State.coin_regen_bonus_index]);
		// This is taken before any coins are added, so it reflects the count the player arrived
		// with.
		bool already_at_regen_lmit = State.player_coins >= regen_limit;
		if (coins_gained > 0 && State.player_coins < regen_limit)
		{
			// The pay is capped at the limit: with 45 coins, a limit of 50 and 10 gained, only 5
			// are added. Either way, the coins go through the pan player's Add_Coin_To_Player
			// coroutine.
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
			// A clock set back gives negative minutes and so a negative count, which is shown as
			// 0.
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
		// A render queue of 10000 draws these labels after the panel and after anything with a
		// lower queue, so they stay on top.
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
				// A release over a different object cancels the press; only a release over the
				// object first pressed runs Button_Up.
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
				// While the finger moves, leaving the pressed object cancels the press once, and
				// coming back to it presses it again.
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
			// The Continue label's colour is saved here so that Button_Cancel can restore it; the
			// Why label is always restored to black instead.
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
