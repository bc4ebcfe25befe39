/*
 * Applies pickups that the player's trigger touches. An object whose layer is in the powerups mask
 * switches ChargeBlast flags according to its tag, and most cases then copy the changed flags onto
 * every active hydra head's ChargeBlast, so the heads fire the same way as the body. The hydra tag
 * instead wakes one inactive head and seeds it with the current flags. The giant tag also grows
 * this object and doubles playerRb's mass. Unless dontDestroy is set, the pickup object is
 * destroyed afterwards, so each pickup applies once.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Powerups : MonoBehaviour
{
    public ChargeBlast chargeblast;
    public LayerMask powerups;
    /// <summary>
    /// Entries may be null, and every loop skips them; active heads receive mode changes, and
    /// inactive ones are candidates for the next hydra pickup.
    /// </summary>
    public GameObject[] hydraHeads; //used to determine if one of the hydra heads is active
    

    ChargeBlast activeHydraChargeBlast; //used for communication between main mode and hydra head
    public bool dontDestroy;
    /// <summary>
    /// Current scale factor for this object; each giant pickup adds 0.5 to both axes.
    /// </summary>
    public Vector2 multiplier = new Vector2(0.5f,0.5f);


    public Rigidbody2D playerRb;
    void OnTriggerEnter2D(Collider2D other) //adjust modes and augments when picking one up
    {
        // OR-ing the layer's bit into the mask leaves it unchanged only when that bit is already
        // set, so only layers in powerups pass; for example, layer 8 passes only if bit 256 is in
        // the mask.
        if(powerups == (powerups | (1<<other.gameObject.layer)))
        {
            // Every pickup unlocks alt fire first; the default case turns it back off for any tag
            // not listed.
            chargeblast.altFireUnlocked = true;
            switch(other.gameObject.tag)
            {
                case "hydra":
                    chargeblast.hydraMode = true;
                    

                    // Picks the first inactive head in array order that has a ChargeBlast among
                    // its children; heads without one are skipped and stay inactive. If every head
                    // is already active, only hydraMode changes.
                    foreach(var head in hydraHeads)
                    {
                        if(head != null && !head.activeSelf)
                        {
                            var hydraChargeBlast = head.GetComponentInChildren<ChargeBlast>();
                            if (hydraChargeBlast != null)
                            {

                                hydraChargeBlast.altFireUnlocked = chargeblast.altFireUnlocked;
                                hydraChargeBlast.hydraMode = chargeblast.hydraMode;
                                hydraChargeBlast.reverseRecoilMode = chargeblast.reverseRecoilMode;
                                hydraChargeBlast.blackHoleMode = chargeblast.blackHoleMode;
                                hydraChargeBlast.BEAMMode = chargeblast.BEAMMode;
                                hydraChargeBlast.pulseMode = chargeblast.pulseMode;
                                // Flags are copied before the head is switched on, so it starts
                                // with the body's modes and alt-fire state.
                                head.SetActive(true);
                                activeHydraChargeBlast = hydraChargeBlast; //save a reference of the active head's charge blast script
                                break; //only ever 1 at a time
                             }
                        }
                    }
                    break;


                case "recoil":
                    // Recoil, blackhole and pulse are mutually exclusive: each pickup sets its own
                    // flag, clears the other two, then mirrors all three onto active heads.
                    chargeblast.reverseRecoilMode = true;
                    chargeblast.blackHoleMode = false;
                    chargeblast.pulseMode = false;
                    foreach (var head in hydraHeads)
                    {

                        if (head != null && head.activeSelf)
                        {
                            var hydraChargeBlast = head.GetComponentInChildren<ChargeBlast>();
                            if (hydraChargeBlast != null)
                            {
                                hydraChargeBlast.reverseRecoilMode = chargeblast.reverseRecoilMode;
                                hydraChargeBlast.blackHoleMode = chargeblast.blackHoleMode;
                                hydraChargeBlast.pulseMode = chargeblast.pulseMode;
                            }
                        }
                    }
                    break;
                case "blackhole":
                    chargeblast.blackHoleMode = true;
                    chargeblast.reverseRecoilMode = false;
                    chargeblast.pulseMode = false;
                    foreach (var head in hydraHeads)
                    {

                        if (head != null && head.activeSelf)
                        {
                            var hydraChargeBlast = head.GetComponentInChildren<ChargeBlast>();
                            if (hydraChargeBlast != null)
                            {
                                hydraChargeBlast.reverseRecoilMode = chargeblast.reverseRecoilMode;
                                hydraChargeBlast.blackHoleMode = chargeblast.blackHoleMode;
                                hydraChargeBlast.pulseMode = chargeblast.pulseMode;
                            }
                        }
                    }
                    break;
                case "giant":
                    multiplier += new Vector2 (0.5f,0.5f); //should not exceed 2.0f in terms of base player hit box
                    // Worked values from the default 0.5: the first giant pickup gives 1.0, the
                    // second 1.5, the third 2.0, and later ones stay at 2.0.
                    multiplier = Vector2.Min(multiplier, new Vector2(2f, 2f));
                    transform.localScale = new Vector3(multiplier.x, multiplier.y, 1);
                    chargeblast.giantMode = true;
                    // Mass has no cap and doubles on every giant pickup, so three pickups give
                    // eight times the starting mass.
                    playerRb.mass *= 2;
                    foreach (var head in hydraHeads)
                    {
                        
                        // Heads only get the giantMode flag; their scale and mass are left as they
                        // are.
                        if(head != null && head.activeSelf)
                        {
                            var hydraChargeBlast = head.GetComponentInChildren<ChargeBlast>();
                            if (hydraChargeBlast != null)
                            {
                                hydraChargeBlast.giantMode = true;

                            }
                        }
                    }
                    break;
                case "pulse":
                    chargeblast.pulseMode = true;
                    chargeblast.blackHoleMode = false;
                    chargeblast.reverseRecoilMode = false;
                    foreach (var head in hydraHeads)
                    {
                        
                        if (head != null && head.activeSelf)
                        {
                            var hydraChargeBlast = head.GetComponentInChildren<ChargeBlast>();
                            if (hydraChargeBlast != null)
                            {
                                hydraChargeBlast.pulseMode = chargeblast.pulseMode;
                                hydraChargeBlast.blackHoleMode = chargeblast.blackHoleMode;
                                hydraChargeBlast.reverseRecoilMode = chargeblast.reverseRecoilMode;
                            }
                        }
                    }
                    break;
                default: //normal mode
                    // Overrides the unlock made above, so an unlisted tag returns the body and its
                    // active heads to main fire only.
                    chargeblast.altFireUnlocked = false;
                    foreach (GameObject head in hydraHeads)
                    {
                        if(head != null && head.activeSelf)
                        {
                            var hydraChargeBlast = head.GetComponentInChildren<ChargeBlast>();
                            {
                                if(hydraChargeBlast != null)
                                {
                                    hydraChargeBlast.altFireUnlocked = false;
                                    
                                }
                            }
                        }
                    }
                    break;
                    

            }

            if(!dontDestroy)
            {
                Destroy(other.gameObject);
            }
        }
    }
}
