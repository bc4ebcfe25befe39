/*
 * Handles the player's charged shots and the bullet meter. Left click starts a main-fire charge,
 * and right click starts an alt-fire charge once unlocked, in whichever mode flag is set. Holding
 * the button keeps calling Charge, which grows the projectile, drains the meter and moves the aim
 * line. Release or a full charge calls Fire to launch the shot with recoil on the player. Powerups
 * sets the mode flags, and Beammmmm resets the beam and fire state when a beam ends.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class ChargeBlast : MonoBehaviour
{
    // Variables
    public float minScale = 1f;
    public float maxScale = 5f;
    public float maxChargeTime = 3f;
    bool isCharging = false;
    float chargeTime;
    /// <summary>
    /// Meter spent during the current charge; Fire hands it to the bullet or beam, and
    /// pulseRecharge or the beam adds it back to bulletMeter.
    /// </summary>
    float decreaseValue;
    /// <summary>
    /// Stays true from StartCharging until a shot is launched or a beam or pulse finishes, and
    /// blocks any new shot meanwhile.
    /// </summary>
    public bool isProjectileSpawned = false;
    GameObject currentProjectile;
    public GameObject projectile;

    public GameObject blackHoleProjectile;
    public GameObject pulseBomb;
    public GameObject BEAM;
    Animator BeamAnim;


    public Rigidbody2D player;

    public Transform projectileSpawn;

    public float maxBulletMeter = 100f;


    public Text bulletMeterText;
    public float bulletMeterDecreaseRate = 20f;
    public float bulletMeter = 100f;

    public bool canFire = true;


    public Transform locale;

    public Vector2 direction;

    public ProjectilePath projectilePath;

    public bool mainFire; //determines if mouse0 used to firebullet
    public bool altFire; //determines if mouse1 used to firebullet

    public bool altFireUnlocked;

    public bool reverseRecoilMode;
    public bool blackHoleMode;
    public bool hydraMode;
    public bool BEAMMode;
    public bool giantMode;
    public bool pulseMode;

    public SpriteRenderer playerSprite;
    public TextMeshProUGUI speedcounter;

    void Start()
    {
        direction = projectileSpawn.up;
    }

    void Update()
    {
        Vector3 playerSpeed = player.velocity;
        // Rounds to one decimal: 3.46 becomes 34.6, then 35, then 3.5.
        float speed = Mathf.Round(playerSpeed.magnitude * 10f) / 10f; ;


        if (speedcounter!=null)
        {
            speedcounter.text = speed.ToString()+"m/s";
        }
        

        // In this script, canFire is cleared only inside Charge when the meter empties, and it
        // comes back as soon as the meter is above zero.
        if (bulletMeter > 0)
        {
            canFire = true;
        }
        if (!isProjectileSpawned && canFire && Input.GetMouseButtonDown(0) &&!altFire) //MainFire triggered
        {
            if (altFireUnlocked)
            {
                if (giantMode)
                {
                    playerSprite.color = new Color(1f, 0.5f, 0f, 1f);
                }
                else if (hydraMode)
                {
                    playerSprite.color = Color.magenta;
                }
               
            }
            else
            {
                playerSprite.color = Color.blue;
            }

            mainFire = true;
            StartCharging();
        }
        else if (isCharging && Input.GetMouseButton(0)) //keep charging
        {
            Charge();
        }
        else if (Input.GetMouseButtonUp(0) && isCharging)
        {
            Fire();
        }

        if (!isProjectileSpawned && canFire && Input.GetMouseButtonDown(1) && !mainFire && altFireUnlocked) //AltFire triggered
        {
            if (blackHoleMode || reverseRecoilMode || BEAMMode || pulseMode)
            {
                if (reverseRecoilMode)
                {
                    playerSprite.color = Color.green;
                }
                else if (blackHoleMode)
                {
                    playerSprite.color = Color.grey;
                }
                else if (pulseMode)
                {
                    playerSprite.color = Color.white;
                }

                altFire = true;
                StartCharging();
            }
            
        }
        else if (isCharging && Input.GetMouseButton(1)) //keep charging
        {
            Charge();
        }
        else if (Input.GetMouseButtonUp(1) && !BEAMMode && !pulseMode && isCharging)
        {
            Fire();
        }
    }

    void StartCharging()
    {
        isCharging = true;
        chargeTime = 0f;
        isProjectileSpawned = true;


        if(BEAMMode && altFire)
        {
            currentProjectile = Instantiate(BEAM, projectileSpawn.position, Quaternion.identity);
            BeamAnim = currentProjectile.GetComponentInChildren<Animator>();
        }
        else if(blackHoleMode && altFire)
        {
            currentProjectile = Instantiate(blackHoleProjectile, projectileSpawn.position, Quaternion.identity);
        }
        else if(pulseMode && altFire)
        {
            // The pulse skips charging: it spawns at the parent's position and locks alt fire, and
            // pulseRecharge restores it after half a second.
            isCharging = false;
            currentProjectile = Instantiate(pulseBomb, gameObject.transform.parent.transform.position, Quaternion.identity);
            altFireUnlocked = false;

            StartCoroutine(pulseRecharge());
            
        }
        else
        {
            currentProjectile = Instantiate(projectile, projectileSpawn.position, Quaternion.identity);
        }

        // The projectile follows locale while charging, and Fire detaches it.
        currentProjectile.transform.parent = locale;
    }

    void Charge()
    {
        // Charging proceeds only while the meter is within (0, maxBulletMeter]; otherwise, holding
        // the button does nothing.
        if (isCharging && (bulletMeter > 0) && bulletMeter <= maxBulletMeter)
        {
            if (altFire && blackHoleMode)
            {
                // Black hole charges cost double: at the default rate of 20 per second they drain
                // 40 per second, emptying a full 100 meter in 2.5 s.
                decreaseValue += Time.deltaTime * bulletMeterDecreaseRate * 2;
            }
            else
            {
                decreaseValue += Time.deltaTime * bulletMeterDecreaseRate;
            }

            

            chargeTime += Time.deltaTime;

            float scale = 0f;

           if(BEAMMode && altFire)
            {
                // Beam size grows from minScale to 3.5 × maxScale, 1 to 17.5 by default, over
                // twice maxChargeTime, 6 s by default; the black hole grows from 2 to 10 and other
                // shots from 1 to 5 over maxChargeTime.
                scale = Mathf.Lerp(minScale, maxScale*3.5f, chargeTime / (maxChargeTime*2));
            }
           else if(blackHoleMode && altFire)
            {
                scale = Mathf.Lerp(minScale*2, maxScale * 2f, chargeTime / maxChargeTime);
            }
            else
            {
                scale = Mathf.Lerp(minScale, maxScale, chargeTime / maxChargeTime);
            }

            currentProjectile.transform.localScale = new Vector3(scale, scale, 1f);

            // Increase the mass value of the attached Rigidbody2D
            Rigidbody2D rb = currentProjectile.GetComponent<Rigidbody2D>();
            if (rb != null)
            {
                rb.mass = Mathf.Lerp(rb.mass, maxScale*6, chargeTime / maxChargeTime);
            }


            if (altFire && blackHoleMode)
            {
                bulletMeter -= Time.deltaTime * bulletMeterDecreaseRate*2;
            }
            else
            {
                bulletMeter -= Time.deltaTime * bulletMeterDecreaseRate;
            }

            if (bulletMeter <= 0)
            {
                bulletMeter = 0;
                canFire = false;
            }

            // Check if fully charged and fire automatically
            if(BEAMMode && altFire && chargeTime >= maxChargeTime * 2)
            {
                Fire();
            }
            else if (mainFire && chargeTime >= maxChargeTime || bulletMeter <= 0 || !BEAMMode && altFire && chargeTime >= maxChargeTime)
            {
                Fire();
            }
            else
            {

                
                projectilePath.aim = true;

                Vector3 projDirection = (projectileSpawn.position - transform.position).normalized;

                projectilePath.projectileDestination = projectileSpawn.position + projDirection * chargeTime * 2;
            }

        }
    }

    void Fire()
    {
        if (isCharging)
        {
            projectilePath.aim = false;

            isCharging = false;
            // The Bullet and Rigidbody2D branch launches ordinary projectiles; when BEAMMode is
            // set, a spawned object lacking either one falls to the beam branch.
            Rigidbody2D rb = currentProjectile.GetComponent<Rigidbody2D>();

            Bullet projectile = currentProjectile.GetComponent<Bullet>();

            currentProjectile.transform.parent = null;

            if (projectile != null)
            {
                projectile.firebulletCheck = true;
            }

            
            if (rb != null && projectile != null)
            {
              
                isProjectileSpawned = false;

                direction = projectileSpawn.up;
                
                projectile.DestroyBullet(decreaseValue );
                decreaseValue = 0f;
                // Apply force in the direction the projectile is facing
                if (mainFire)
                {
                    // Impulses scale with mass, so speeds depend only on chargeTime: a full 3 s
                    // main shot leaves at 24 units per second and pushes the player back at 6.
                    rb.AddForce(direction * chargeTime * rb.mass * 8, ForceMode2D.Impulse);
                    player.AddForce(-direction * chargeTime * player.mass * 2, ForceMode2D.Impulse);
                }

                else if (reverseRecoilMode)
                {
                    // Reverse recoil applies only to alt fire, since mainFire is checked first:
                    // the shot gets 1 × chargeTime and the player 3.9 × chargeTime backwards.
                    rb.AddForce(direction * chargeTime * rb.mass , ForceMode2D.Impulse);
                    player.AddForce(-direction*chargeTime*player.mass*3.9f, ForceMode2D.Impulse);
                }

                else if (blackHoleMode)
                {
                    // The black hole always leaves at 2 units per second whatever the charge; only
                    // the player's recoil grows with chargeTime.
                    rb.AddForce(direction*rb.mass*2 , ForceMode2D.Impulse);
                    player.AddForce(-direction * chargeTime * player.mass , ForceMode2D.Impulse);
                }


                altFire = false;
                mainFire = false;
            }
            else if(BEAMMode)
            {
                BeamAnim.SetTrigger("Ready");
                // decreaseValue is passed on here, and the beam refunds it when it ends.
                currentProjectile.GetComponentInChildren<Beammmmm>().FIRE(decreaseValue);
            }
        }
    }


    IEnumerator pulseRecharge()
    {
        yield return new WaitForSeconds(0.5f);
        isProjectileSpawned = false;
        altFire = false;
        // Adds back the meter recorded in decreaseValue and then re-enables alt fire, ending the
        // pulse's lockout.
        bulletMeter += decreaseValue;
        altFireUnlocked = true;
        chargeTime = 0;
    }
}
