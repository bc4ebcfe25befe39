/*
 * Switches between facing the player and patrolling. While TrackPlayer is set, it snaps to face
 * EnemyRushAttack's enemyDirection and patrol movement stops. The first frame after tracking ends
 * only zeroes the rigidbody's spin, and patrol resumes on the next frame.
 */
using UnityEngine;

public class ChargerAI : BaseAI
{
    public GameObject player;
    public EnemyRushAttack enemyRush;
    public Rigidbody2D rb;

    // Update is called once per frame
    private bool reset;
    private Vector2 targetDirection;
    
    void Update()
    {
        if(TrackPlayer)
        {
            targetDirection = enemyRush.enemyDirection.normalized;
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
