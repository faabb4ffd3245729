using UnityEngine;

//XP and levels. The total XP is kept in the "total_xp" pref.
//Every level takes 100 XP: level = 1 + total_xp / 100.
//Every level above the first adds 1 Coin to the Coin Regeneration Limit.
//A gold coin gives 1 XP, a silver coin 2, any other special coin 5, a prize 10.
[System.Serializable]
public class Progression : MonoBehaviour {

	public static int current_level = 1;
	public static int extra_limit_increase;

	//XP coins can appear from these levels on
	public static int min_level_15_xp_coin = 15;
	public static int min_level_30_xp_coin = 30;
	public static int min_level_50_xp_coin = 50;

	public static int basic_coin_xp = 1;
	public static int silver_coin_xp = 2;
	public static int special_non_silver_coin_xp = 5;
	public static int prize_coin_xp = 10;

	static int XP_PER_LEVEL = 100;

	public void Awake () {
		State.progression_script = this;
	}

	public static void Set_Progression () {
		current_level = 1 + sTools.Get_Pref("total_xp", 0) / XP_PER_LEVEL;
		extra_limit_increase = current_level - 1;
	}

	public void Add_XP (int xp) {
		sTools.Increment_Pref("total_xp", xp);
		Set_Progression();
	}
}
