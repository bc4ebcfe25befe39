/*
 * Gives an enemy a charged shot. Each frame it casts a 5-unit ray toward the player; when the
 * first hit on detectionLayer is the player, it turns on EnemyAI tracking and starts growing a
 * projectile at projectileSpawn. The charge lasts a random time while ProjectilePath shows an aim
 * line. The projectile is then released with an impulse toward the player or toward the last
 * recorded position, and isCharging keeps it to one projectile at a time.
 */
using UnityEngine;

public class EnemyChargeBlast : MonoBehaviour
{
    public float minScale = 1f;
    public float maxScale = 5f;
    public float maxChargeTime = 3f;
    float minChargeTime = 1f;
    public bool canFire = true;
    public GameObject projectile;
    public Rigidbody2D enemy;

    public float randomCharge;
    bool isCharging = false;
    float chargeTime;
    GameObject currentProjectile;

    public Transform projectileSpawn;
    public Transform locale;


    public GameObject player;
    public Vector2 enemyDirection;

    public LayerMask detectionLayer;
    public EnemyAI enemyAi;

    Vector3 lastPlayerPosition;

    Vector2 direction;

    public ProjectilePath projectilePath;
    private void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            enemyDirection = player.transform.position - transform.position;
            // The ray stops at the first collider in detectionLayer, so an obstacle between the
            // enemy and the player counts as not seeing them.
            RaycastHit2D detection = Physics2D.Raycast(transform.position, enemyDirection.normalized, 5f, detectionLayer);

            // Visualize the raycast in the scene view
            Debug.DrawRay(transform.position, enemyDirection.normalized * 5f, Color.blue);


            //if raycaster hits player, enable enemy tracking and start charging the weapon
            if(detection.collider!=null && !isCharging)
            {
                if (detection.collider.gameObject == player)
                {
                    

                    enemyAi.TrackPlayer = true;
                    StartChargingE();


                }
            }
            else if(detection.collider==null || detection.collider.gameObject!=player)
            { 
                enemyAi.TrackPlayer = false;
                // Refreshed on every frame the ray fails to reach the player, so FireE with
                // tracking off aims at where the player was on the last such frame.
                lastPlayerPosition = player.transform.position;
            }

            

            if (isCharging)
            {
                ChargeE();
            }
        }
       
    }


    void StartChargingE()
    {
        isCharging = true;
        chargeTime = 0f;

        
        // Float Random.Range includes both ends, so the defaults give a charge time between 1 and
        // 4 seconds.
        randomCharge = Random.Range(minChargeTime, maxChargeTime + 1f);  //randomize the charge time from min charge to max charge

        currentProjectile = Instantiate(projectile, projectileSpawn.position, Quaternion.identity);
        // Parenting to locale keeps the growing projectile moving with the enemy until FireE
        // detaches it.
        currentProjectile.transform.parent = locale;

        

        
    }

    void ChargeE()
    {
        chargeTime += Time.deltaTime;

        // Scale grows linearly over the charge: with randomCharge at 2 s and the default scales, 1
        // s of charging gives scale 3.
        float scale = Mathf.Lerp(minScale, maxScale, chargeTime / randomCharge);
        currentProjectile.transform.localScale = new Vector3(scale, scale, 1f);

        // Increase the mass value of the attached Rigidbody2D
        Rigidbody2D rb = currentProjectile.GetComponent<Rigidbody2D>();
        if (rb != null)
        {
            // Lerps from the current mass rather than a fixed start, so the mass reaches
            // maxScale*3, 15 by default, once the charge completes.
            rb.mass = Mathf.Lerp(rb.mass, maxScale*3, chargeTime / randomCharge);
        }

        // Check if fully charged and fire automatically
        if (chargeTime >= randomCharge)
        {
            FireE();
        }
        else
        {
            projectilePath.aim = true;

            Vector3 projDirection = (projectileSpawn.position - transform.position).normalized;

            // The aim line extends from the spawn point along the enemy's facing, 2 units per
            // second of charge.
            projectilePath.projectileDestination = projectileSpawn.position + projDirection * chargeTime * 2;
        }
    }

    void FireE()
    {
        if (isCharging)
        {
            projectilePath.aim = false;

            isCharging = false;
            currentProjectile.transform.parent = null;
            Rigidbody2D rb = currentProjectile.GetComponent<Rigidbody2D>();

            EnemyBullet projectile = currentProjectile.GetComponent<EnemyBullet>();

            // Runs before the null check below, so the projectile prefab must carry an
            // EnemyBullet.
            projectile.firebulletCheck = true;


            if (rb != null && projectile != null)
            {
                projectile.DestroyBullet();

                if (!enemyAi.TrackPlayer)
                {
                    direction = lastPlayerPosition - currentProjectile.transform.position;
                }
                else
                {
                    direction = player.transform.position - currentProjectile.transform.position;
                }

                direction = direction.normalized;

                // The impulse is proportional to mass, so launch speed is 4 × chargeTime whatever
                // the grown mass; a 2-second charge gives about 8 units per second.
                rb.AddForce(direction * chargeTime * rb.mass * 4, ForceMode2D.Impulse);
            }

        }
    }

}
