/*
 * Holds two scene GameObject references, assigned in the Inspector, and has no behaviour.
 */
using UnityEngine;

public class DayRewardItem : MonoBehaviour
{
    public GameObject s_IsReceived;
    public GameObject effect;

}
