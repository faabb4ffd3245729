/*
 * Runs the startup scene: it turns off screen autorotation, detects a first launch by a missing
 * saved coin total, seeds the starting coins and a beginner layout, then loads the Main scene.
 * Short waits between steps let the loading text grow one dot at a time.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {

    public TextMesh TEXT_LOADING;

    public void Awake()
    {
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = false;
    }

    public IEnumerator Start()
    {
        // In the editor all saved prefs are wiped, so every editor run takes the first-launch path
        // below.
        State.testing_in_editor = SystemInfo.deviceUniqueIdentifier == "UnityEditor";
        if (State.testing_in_editor)
            PlayerPrefs.DeleteAll();
        TEXT_LOADING.text = "Loading.";
        yield return new WaitForSeconds(0.1f);

        State.testing_in_editor = SystemInfo.deviceUniqueIdentifier == "UnityEditor";

        yield return new WaitForSeconds(0.1f);
        int starting_coins = 50;
        if (State.full_version == 1)
            starting_coins = 100;
        // First launch depends on the total_coins key alone; writing it here means the next launch
        // skips this setup.
        if (!PlayerPrefs.HasKey("total_coins"))
        {
            State.is_new_player = true;
            PlayerPrefs.SetInt("total_coins", starting_coins);
            First_Time_Playing_Setup();
        }
        State.player_coins = sTools.Get_Pref("total_coins", starting_coins);
		TEXT_LOADING.text += ".";
        yield return new WaitForSeconds(0.1f);
		TEXT_LOADING.text += ".";
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Main");
    }

    //This initial startup sets up a beginner's loadout if it doesn't have it's own saved loadout to return to
    public void First_Time_Playing_Setup()
    {
        //----------- Setup Standard Arrows ----------//
        PlayerPrefs.SetInt("trinks_saved",1);
        // Keys are built by appending an index, so entry 0 uses "s_trink_set0" and similar;
        // trinks_saved records one entry written.
        PlayerPrefs.SetInt("s_trink_set" + 0, 0);
        PlayerPrefs.SetInt("s_trink_member" + 0, 1);
        PlayerPrefs.SetFloat("s_trink_pos_x" + 0, 0.4405601f);
        PlayerPrefs.SetFloat("s_trink_pos_y" + 0, 0.3371064f);
        PlayerPrefs.SetFloat("s_trink_pos_z" + 0, -1.421841f);
        PlayerPrefs.SetFloat("s_trink_angle_x" + 0, 0);
        PlayerPrefs.SetFloat("s_trink_angle_y" + 0, 200);
        PlayerPrefs.SetFloat("s_trink_angle_z" + 0, 0);
        //-------- Setup Special Arrows -------//
        PlayerPrefs.SetInt("sp_coins_saved", 3);
        //special coins
        PlayerPrefs.SetInt("s_sp_coin_type0", 4);
        // Three special coins are written at indexes 0 to 2, matching the count of 3 above, each
        // with a type and x and z positions.
        PlayerPrefs.SetFloat("s_sp_coin_x0", -0.1732925f);
        PlayerPrefs.SetFloat("s_sp_coin_z0", -1.738722f);
        PlayerPrefs.SetInt("s_sp_coin_type1", 2);
        PlayerPrefs.SetFloat("s_sp_coin_x1", -0.3827879f);
        PlayerPrefs.SetFloat("s_sp_coin_z1", -1.062207f);
        PlayerPrefs.SetInt("s_sp_coin_type2", 1);
        PlayerPrefs.SetFloat("s_sp_coin_x2", 0.4126971f);
        PlayerPrefs.SetFloat("s_sp_coin_z2", -0.4546311f);
    }
}
