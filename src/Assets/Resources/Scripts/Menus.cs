/*
 * Runs the menu screen: it picks a game speed from the device generation, rotates advertisement
 * textures, regenerates coins over time and turns touches into button presses. Screens are
 * switched by sliding TRANS_MENUS along x: 0 for the game, COLLECTIONS_ACTIVE_LOC_X for
 * collections, and 15 for Ask_To_Restore and the Android back key. Touch input follows a down,
 * drag and up cycle: the object hit on touch-down is remembered, and only a release over that same
 * object calls Button_Up. Purchase buttons darken on press and return to white on cancel, but only
 * while the purchase script allows a purchase.
 */
using UnityEngine;
using System.Collections;

public class Menus : MonoBehaviour
{
    public GameObject OBJ_AD_SPACE;
    public Material MAT_AD_MATERIAL;
    public Texture[] AD_TEXTURES;
    /// <summary>
    /// Indexed together with AD_TEXTURES through m_ad_url_index, so the link at an index belongs to
    /// the texture at the same index.
    /// </summary>
    string[] AD_URLS = 
    {
        "https://market.android.com/details?id=com.sampleworks.CoinDozer",
        "https://market.android.com/details?id=com.sampleworks.CookieDozer",
        "https://market.android.com/details?id=com.dalratec.CoinDozerSeasons",
        "https://market.android.com/details?id=com.dalratec.PrizeClaw"
    };
    int m_ad_url_index = 0;
    public GameObject CHEAT_BUTTON;

    //Gui
    public GameObject OBJ_B_FREE_COINS;
    public GameObject OBJ_B_IAP_OPEN_SHOP;
    public GameObject OBJ_B_IAP_GET_50_COINS;
    public GameObject OBJ_B_IAP_GET_300_COINS;
    public GameObject OBJ_B_IAP_GET_750_COINS;
    public GameObject OBJ_B_IAP_GET_2000_COINS;
    public GameObject OBJ_B_IAP_BACK;
    public GameObject OBJ_B_PRIZES;
    public GameObject OBJ_B_BACK_TO_GAME;
    public Transform TRANS_CAMERA;
    public Transform TRANS_MENUS;
    public GameObject OBJ_B_QUIT_YES;
    public GameObject OBJ_B_QUIT_NO;
    public Transform QUIT_SCREEN;
    float COLLECTIONS_ACTIVE_LOC_X = -5;

    /// <summary>
    /// Set by Button_Cancel and cleared by Button_Down, so dragging off a pressed button cancels it
    /// once and dragging back onto it presses it again.
    /// </summary>
    bool m_original_button_cancelled = false;
    GameObject m_down_button;

    public Renderer RENDERER_GARGOYLE_1;
    public Renderer RENDERER_GARGOYLE_2;

    string[] OSs_BELOW_MINIMUM_ADMOB = { "3.0", "3.1", "3.1.1", "3.1.2" };

    public void Awake()
    {
        // In the editor the coin pref is seeded the same way the loading scene does it, 100 for
        // the full version and 50 otherwise.
        State.testing_in_editor = SystemInfo.deviceUniqueIdentifier == "UnityEditor";
        if (State.testing_in_editor)
        {
            int starting_coins = 50;
            if (State.full_version == 1)
                starting_coins = 100;
            if (!PlayerPrefs.HasKey("total_coins"))
                PlayerPrefs.SetInt("total_coins", starting_coins);
            State.player_coins = sTools.Get_Pref("total_coins", starting_coins);
        }

        State.Set_All_Bonus_Indexes();
        State.menus_script = this;
        State.device_generation = sTools.Get_Device_Generation();
        // Generation 1 runs at 0.625 of real time, generation 2 at 0.75 and any other value at
        // 0.9; timeScale is set from this right away.
        if (State.device_generation == 1)
            State.unpaused_game_speed = 0.625f;
        else if (State.device_generation == 2)
            State.unpaused_game_speed = 0.75f;
        else
            State.unpaused_game_speed = 0.9f;
        Time.timeScale = State.unpaused_game_speed;
    }

