// Stand-in for the Tapjoy offer-wall service (an ad service, not rebuilt). Opening the wall prints a
// line; then, as the service's callback does, it reports the tally of points earned on the offer
// server to CrossPromoManager. Nothing earns points here: only a test's own call sets the tally.
using UnityEngine;

public static class TapjoyAndroid
{
    public static int points_on_server;

    public static void showOffers()
    {
        Debug.Log("tapjoy: offer wall opened");
        GameObject receiver = GameObject.Find("CrossPromoManager");
        if (receiver) receiver.SendMessage("Add_Free_Coins_To_Player", points_on_server);
        else Debug.LogWarning("tapjoy: no CrossPromoManager to report to");
    }
}
