/*
 * Shows one-time tutorial prompts that freeze the game until the player taps. Each Display_
 * coroutine shows its prompt, stamps the real time and sets a "seen" pref, then sets the time
 * scale to 0 after 0.1 s of game time. Update resumes play when a single touch is released, once
 * numSecondsDelay real seconds have passed since that stamp.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TutorialPopup : MonoBehaviour
{
	public int numSecondsDelay = 2;

	public ArrowPrompt S_PROMPT_TRY_TAPPING;

	public ArrowPrompt S_PROMPT_DOUBLE_TRIPLE;

	public ArrowPrompt S_PROMPT_COIN_ATTACK;

	private int numSingleDrops;

	private int numTripleCoins;

	/// <summary>
	/// This field is static, so all instances share one pause start. It holds real time because
	/// scaled time stops while Time.timeScale is 0.
	/// </summary>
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
					// The coroutine sets m_got_triple_popup before its first yield, and
					// StartCoroutine runs it up to that point at once, so later triples do not
					// start it again.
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
