/*
 * Plays a landing effect the first time a regular (type 0) or giant coin enters this trigger, then
 * marks the coin as touched down so later entries are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinLandingTrigger : UnityEngine.MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider OtherCollider)
	{
		int sound_to_play;
		Coin coin_script = (Coin) OtherCollider.gameObject.GetComponent("Coin");
		if (coin_script && coin_script.touched_down == 0)
		{
			if ((coin_script.m_coin_type == 0) || coin_script.Is_Giant_Coin())
			{
				if (coin_script.m_coin_type == 0)
				{
					// The integer Range excludes its upper bound, so this picks 1, 2 or 3, one for
					// each of the three clips.
					sound_to_play = UnityEngine.Random.Range(1, 4);
					if (sound_to_play == 1)
					{
						State.sound_script.play_collision_sfx("new_coin_landing_a");
					}
					else if (sound_to_play == 2)
					{
						State.sound_script.play_collision_sfx("new_coin_landing_b");
					}
					else
					{
						State.sound_script.play_collision_sfx("new_coin_landing_c");
					}
				}
				else if (coin_script.Is_Giant_Coin())
				{
					coin_script.StartCoroutine_Auto(coin_script.Giant_Coin_Landing());
				}
				coin_script.touched_down = 1;
			}
		}
	}
}
