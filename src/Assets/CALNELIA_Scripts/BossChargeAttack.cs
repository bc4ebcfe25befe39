/*
 * Runs the boss's charged shot. Each frame a ray is cast toward the player; if the ray hits the
 * player while no charge is running, a projectile is spawned and a charge begins. ChargeE grows
 * the projectile and steers the ProjectilePath aim point, then calls FireE when the random charge
 * time is reached. FireE releases the projectile and throws it at the player, or at the last
 * position recorded while the ray was blocked. enemyDirection and TrackPlayer are shared with
 * BossAI.
 */
using UnityEngine;

public class BossChargeAttack : MonoBehaviour
{
    public GameObject projectile;
    public GameObject blackholeProjectile;
    public Rigidbody2D enemy;
    public float minScale = 1;
    public float maxScale = 5;
    public float maxChargeTime = 3;
    public float randomCharge;
    public bool alt = false;
    private bool isCharging;
    private float chargeTime = 0f;
    private GameObject currentProjectile;
    public Transform projectileSpawn;
    public Transform locale;
    public GameObject player;
    public Vector2 enemyDirection;
    public bool canFire = true;
    public LayerMask detectionLayer;
    public BossAI bossAI;
    private Vector3 lastPlayerPosition;
    private Vector2 direction;
    public ProjectilePath projectilePath;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            enemyDirection = player.transform.position - transform.position;
            // The 8-unit ray only sees detectionLayer; the blue debug line is drawn 5 units long
            // and does not affect the check.
            RaycastHit2D enemyRay = Physics2D.Raycast(transform.position, enemyDirection.normalized, 8f, detectionLayer);
            Debug.DrawRay(transform.position, enemyDirection.normalized * 5, Color.blue);
            if (enemyRay.collider != null && !isCharging)
            {
                if (enemyRay.collider.gameObject == player)
                {
                    bossAI.TrackPlayer = true;
                    StartChargingE();
                }
                else
                {
                    bossAI.TrackPlayer = false;
                    // This is refreshed on every idle frame in which the ray hits something other
                    // than the player, and FireE uses it when TrackPlayer is off.
                    lastPlayerPosition = player.transform.position;
                }
            }
            if(isCharging){
                ChargeE();
            }
        }
    }

    private void StartChargingE()
    {
        isCharging = true;
        chargeTime = 0f;
        // The float range is 0 to maxChargeTime + 1, so with the default of 3 the charge lasts up
        // to 4 seconds. A floor of 0 or 3 picks the black-hole projectile; a floor of 1 or 2, or
        // exactly 4, picks the normal one.
        randomCharge = Random.Range(chargeTime, maxChargeTime + 1);

        if(Mathf.Floor(randomCharge) % 3 == 0){
            alt = true;
            currentProjectile = Instantiate(blackholeProjectile, projectileSpawn.position, Quaternion.identity);
        }
        else{
            alt = false;
            currentProjectile = Instantiate(projectile, projectileSpawn.position, Quaternion.identity);
        }

        // Parenting to locale lets EnemyBullet take locale as its spawn point and follow it while
        // charging.
        currentProjectile.transform.parent = locale;

    }

    private void ChargeE()
    {
        chargeTime += Time.deltaTime;

        // With randomCharge 2, after 1 second the scale is Lerp(1, 5, 0.5) = 3.
        float scale = Mathf.Lerp(minScale, maxScale, chargeTime / randomCharge);
        currentProjectile.transform.localScale = new Vector3(scale, scale, 1);

        Rigidbody2D projectileRb = currentProjectile.GetComponent<Rigidbody2D>();

        if(projectileRb != null)
        {
            // Mass eases toward maxScale * 3, which is 15 by default, and that mass later
            // multiplies the launch impulse.
            projectileRb.mass = Mathf.Lerp(projectileRb.mass, maxScale * 3, chargeTime/randomCharge);
        }

        if(chargeTime >= randomCharge)
        {
            FireE();
        } else {
            // move projectile
            projectilePath.aim = true;
            Vector3 projDirection = (projectileSpawn.position - transform.position).normalized;
            // The aim point moves outward from the spawn, along the boss-to-spawn direction, 2
            // units per second of charge.
            projectilePath.projectileDestination = projectileSpawn.position + projDirection * chargeTime * 2;
        }
    }

    private void FireE()
    {
        if (isCharging)
        {
            // after firing unparent projectile and enable rigidbody
            projectilePath.aim = false;
            isCharging = false;
            currentProjectile.transform.parent = null;
            Rigidbody2D projectileRb = currentProjectile.GetComponent<Rigidbody2D>();

            EnemyBullet projectileScript = currentProjectile.GetComponent<EnemyBullet>();
            // Setting this flag stops EnemyBullet from pinning itself to locale and moves it to
            // the Default layer.
            projectileScript.firebulletCheck = true;

            if (projectileRb != null && projectileScript != null)
            {
                projectileScript.DestroyBullet();
                if(!bossAI.TrackPlayer){
                    direction = lastPlayerPosition - currentProjectile.transform.position;
                }
                else
                {
                    direction = player.transform.position - currentProjectile.transform.position;
                }
                direction = direction.normalized;
                // The impulse scales with charge time and mass; the normal projectile gets four
                // times the push of the black-hole one.
                if (alt) {
                    projectileRb.AddForce(direction * chargeTime * projectileRb.mass, ForceMode2D.Impulse);
                } else {
                    projectileRb.AddForce(direction * chargeTime * projectileRb.mass * 4, ForceMode2D.Impulse);
                }
            }
        }
    }
}