    public void Start()
    {
        // Only generations 3 and 4 get a fixed physics step; others keep the existing one.
        if (State.device_generation == 3)
            Time.fixedDeltaTime = 0.026f;//Actually *slower* than default
        else if (State.device_generation == 4)
            Time.fixedDeltaTime = 0.022f;//Actually *slower* than default
        //Tried declaring timestep in Project EditorSettings (Time.fixedDeltaTime = 0.018f;), to some weird results
        if (!State.testing_in_editor)
        {
            // A random starting ad is chosen, and Next_Ad then steps through the rest.
            m_ad_url_index = Random.Range(0, AD_TEXTURES.Length);
            MAT_AD_MATERIAL.mainTexture = AD_TEXTURES[m_ad_url_index];
            StartCoroutine(Next_Ad());
        }

        MAT_AD_MATERIAL.renderQueue = 13000;

        StartCoroutine(Offline_Multasking_Coin_Regeneration());
    }

    public IEnumerator Next_Ad()
    {
        while (true)
        {
            // Every 70 s the index moves on and wraps to 0 after the last texture; with four
            // textures starting at 2, the order is 3, 0, 1, 2.
            yield return new WaitForSeconds(70);
            m_ad_url_index++;
            if (m_ad_url_index >= AD_TEXTURES.Length)
                m_ad_url_index = 0;
            MAT_AD_MATERIAL.mainTexture = AD_TEXTURES[m_ad_url_index];
            MAT_AD_MATERIAL.renderQueue = 13000;
        }
    }

    public void Set_Position_To_Collections_Active()
    {
        TRANS_MENUS.position = new Vector3(COLLECTIONS_ACTIVE_LOC_X,
                                           TRANS_MENUS.position.y,
                                           TRANS_MENUS.position.z);
    }

    public void OnApplicationPause(bool pausing)
    {

    }

    //This is only started when the game first opens, i've kept it in the menus script, because the IAN object is in there,
    //but this is meant for when the player starts playing after a good long absense (hence not in Menu_Script, it will
    //mostly be started when play later on)
    public IEnumerator Offline_Multasking_Coin_Regeneration()
    {
        for (; ; )
        {
            yield return new WaitForSeconds(1);
            float minutes_passed = State.time_script.Get_Minutes_Passed();
            // Minutes passed are divided by the minutes per coin for the current bonus level and
            // truncated; 7.5 minutes at 3 minutes per coin gives 2 coins.
            int coins_gained = (int)(minutes_passed / State.bonus_offline_minutes_per_coin[State.coin_regen_bonus_index]);
            int regen_limit = State.Get_Coin_Regen_Limit();
            bool already_at_regen_lmit = State.player_coins >= regen_limit;
            // The gain is capped at the regen limit: with a limit of 100 and 95 coins, a gain of
            // 10 adds only 5, and at or above the limit nothing is added.
            if (coins_gained > 0 && State.player_coins < regen_limit)
                if ((State.player_coins + coins_gained) > regen_limit)
                    State.pan_player_script.StartCoroutine(State.pan_player_script.Add_Coin_To_Player(regen_limit - State.player_coins, 
                                                           true));
                else
                    State.pan_player_script.StartCoroutine(State.pan_player_script.Add_Coin_To_Player(coins_gained, true));
            // Shown for any positive gain, even when nothing was added, with the flag telling the
            // welcome screen the player was already at the limit.
            if (coins_gained > 0)
                State.welcome_screen_script.Show_Welcome_Screen(coins_gained, already_at_regen_lmit);
        }
    }
    public void Ask_To_Restore()
    {
        TRANS_MENUS.position = new Vector3(15, TRANS_MENUS.position.y, TRANS_MENUS.position.z);
        // Marks that a reply to the restore prompt is pending, for code that reads State.
        State.awaiting_ask_to_restore_response = true;        
    }

