/*
 * Pays out server-reported cross-promotion points as coins, keeping a running total in PlayerPrefs
 * so that points already credited are skipped.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CrossPromo : MonoBehaviour {

	public void Add_Free_Coins_To_Player(int total_cp_points_on_server){
	   
		if ( total_cp_points_on_server < 1) return;
		
		int pref_cp_points_rec = Mathf.Max(PlayerPrefs.GetInt("cp_points_rec", 0), 0);
		
		// The server value is treated as a cumulative total: 50 on the server with 30 recorded
		// pays out 20.
		int cp_points = total_cp_points_on_server - pref_cp_points_rec;
		
		if ( cp_points < 1 ) return;
		
		State.IAP_script.Apply_Purchase("+"+cp_points+" Coins!", cp_points);
		
		PlayerPrefs.SetInt("cp_points_rec", cp_points + pref_cp_points_rec);
	}

	public void start_cross_promo(){
		TapjoyAndroid.showOffers();
	}
}
