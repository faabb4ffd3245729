/*
 * Handles one coin's effects: its classification by type number, the slowed and sparkling arrival
 * from a shower, and the quake and sounds when a giant coin lands. Other scripts set the type and
 * start these coroutines, and CoinLandingTrigger reads touched_down so that each coin plays its
 * landing only once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Coin : UnityEngine.MonoBehaviour
{
    public int m_coin_type;
    public int touched_down;
    public ParticleEmitter EMITTER_FX;
    public Collider COLLIDER;

	public virtual void Set_Coin_Type(int type_number)
	{
		m_coin_type = type_number;
	}

	public virtual void Set_Coin_Dynamic_Friction(float dynamic_friction)
	{
		COLLIDER.material.dynamicFriction = dynamic_friction;
	}

    public virtual IEnumerator Arrive_From_Shower(bool bonus_coin)
    {
        Rigidbody my_rigid;

        my_rigid = gameObject.rigidbody;
        // Extra drag slows the fall for the first second; the same amounts are subtracted
        // afterwards, so drag returns to its earlier value unless something else changed it in the
        // meantime.
        my_rigid.drag += 2;
        if (bonus_coin)
        {
            my_rigid.drag += 1;
        }
        EMITTER_FX.emit = true;
        EMITTER_FX.useWorldSpace = true;
        // Saved as ints, so fractional emission counts are truncated when they are restored at the
        // end.
        int previous_minEmissions = (int)EMITTER_FX.minEmission;
        int previous_maxEmissions = (int)EMITTER_FX.maxEmission;
        EMITTER_FX.minEmission = 30;
        EMITTER_FX.maxEmission = 30;
        yield return new UnityEngine.WaitForSeconds(1f);
        EMITTER_FX.emit = false;
        my_rigid.drag -= 2;
        if (bonus_coin)
        {
            my_rigid.drag -= 1;
        }
        // Emission has stopped, but world space stays on for this short wait so particles already
        // emitted don't follow the coin before the settings are restored.
        yield return new UnityEngine.WaitForSeconds(.4f);
        EMITTER_FX.useWorldSpace = false;
        EMITTER_FX.minEmission = previous_minEmissions;
        EMITTER_FX.maxEmission = previous_maxEmissions;
    }

	public virtual IEnumerator Sparkle()
	{
		EMITTER_FX.emit = true;
		yield return new UnityEngine.WaitForSeconds(2.0f);
		EMITTER_FX.emit = false;
	}

	public virtual void Start()
	{
		rigidbody.useConeFriction = false;
		// Only giant coins keep this component enabled.
		if (m_coin_type != State.Giant_Coin_Index)
		{
			this.enabled = false;
		}
	}

	public virtual bool Is_Silver_Coin()
	{
		return m_coin_type == State.Silver_Coin_Index;
	}

	public virtual bool Is_Red_Coin()
	{
		return m_coin_type == 2;
	}

	public virtual bool Is_Giant_Coin()
	{
		return m_coin_type == State.Giant_Coin_Index;
	}

	public virtual IEnumerator Giant_Coin_Landing()
	{
		State.spawner_script.StartCoroutine_Auto(State.spawner_script.Earthquake());

		State.sound_script.play_collision_sfx("giant_coin_landing");

		// Marking the coin here stops a second trigger entry from starting this landing again.
		touched_down = 1;

		yield return new UnityEngine.WaitForSeconds(.5f);

		State.sound_script.play_collision_sfx("many_coins_clanging");
	}
}
