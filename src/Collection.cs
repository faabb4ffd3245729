/*
 * Manages one trinket collection in a collections screen: it shows per-item counts, sells single
 * items for coins, and keeps a bonus tier equal to the smallest count held across all items,
 * capped at MAX_TIER. Start fills the type-specific pref key and messages and shows the stored
 * tier's icon. Clicking an item records it as the displayed index, which Sell_Trinket and
 * Selling_Will_Lock_Bonus then use. Every sale re-runs Update_Tier_Status, which saves the new
 * tier and asks State to reapply the matching bonus.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Collection : MonoBehaviour
{
	public int m_collection_index;
	/// <summary>
	/// Index of the item last matched by Clicked_Collectable; it selects both the count pref and
	/// the text mesh that selling changes.
	/// </summary>
	private int m_object_on_display_index;
	public int TRINKET_VALUE;
	public TextMesh[] A_COLLECTABLES_TEXT;
	public GameObject[] A_COLLECTABLE_OBJECTS;
	public string COLLECTION_TYPE;
	public string m_bonus_message;
	private string m_sell_message;
	public GameObject[] A_TRINKET_PREFABS;
	public float BEST_VISIBILITY_POS_Y;
	public GameObject OBJ_LOCK;
	private string m_bonus_pref_string;
	/// <summary>
	/// Highest tier stored; with this cap, tiers from Update_Tier_Status stay within 0 to 6 when
	/// used as texture indices.
	/// </summary>
	private int MAX_TIER = 6;

	public void Start()
	{
		// Must run before any tier update, because it sets m_bonus_pref_string, which
		// Update_Tier_Status writes to.
		Set_Messages();
		Switch_Tier_Icon(Get_Tier());
	}

	public IEnumerator Attach_Lock_Icon()
	{
		// The lock icon is reparented under this object only after a 0.1 second delay.
		yield return new WaitForSeconds(0.1f);
		OBJ_LOCK.transform.parent = transform;
	}

	public void Switch_Tier_Icon(int tier)
	{
		// The tier value picks the lock or tier texture directly, so the manager's array needs an
		// entry for each tier that can occur.
		OBJ_LOCK.renderer.material.mainTexture = State.collections_manager_script.TEXTURE_LOCK_AND_TIERS[tier];
	}

	public bool Update_Tier_Status()
	{
		int tier = Get_Tier();
		
		// Starts the minimum at item 0's count so the loop only has to compare the remaining
		// items.
		int new_tier = sTools.Get_Pref("collectable" + m_collection_index + "0", 0);
		for (int i = 1; i < A_COLLECTABLE_OBJECTS.Length; i++)
		{
			int num_of_trinkets = sTools.Get_Pref("collectable" + m_collection_index + i, 0);
			// Tier is the lowest count across all items; counts 3, 1 and 5 give tier 1, and counts
			// 7, 8 and 9 give 7, which is then capped to 6.
			if (num_of_trinkets < new_tier)
				new_tier = num_of_trinkets;
		}

		if (new_tier > MAX_TIER)
			new_tier = MAX_TIER;

		if (tier > new_tier)
		{
			// A drop plays a relock sound after half a second, while a raise is handed to the
			// manager's unlocking display; equal tiers change no icon.
			StartCoroutine(Drop_Tier(new_tier));
		}
		else if (new_tier > tier)
		{
			Raise_Tier(new_tier);
		}

		// The new tier is saved before the bonus is reapplied, even when it has not changed.
		PlayerPrefs.SetInt(m_bonus_pref_string, new_tier);
		Apply_Collection_Bonus(new_tier);
		
		return true;
	}

	public IEnumerator Drop_Tier(int new_tier)
	{
		yield return new WaitForSeconds(.5f);
		Switch_Tier_Icon(new_tier);
		State.sound_script.play_menu_sfx("collection_relocked");
	}

	public void Raise_Tier(int tier)
	{
		State.collections_manager_script.StartCoroutine(State.collections_manager_script.Unlocking_Display(m_collection_index, tier));
	}

	public void Sell_Trinket()
	{
		string pref_string = "collectable" + m_collection_index + m_object_on_display_index;
		int num_of_trinkets = sTools.Get_Pref(pref_string, 0);

		if (num_of_trinkets > 0)
		{
			State.sound_script.play_menu_sfx("sell");
			num_of_trinkets--;
			PlayerPrefs.SetInt(pref_string, num_of_trinkets);
			A_COLLECTABLES_TEXT[m_object_on_display_index].text = "x" + num_of_trinkets;
			// The coin award runs as a coroutine on the player script, so it keeps running apart
			// from this object.
			State.pan_player_script.StartCoroutine(State.pan_player_script.Add_Coin_To_Player(TRINKET_VALUE, true));
		}
		else
			State.sound_script.play_menu_sfx("cant_sell");

		// The tier is rechecked even when nothing was sold.
		Update_Tier_Status();
	}

	public void Unclick_Collectable()
	{
		Vector3 position = State.collections_manager_script.TRANS_SELECTION_BOX.position;
		// Moves the shared selection box 100 units below its current position.
		position.y = State.collections_manager_script.TRANS_SELECTION_BOX.position.y - 100;
		State.collections_manager_script.TRANS_SELECTION_BOX.position = position;
		A_COLLECTABLES_TEXT[m_object_on_display_index].renderer.material.color = Color.white;
	}

	public GameObject Clicked_Collectable(GameObject clicked_object)
	{
		int index = 0;
		
		for (; index < A_COLLECTABLE_OBJECTS.Length; index++)
		{
			// The matching index becomes the displayed index; if nothing matches, the previous
			// displayed index is kept.
			if(clicked_object == A_COLLECTABLE_OBJECTS[index])
			{
				m_object_on_display_index = index;
				break;
			}
		}

		if(State.collections_manager_script.TRANS_SELECTED_LOCK_BOX.gameObject.active == true)
			State.collections_manager_script.TRANS_SELECTED_LOCK_BOX.gameObject.active = false;

		A_COLLECTABLES_TEXT[m_object_on_display_index].renderer.material.color = Color.black;
		// A render queue of 3400 draws the highlighted count after materials in lower queues.
		A_COLLECTABLES_TEXT[m_object_on_display_index].renderer.material.renderQueue = 3400;
		State.collections_manager_script.TRANS_SELECTION_BOX.position = A_COLLECTABLES_TEXT[m_object_on_display_index].transform.position;
		State.collections_manager_script.TRANS_SELECTION_BOX.parent = State.collections_manager_script.transform;

		Vector3 localPosition = State.collections_manager_script.TRANS_SELECTION_BOX.localPosition;
		// Lifts the box 0.03 local units once it is under the manager's transform.
		localPosition.y = State.collections_manager_script.TRANS_SELECTION_BOX.localPosition.y + 0.03f;
		State.collections_manager_script.TRANS_SELECTION_BOX.localPosition = localPosition;
		State.collections_manager_script.Set_Sell_Display_Text(m_sell_message);

		// Uses the loop index, so the prefab order must match A_COLLECTABLE_OBJECTS.
		return A_TRINKET_PREFABS[index];
	}

	public bool Selling_Will_Lock_Bonus()
	{
		// Selling can only lock the bonus when the displayed item has exactly one copy left.
		if (!(sTools.Get_Pref("collectable" + m_collection_index + m_object_on_display_index, 0) == 1))
		{
			return false;
		}
		else
		{
			for (int counter = 0; counter < A_COLLECTABLE_OBJECTS.Length; counter++)
			{
				// Any item already at zero means the tier is already 0, so a sale changes nothing;
				// with counts 1, 2 and 4 and item 0 displayed, this returns true.
				if (sTools.Get_Pref("collectable" + m_collection_index + counter, 0) < 1)
				{
					return false;
				}
			}
			return true;
		}
	}

	public int Get_Tier()
	{
		if(COLLECTION_TYPE == "Ghosts")
		{
			// Each collection type reads its own stored tier key; a type that matches none of
			// these reads as tier 0.
			return sTools.Get_Pref("bears_cbonus", 0);
		}
		else if(COLLECTION_TYPE == "Witch's Possesions")
		{
			return sTools.Get_Pref("whistles_cbonus", 0);
		}
		else if(COLLECTION_TYPE == "Jack-o-lanterns")
		{
			return sTools.Get_Pref("dice_cbonus", 0);
		}
		else if(COLLECTION_TYPE == "Monsters")
		{
			return sTools.Get_Pref("gems_cbonus", 0);
		}
		else if(COLLECTION_TYPE == "Eyeballs")
		{
			return sTools.Get_Pref("hearts_cbonus", 0);
		}
		else if(COLLECTION_TYPE == "Candy")
		{
			return sTools.Get_Pref("yoyos_cbonus", 0);
		}
		else if(COLLECTION_TYPE == "Vampire Teeth")
		{
			return sTools.Get_Pref("teeth_cbonus", 0);
		}
		else if(COLLECTION_TYPE == "Zombies in Costumes")
		{
			return sTools.Get_Pref("zombies_cbonus", 0);
		}
		return 0;
	}

	/// <summary>
	/// completed_value is not read; each branch calls a State setter chosen by collection type.
	/// </summary>
	public void Apply_Collection_Bonus(int completed_value)
	{
		if(COLLECTION_TYPE == "Ghosts")
		{
			State.Set_Coin_Regeneration_Index();
		}
		else if(COLLECTION_TYPE == "Witch's Possesions")
		{
			State.Set_Current_Chance_To_Save_Index();
		}
		else if(COLLECTION_TYPE == "Jack-o-lanterns")
		{
			State.Set_Current_Barrier_Duration_Index();
		}
		else if(COLLECTION_TYPE == "Monsters")
		{
			State.Set_Current_Special_Coin_Value_Index();
		}
		else if(COLLECTION_TYPE == "Eyeballs")
		{
			State.Set_Current_Drop_Frequency_Index();
		}
		else if(COLLECTION_TYPE == "Candy")
		{
            State.Set_Current_Coin_Regeneration_Index();
        }
		else if(COLLECTION_TYPE == "Vampire Teeth")
		{
			State.Set_Current_XP_Bonus_Value();
		}
		else if(COLLECTION_TYPE == "Zombies in Costumes")
		{
			State.Set_Current_Coin_Shower_Index();
		}
	}

	public void Set_Messages()
	{
		if(COLLECTION_TYPE == "Ghosts")
		{
			m_bonus_pref_string = "bears_cbonus";
			m_bonus_message = "Coins regenerate faster.\nHigher tiers give even faster\nregeneration.";
			// The sell message takes TRINKET_VALUE as it is when Start runs.
			m_sell_message = "Sell 1 Ghost for " + TRINKET_VALUE + " Coins.";
		}
		else if(COLLECTION_TYPE == "Witch's Possesions")
		{
			m_bonus_pref_string = "whistles_cbonus";
			m_bonus_message = "You get the Prizes that fall off\nthe sides.  Higher tiers give a\nchance to save Special Coins too!";
			m_sell_message = "Sell 1 Witch's Item for " + TRINKET_VALUE + " Coins.";
		}
		else if(COLLECTION_TYPE == "Jack-o-lanterns")
		{
			m_bonus_pref_string = "dice_cbonus";
			m_bonus_message = "Tombstone Walls stay up longer.\nHigher tiers make Tombstone Walls\nstay up even longer.";
			m_sell_message = "Sell 1 Jack-o-lantern for " + TRINKET_VALUE + " Coins.";
		}
		else if(COLLECTION_TYPE == "Monsters")
		{
			m_bonus_pref_string = "gems_cbonus";
			m_bonus_message = "Get extra Coins whenever\na Special Coin drops.  Higher tiers\ngive even more Coins.";
			m_sell_message = "Sell 1 Monster for " + TRINKET_VALUE + " Coins.";
		}
		else if(COLLECTION_TYPE == "Eyeballs")
		{
			m_bonus_pref_string = "hearts_cbonus";
			m_bonus_message = "Special Coins and Prizes appear\nmore often.  Higher tiers make\nthem appear even more often.";
			m_sell_message = "Sell 1 Eyeball for " + TRINKET_VALUE + " Coins.";
		}
		else if(COLLECTION_TYPE == "Candy")
		{
			m_bonus_pref_string = "yoyos_cbonus";
			m_bonus_message = "Increase Coin regeneration\nlimit.  Higher tiers increase the\nlimit even more.";
			m_sell_message = "Sell 1 Candy for " + TRINKET_VALUE + " Coins.";
		}	
		else if(COLLECTION_TYPE == "Vampire Teeth")
		{
			m_bonus_pref_string = "teeth_cbonus";
			m_bonus_message = "Special Coins and Prizes\ngive more XP.";
			m_sell_message = "Sell 1 Vampire Teeth for " + TRINKET_VALUE + " Coins.";
		}
		else if(COLLECTION_TYPE == "Zombies in Costumes")
		{
			m_bonus_pref_string = "zombies_cbonus";
			m_bonus_message = "Increase Coin Shower Coins.\nHigher tiers will increase the\nCoins even more.";
			m_sell_message = "Sell 1 Zombie for " + TRINKET_VALUE + " Coins.";
		}
	}
}