    public void Update()
    {
        // The game script's tap handling runs each frame before menu input is read.
        State.game_script.Game_Script_Tapping();
        //----------- Is Scene touched? -----------//
        if (InputTools.Get_Touch_Count() > 0)
        {
            // With the mouse, a default Touch is passed and InputTools reads the mouse instead.
            Touch touch = new Touch();
            if (!InputTools.is_using_mouse)
                touch = Input.GetTouch(0);
            // On touch-down the remembered button is reset, so a press that hits nothing leaves no
            // stale button for the release to match.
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
                // A release over a different object cancels the pressed one; a release over
                // nothing calls neither method.
                if (InputTools.Raycast_Hit_Something(touch))
                {
                    if (InputTools.hit_object == m_down_button)
                        Button_Up(InputTools.hit_object);
                    else
                        Button_Cancel(m_down_button);
                }
            }
            else
            {
                if (InputTools.Raycast_Hit_Something(touch))
                {
                    // During a drag, leaving the pressed object cancels it only once, and
                    // returning to it re-presses it.
                    if (InputTools.hit_object != m_down_button)
                    {
                        if (!m_original_button_cancelled)
                            Button_Cancel(m_down_button);
                    }
                    else if (m_original_button_cancelled)
                        Button_Down(InputTools.hit_object);
                }
            }
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            //---------------- Escape? --------------//
            if (Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu))
            {
               // Holding back or menu on Android slides the menus to x 15 each frame the key is
               // down.
               TRANS_MENUS.position = new Vector3(15, TRANS_MENUS.position.y, TRANS_MENUS.position.z);
            }
        }        
    }

    public void Button_Down(GameObject touched_object)
    {
        m_original_button_cancelled = false;
        // Only the four purchase buttons respond to a press, darkening only while no purchase is
        // in flight.
        if (touched_object == OBJ_B_IAP_GET_50_COINS)
        {
            if (State.IAP_script.Can_Press_Purchase_Button())
                touched_object.renderer.material.color = Color.black;
        }
        else if (touched_object == OBJ_B_IAP_GET_300_COINS)
        {
            if (State.IAP_script.Can_Press_Purchase_Button())
                touched_object.renderer.material.color = Color.black;
        }
        else if (touched_object == OBJ_B_IAP_GET_750_COINS)
        {
            if (State.IAP_script.Can_Press_Purchase_Button())
                touched_object.renderer.material.color = Color.black;
        }
        else if (touched_object == OBJ_B_IAP_GET_2000_COINS)
        {
            if (State.IAP_script.Can_Press_Purchase_Button())
                touched_object.renderer.material.color = Color.black;
        } 
    }

    public void Button_Up(GameObject touched_object)
    {
        // Button_Cancel runs first to restore the colour and mark the press as ended, even when
        // paused input is then ignored.
        Button_Cancel(touched_object);
        if (State.paused)
            return;
        if (touched_object == OBJ_B_PRIZES)
        {
            // The collections manager is enabled only while its screen is shown and disabled again
            // when returning to the game.
            State.collections_manager_script.enabled = true;
            State.collections_manager_script.Set_Collectable_Counts_Display();
            Set_Position_To_Collections_Active();
        }
        else if (touched_object == OBJ_B_BACK_TO_GAME)
        {
            State.collections_manager_script.enabled = false;
            TRANS_MENUS.position = new Vector3(0, TRANS_MENUS.position.y, TRANS_MENUS.position.z);
        }
        else if(touched_object == OBJ_AD_SPACE)
        {
            // Opens the link that matches the texture currently on the ad material.
            Application.OpenURL(AD_URLS[m_ad_url_index]);
        }
        else if (touched_object == OBJ_B_FREE_COINS)
        {
            TapjoyAndroid.showOffers();
        }
        else if (touched_object == OBJ_B_IAP_BACK)
        {
            TRANS_MENUS.position = new Vector3(0, TRANS_MENUS.position.y, TRANS_MENUS.position.z);
        }
        else if (touched_object == OBJ_B_QUIT_YES)
        {
            Application.Quit();
        }
        else if (touched_object == OBJ_B_QUIT_NO)
        {
            TRANS_MENUS.position = new Vector3(0, TRANS_MENUS.position.y, TRANS_MENUS.position.z);
        }
        else if (touched_object == CHEAT_BUTTON)
        {
        }
    }

    public void Button_Cancel(GameObject touched_object)
    {
        m_original_button_cancelled = true;
        // During a purchase the button keeps its colour, matching Button_Down, which does not
        // darken it then.
        if (touched_object == OBJ_B_IAP_GET_50_COINS)
        {
            if (State.IAP_script.Can_Press_Purchase_Button())
                touched_object.renderer.material.color = Color.white;
        }
        else if (touched_object == OBJ_B_IAP_GET_300_COINS)
        {
            if (State.IAP_script.Can_Press_Purchase_Button())
                touched_object.renderer.material.color = Color.white;
        }
        else if (touched_object == OBJ_B_IAP_GET_750_COINS)
        {
            if (State.IAP_script.Can_Press_Purchase_Button())
                touched_object.renderer.material.color = Color.white;
        }
        else if (touched_object == OBJ_B_IAP_GET_2000_COINS)
        {
            if (State.IAP_script.Can_Press_Purchase_Button())
                touched_object.renderer.material.color = Color.white;
        }
    }
}
