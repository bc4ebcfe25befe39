/*
 * Calls WinSpot on the assigned WinLoseOrBEAM when an object tagged Player enters this trigger.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
    public WinLoseOrBEAM winloseOrBeam;
    void OnTriggerEnter2D(Collider2D other) //Win condition met
    {
        if(other.tag=="Player")
        {
            Debug.Log("End Reached!");
            winloseOrBeam.WinSpot();
        }
    }
}
