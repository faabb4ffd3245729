/*
 * Tracks whether a coin purchase is in progress and shows its on-screen feedback.
 * Communicating_With_iTunes clears m_allow_purchase_button_press and animates a waiting message
 * until Purchase_Complete or Purchase_Failed sets the flag back. Menus reads the flag through
 * Can_Press_Purchase_Button. A completed purchase is matched by product identifier to a coin
 * amount, and Apply_Purchase credits it with a sound and a timed banner.
 */
using UnityEngine;
using System.Collections;

public class InAppPurchasing : MonoBehaviour
{
    public GameObject OBJ_T_COMMUNICATING;
    public TextMesh TEXT_COMMUNICATING;
    public GameObject OBJ_T_BOUGHT_COINS_MESSAGE;
    public TextMesh TEXT_BOUGHT_COINS_MESSAGE;

    /// <summary>
    /// False while a purchase is in flight; it ends the waiting animation and gates the purchase
    /// buttons in Menus.
    /// </summary>
    bool m_allow_purchase_button_press = true;
    float m_bought_coins_message_start_time;
    /// <summary>
    /// Starts at -10 so the 2 second duplicate check cannot trip near startup, when
    /// realtimeSinceStartup is close to 0 (0 - -10 = 10).
    /// </summary>
    float m_time_since_last_successful_purchase = -10;

    //--------------- Product Identifiers --------------//
    static public string IAP_50_Coins_Free = "com.melbelor.CoinDozerHalloween2010.Plus50Coins";
    static public string IAP_300_Coins_Free = "com.melbelor.CoinDozerHalloween2010.Plus300Coins";
    static public string IAP_750_Coins_Free = "com.melbelor.CoinDozerHalloween2010.Plus750Coins";
    static public string IAP_2000_Coins_Free = "com.melbelor.CoinDozerHalloween2010.Plus2000Coins";

    public void Awake()
    {
        State.IAP_script = this;
    }

    public bool Can_Press_Purchase_Button()
    {
        return m_allow_purchase_button_press;
    }

    public IEnumerator Communicating_With_iTunes()
    {
        m_allow_purchase_button_press = false;
        OBJ_T_COMMUNICATING.active = true;
        TEXT_COMMUNICATING.text = "Communicating with iTunes";
        yield return new WaitForSeconds(0.2f);
        int yield_count = 0;
        // Each pass adds a dot, and the sixth pass resets the text, so it cycles through zero to
        // five dots, one step every 0.2 s.
        while (!m_allow_purchase_button_press)
        {
            yield_count++;
            TEXT_COMMUNICATING.text += ".";
            if (yield_count > 5)
            {
                yield_count = 0;
                TEXT_COMMUNICATING.text = "Communicating with iTunes";     
            }
            yield return new WaitForSeconds(0.2f);
        }
        OBJ_T_COMMUNICATING.active = false;
    }

    public void Purchase_Complete(string purchase)
    {
        // A report within 2 s of a credited purchase returns here, before the button flag is set
        // back.
        if ((Time.realtimeSinceStartup - m_time_since_last_successful_purchase) < 2)//2 second cooldown, resolves weird double purchase
        {
            return;
        }
        if (purchase == IAP_50_Coins_Free)
            Apply_Purchase("+50 Coins!", 50);
        else if (purchase == IAP_300_Coins_Free)
            Apply_Purchase("+300 Coins!", 300);
        else if (purchase == IAP_750_Coins_Free)
            Apply_Purchase("+750 Coins!", 750);
        else if (purchase == IAP_2000_Coins_Free)
            Apply_Purchase("+2000 Coins!", 2000);
        // Reached for any identifier, matched or not.
        m_allow_purchase_button_press = true;
    }

    public void Apply_Purchase(string message_to_player, int number_of_coins)
    {
        StartCoroutine(Bought_Coins_Message(message_to_player));
        m_time_since_last_successful_purchase = Time.realtimeSinceStartup;
        State.pan_player_script.StartCoroutine(State.pan_player_script.Add_Coin_To_Player(number_of_coins, true));
        State.sound_script.play_menu_sfx("sell");
    }

    public IEnumerator Bought_Coins_Message(string message)
    {
        //----------- Display Coin Count or Bought Coin Message? ------------//
        bool bought_coins_message_showing = true;
        // Stamped before the active check, so a new banner extends one already shown: with banners
        // at t=0 and t=3, the first coroutine hides between t=8 and t=9, as it checks once a
        // second.
        m_bought_coins_message_start_time = Time.realtimeSinceStartup;
        //------ Change Display to Bought Coins Message? ------//        
        if (OBJ_T_BOUGHT_COINS_MESSAGE.active == bought_coins_message_showing)//another bought_coins_message already active
        {
            TEXT_BOUGHT_COINS_MESSAGE.text = message;//just change new message
            yield break;
        }
        OBJ_T_BOUGHT_COINS_MESSAGE.active = true;//display new message
        TEXT_BOUGHT_COINS_MESSAGE.text = message;
        //------ Wait for 5 seconds ------//
        while ((Time.realtimeSinceStartup - m_bought_coins_message_start_time) < 5)
            yield return new WaitForSeconds(1);
        //------- Change Display back to Coin Counter? ------//
        TEXT_BOUGHT_COINS_MESSAGE.text = string.Empty;
        OBJ_T_BOUGHT_COINS_MESSAGE.active = false;
    }

    public IEnumerator Purchase_Failed()
    {
        yield return new WaitForSeconds(0.5f);
        OBJ_T_COMMUNICATING.active = true;
        if (Application.internetReachability != NetworkReachability.NotReachable)
            TEXT_COMMUNICATING.text = "Purchase Cancelled";
        else
            TEXT_COMMUNICATING.text = "Internet Connection Required.";
        // Setting the flag ends the waiting loop, which hides the message object; the next lines
        // show it again for one more second.
        m_allow_purchase_button_press = true;
        yield return new WaitForSeconds(1);
        OBJ_T_COMMUNICATING.active = true;
        yield return new WaitForSeconds(1);
        OBJ_T_COMMUNICATING.active = false;
    }
}
