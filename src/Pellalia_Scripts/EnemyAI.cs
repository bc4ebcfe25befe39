/*
 * Uses the same tracking and patrol switch as ChargerAI, but takes the facing direction from
 * EnemyChargeBlast. Tracking snaps the rotation and halts the patrol, the frame after tracking
 * ends clears angular velocity, and later frames walk the patrol route.
 */
using UnityEngine;

public class EnemyAI : BaseAI
{
    public EnemyChargeBlast enemyChargeBlast;
    public Rigidbody2D rb;
    private bool reset;

    // Update is called once per frame
    void Update()
    {
        if (TrackPlayer)
        {
            Vector2 targetDirection = enemyChargeBlast.enemyDirection.normalized;
            float targetAngle = Mathf.Atan2(targetDirection.y, targetDirection.x) * Mathf.Rad2Deg;
            Quaternion targetRotaion = Quaternion.Euler(0,0,targetAngle);
            transform.rotation = targetRotaion;
            reset = true;
        }   else if(!TrackPlayer && currentDestination != null && reset)
        {
            rb.angularVelocity = 0;
            reset = false;
        }
        else
        {
            if (currentDestination != null)
            {
                MoveTowardsDestination();
            }
            
        }

    }
}
