/*
 * Steers the boss each frame: while TrackPlayer is set, it snaps to face the player direction that
 * BossChargeAttack computes, and whenever a patrol destination exists it also keeps patrolling
 * through BaseAI.
 */
using UnityEngine;

public class BossAI : BaseAI
{   
    public BossChargeAttack bossChargeAttack;
    public Rigidbody2D rb;

    // Update is called once per frame
    void Update()
    {
        if (TrackPlayer)
        {
            Vector2 targetDirection = bossChargeAttack.enemyDirection.normalized;
            float targetAngle = Mathf.Atan2(targetDirection.y, targetDirection.x) * Mathf.Rad2Deg;
            Quaternion targetRotaion = Quaternion.Euler(0,0,targetAngle);
            transform.rotation = targetRotaion;
        }
        if (currentDestination != null)
        {
            // This runs after the snap, so patrol movement continues while tracking and can turn
            // the boss back toward the waypoint by up to 100 degrees per second.
            MoveTowardsDestination();
        }
    }
}
