/*
 * Holds the patrol logic shared by the enemy AIs. Start collects the children of
 * patrolRouteTransform as waypoints. Subclasses call MoveTowardsDestination each frame to walk
 * toward the current waypoint, advancing to the next on arrival and looping back to the first.
 * TrackPlayer is written by attack scripts such as BossChargeAttack and read by subclasses.
 */
using UnityEngine;

public class BaseAI : MonoBehaviour
{
    public bool TrackPlayer;
    public Transform[] patrolDestinations;
    public Transform currentDestination;
    public int DestinationIndex;
    [SerializeField]
    protected Transform patrolRouteTransform;
    public float moveSpeed = 1f;
    private float rotationSpeed = 100f;

    void Start()
    {
        if (patrolRouteTransform != null)
        {
            int routeCount = patrolRouteTransform.childCount;
            patrolDestinations = new Transform[routeCount];

            for (int i = 0; i < routeCount; i++)
            {
                patrolDestinations[i] = patrolRouteTransform.GetChild(i);
            }
        }
        else
        {
            Debug.LogError("PatrolRoute not found!");
        }

        GetNextDestination();
    }

    protected void MoveTowardsDestination()
    {
        // The AI moves at most moveSpeed units per second and turns at most 100 degrees per
        // second, so sharp corners are taken gradually.
        transform.position = Vector2.MoveTowards(transform.position, currentDestination.position, moveSpeed * Time.deltaTime);

        Vector2 moveDirection = (currentDestination.position - transform.position).normalized;
        Quaternion targetRotation = Quaternion.Euler(0, 0, Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg);
        transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, rotationSpeed * Time.deltaTime);

        // A waypoint counts as reached within 0.1 units.
        if (Vector2.Distance(transform.position, currentDestination.position) < 0.1f)
        {
            GetNextDestination();
        }
    }

    private void GetNextDestination()
    {
        if (patrolDestinations.Length != 0)
        {
            currentDestination = patrolDestinations[DestinationIndex];
            // The index cycles round-robin: with three waypoints it runs 0, 1, 2 and then wraps to
            // 0.
            DestinationIndex++;

            if (DestinationIndex >= patrolDestinations.Length)
            {
                DestinationIndex = 0;
            }
        }
    }
}
