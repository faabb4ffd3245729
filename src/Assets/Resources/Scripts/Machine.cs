/*
 * Exposes one inspector-assigned transform for other code; no behaviour.
 */
using UnityEngine;

public class Machine : MonoBehaviour
{
    public Transform TRANS_COIN_SPAWN;
}
