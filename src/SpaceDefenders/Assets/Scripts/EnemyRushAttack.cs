/*
 * Makes an enemy lunge at the player. The same 5-unit raycast as the charged shot toggles
 * ChargerAI tracking and starts a charge, and ProjectilePath previews the lunge path during it.
 * When the random charge time elapses, the enemy's own Rigidbody2D gets an impulse toward the
 * player.
 */
using UnityEngine;

public class EnemyRushAttack : MonoBehaviour
{
    public Rigidbody2D enemy;
    float minChargeTime = 5f;
    public float maxChargeTime = 3f;
    public GameObject player;
    public Transform projectileSpawn;
    public Vector2 enemyDirection;

    public LayerMask detectionLayer;
    public ChargerAI enemyAi;

    Vector3 lastPlayerPosition;

    Vector2 direction;

    public ProjectilePath projectilePath;

    bool isCharging = false;
    float chargeTime;

    public float randomCharge;
    private void Start()
    {
        player = GameObject.FindWithTag("Player");
    }

    void Update()
    {
        if (player != null)
        {
            enemyDirection = player.transform.position - transform.position;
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
        // isCharging stops Update from restarting the charge while the player stays in sight.
        isCharging = true;
        chargeTime = 0f;

        
        randomCharge = Random.Range(minChargeTime, maxChargeTime + 1f);  //randomize the charge time from min charge to max charge

        
    }

    void ChargeE()
    {
        chargeTime += Time.deltaTime;

        if (chargeTime >= randomCharge)
        {
            RushAttack();
        }
        else
        {
            projectilePath.aim = true;

            Vector3 projDirection = (projectileSpawn.position - transform.position).normalized;

            // Unlike the projectile preview, this line starts at the enemy itself and grows 2
            // units per second of charge along its facing.
            projectilePath.projectileDestination = transform.position + projDirection * chargeTime * 2;
        }
    }

    void RushAttack()
    {
        if (isCharging)
        {
            projectilePath.aim = false;

            isCharging = false;

            // Aims at the player's position at the moment of release, whatever the tracking state.
            direction = (player.transform.position - transform.position).normalized;
            // The impulse scales with mass, so the lunge always adds 10 units per second of
            // velocity toward the player.
            enemy.AddForce(direction * 10 * enemy.mass, ForceMode2D.Impulse);
            
        }
    }
}
