using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Updates the mode and augment indicators from ChargeBlast flags and the invincibility state.
/// </summary>
public class ModeCheck : MonoBehaviour
{

    public ChargeBlast chargeblast;
    public Image modeIndicator;
    public Image augmentIndicator;
    public IamINVINCIBLE invincible;
    public Sprite natvincible;
    Sprite og;


    // Start is called before the first frame update
    void Start()
    {
        // Default sprite captured at Start, before any invincibility swap.
        og = modeIndicator.sprite;
    }

    // Update is called once per frame
    void Update()
    {
        //make mode indicators visible based on their associated mode
        //also if invincibility is in effect, display a rainbow colored sprite indicating that
        if (invincible != null && invincible.invincibleActive)
        {
            // Invincibility overrides the mode color; the sprite is restored below once it ends.
            modeIndicator.sprite = natvincible;
            modeIndicator.color = Color.white;

        }
        else if (chargeblast.reverseRecoilMode)
        {

            // Priority is recoil, then black hole, then pulse, then blue for the normal shot,
            // matching ChargeBlast's colors.
            modeIndicator.color = Color.green;
        }
        else if (chargeblast.blackHoleMode)
        {

            modeIndicator.color = Color.grey;
        }
        else if (chargeblast.pulseMode)
        {
            modeIndicator.color = Color.white;
        }
        else
        {
            modeIndicator.color = Color.blue;
        }

        if(chargeblast.giantMode)
        {
            augmentIndicator.color = new Color(1f, 0.5f, 0f, 1f);
        }
        else if(chargeblast.hydraMode)
        {
            augmentIndicator.color = Color.magenta;
        }
        else
        {
            // Keeps the RGB color and sets alpha to zero to hide the indicator.
            augmentIndicator.color = new Color(augmentIndicator.color.r, augmentIndicator.color.g, augmentIndicator.color.b, 0);
        }


        //reset sprite to default
        if(invincible!=null && !invincible.invincibleActive)
        {
            // Only restored when an IamINVINCIBLE is assigned; with none, the sprite is never
            // reset.
            modeIndicator.sprite = og;
        }
    }
}
