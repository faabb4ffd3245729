/*
 * Handles objects that fall off the pan's sides. A coin or trinket entering this trigger is either
 * handed to the player pan's trigger handler by the side-save bonus, or removed from play with a
 * gutter message. The two coroutines share one counter, so a message hides only when its last
 * overlapping timer ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Pan_Carnie : MonoBehaviour
{
    public GameObject OBJ_GUTTER_COIN_MESSAGE;
    public GameObject OBJ_GUTTER_PRIZE_MESSAGE;
    /// <summary>
    /// Number of gutter timers still running across both coroutines.
    /// </summary>
    private int m_gutter_count;
    private float m_gutter_message_duration = 3f;

    public virtual void OnTriggerEnter(Collider other_collider)
    {
        GameObject obj = other_collider.gameObject;
        Coin coin = (Coin) obj.GetComponent(typeof(Coin));
        if (coin)
        {
            // Type 0 coins skip the save roll and the message. Coins need a bonus index above 1,
            // while trinkets are saved at any index above 0.
            if ((coin.m_coin_type != 0) && (State.save_from_sides_bonus_index > 1))
            {
                float value = UnityEngine.Random.Range(0f, 1f);
                // For example, a chance of 0.25 saves about one coin in four.
                if (value <= State.bonus_save_coins_from_side_chance[State.save_from_sides_bonus_index])
                {
                    State.pan_player_script.OnTriggerEnter(other_collider);
                    return;
                }
            }
            if ((coin.m_coin_type != 0) && !coin.Is_Silver_Coin())
            {
                StartCoroutine(Gutter_Coin());
            }
            State.spawner_script.Remove_Coin(obj);
            State.sound_script.play_collision_sfx("coin_side_drop");
        }
        else if (obj.tag == "Trinket")
        {
            if (State.save_from_sides_bonus_index > 0)
            {
                State.pan_player_script.OnTriggerEnter(other_collider);
            }
            else
            {
                StartCoroutine(Gutter_Prize());
                State.collections_manager_script.Remove_Trinket_From_Play(obj);
            }
        }
    }

    public virtual IEnumerator Gutter_Coin()
    {
        State.sound_script.play_character_sfx("gutter_prize");
        m_gutter_count++;
        // Only one gutter message shows at a time, so the newer drop replaces the other.
        if (OBJ_GUTTER_PRIZE_MESSAGE.active)
        {
            OBJ_GUTTER_PRIZE_MESSAGE.active = false;
        }
        OBJ_GUTTER_COIN_MESSAGE.active = true;
        yield return new WaitForSeconds(m_gutter_message_duration);
        m_gutter_count--;
        // A later drop keeps its message up even after an earlier timer ends.
        if (m_gutter_count <= 0 && OBJ_GUTTER_COIN_MESSAGE.active)
        {
            OBJ_GUTTER_COIN_MESSAGE.active = false;
        }
    }

    public virtual IEnumerator Gutter_Prize()
    {
        State.sound_script.play_character_sfx("gutter_prize");
        m_gutter_count++;
        if (OBJ_GUTTER_COIN_MESSAGE.active)
        {
            OBJ_GUTTER_COIN_MESSAGE.active = false;
        }
        OBJ_GUTTER_PRIZE_MESSAGE.active = true;
        yield return new WaitForSeconds(m_gutter_message_duration);
        m_gutter_count--;
        if (m_gutter_count <= 0 && OBJ_GUTTER_PRIZE_MESSAGE.active)
        {
            OBJ_GUTTER_PRIZE_MESSAGE.active = false;
        }
    }
}
