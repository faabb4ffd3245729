using UnityEngine;

[System.Serializable]
public class sTools:MonoBehaviour{
	public static int Get_Pref(string key,int default_value){
		if(!PlayerPrefs.HasKey(key))return default_value;
		return PlayerPrefs.GetInt(key);
	}
	
	public static float Get_Pref(string key,float default_value){
		if(!PlayerPrefs.HasKey(key))return default_value;
		return PlayerPrefs.GetFloat(key);
	}
	
	public static string Get_Pref(string key,string default_value){
		if(!PlayerPrefs.HasKey(key))return default_value;
		return PlayerPrefs.GetString(key);
	}
	
	public static int Get_Next_Cycle_Pref(string key,int total_values){
		int current_value=Get_Pref ( key, 0);
		// Wraps into 0..total_values-1. A missing key counts as 0, so the first call returns 1. A
		// total_values of zero throws.
		int new_value=(current_value+1) % total_values;
		PlayerPrefs.SetInt(key,new_value);
		return new_value;
	}
	
	static public int Increment_Pref(string key,int increment){
		int value=Get_Pref(key,0)+increment;
		PlayerPrefs.SetInt(key,value);
		return value;
	}
	
	public static string Add_Commas_To_Number(int amount){
		string old = amount.ToString();
		int old_length =old.Length;
		// j counts commas already inserted, so each cut moves one further left: 1234567 gives
		// "1,234,567".
		for (int i=3,j=0; old_length>i; i+=3,j++){
			int new_point = i+j;
			old = old.Substring(0,old.Length-new_point) + "," + old.Substring(old.Length-new_point,new_point);
		}
		return old;
	}
	
	//in my opinion this is ridiculous. wtf. how there's no built in way to do this is unreal.
	public static string Truncate_Number_Two_Digits(float amount){
		// Written as a negated >= so NaN also lands in the error branch.
		if(!(amount >= 0)){
			Debug.Log("HEY MAN NEGATIVE NUMBERS NOT SETUP YET");
			return "ERROR";
		}
		// The cast truncates, not rounds: 3.456 gives 345, then "3.45"; 0.05 gives ".05".
		float z = amount * 100;

		int new_value = (int) z;
		string numberstring = new_value.ToString();
	
		if(new_value< 100){
			if(new_value <10){
				return ".0" + numberstring;
			}else{
				return("." + numberstring);
			}
		}else{
			return(numberstring.Substring(0,numberstring.Length-2) + "." + numberstring.Substring(numberstring.Length-2,2));
		}
	}
	
	//node there's no actual way to get the device generation. 
	//see http://answers.unity3d.com/questions/20433/how-to-get-the-iphone-version-or-generation-by-scr.html
	//according to this, it's deprecated, and what do we have to do?
	//parse text!!!?? WTF UNITY.
	public static int Get_Device_Generation(){
		iPhoneGeneration generation = iPhoneSettings.generation;//get the generation here (not the cleanest)

		if(generation == iPhoneGeneration.iPhone || generation == iPhoneGeneration.iPhone3G || generation == iPhoneGeneration.iPodTouch1Gen){
			return 1;
		}else if(generation == iPhoneGeneration.iPodTouch2Gen){
			return 2;
		}else if(((generation.ToString() == "Unknown" || generation == iPhoneGeneration.iPad1Gen) || generation == iPhoneGeneration.iPhone4)){
			return 4;
		}else{
			return 3;
		}
	}

	public static int Get_Num_Generations(){
		return 4;
	}
}
