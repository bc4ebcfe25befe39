/*
 * Spawns one category of object on a timer: SpawnID 0 spawns powerups, 1 spawns enemies, 2 spawns
 * obstacles, and any other value spawns nothing. Start gathers the children of the matching spawn
 * transform as candidate points. It then schedules the matching spawn method every spawnInterval
 * seconds, first after one full interval. Each spawn picks a random prefab and a point other than
 * the previous one, and parents the new object under the category's parent. The points array and
 * last-position field are shared state, so one instance serves one category.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndlessSpawn : MonoBehaviour
{
    public List<GameObject> enemyPrefabs;
    public List<GameObject> powerupPrefabs;
    public List<GameObject> obstaclePrefabs;
    public float spawnInterval = 5f;
    /// <summary>
    /// This is filled in Start from the children of the selected spawn transform, in child order.
    /// </summary>
    private Transform[] spawnDestinations;
    public Transform enemySpawn;
    public Transform powerupSpawn;
    public Transform obstacleSpawn;
    public int SpawnID;
    /// <summary>
    /// Holds the previous point so that GetRandomDestination can avoid picking it twice in a row.
    /// </summary>
    private Transform lastSpawnedPosition;
    private Transform randomDestination;
    private GameObject randomEnemyPrefab;
    private GameObject randomPowerupPrefab;
    private GameObject randomObstaclePrefab;
    private GameObject spawnedEnemy;
    private GameObject spawnedPowerup;
    private GameObject spawnedObstacle;
    public GameObject powerupParent;
    public GameObject enemyParent;
    public GameObject obstacleParent;
    private int RandomNum;

    private EnemyChargeBlast trait;


    void Start()
    {
        switch(SpawnID){
            default:
                break;
            case 0:
                // If the spawn transform is unassigned, no points are gathered and nothing is
                // scheduled.
                if (powerupSpawn != null)
                {
                    int childCount = powerupSpawn.childCount;
                    spawnDestinations = new Transform[childCount];

                    for (int i = 0; i < childCount; i++)
                    {
                        spawnDestinations[i] = powerupSpawn.GetChild(i);
                    }

                    // InvokeRepeating finds the method by name, so renaming a spawn method means
                    // updating this string.
                    InvokeRepeating("SpawnRandomPowerup", spawnInterval, spawnInterval);
                }
            break;
            
            case 1:
                if (enemySpawn != null)
                {
                    int childCount = enemySpawn.childCount;
                    spawnDestinations = new Transform[childCount];

                    for (int i = 0; i < childCount; i++)
                    {
                        spawnDestinations[i] = enemySpawn.GetChild(i);
                    }

                    InvokeRepeating("SpawnRandomEnemy", spawnInterval, spawnInterval);
                }
            break;

            case 2:
                if (obstacleSpawn != null)
                {
                    int childCount = obstacleSpawn.childCount;
                    spawnDestinations = new Transform[childCount];

                    for (int i = 0; i < childCount; i++)
                    {
                        spawnDestinations[i] = obstacleSpawn.GetChild(i);
                    }

                InvokeRepeating("SpawnRandomObstacle", spawnInterval, spawnInterval);
                }
            break;
        }
    }

    void SpawnRandomEnemy()
    {
        // An empty list logs a warning and skips this tick; the repeating schedule keeps running.
        if (enemyPrefabs.Count == 0)
        {
            Debug.LogWarning("No enemy prefabs assigned to the list.");
            return;
        }

        randomDestination = GetRandomDestination();
        randomEnemyPrefab = enemyPrefabs[Random.Range(0, enemyPrefabs.Count)];
        spawnedEnemy = Instantiate(randomEnemyPrefab, randomDestination.position, randomDestination.rotation);

        trait = spawnedEnemy.GetComponentInChildren<EnemyChargeBlast>();

        // Integer Random.Range excludes the upper bound, so this gives 1 to 9. Only 3, 6 and 9
        // pass the check, so one enemy in three gets a maxChargeTime of 1.
        RandomNum = Random.Range(1, 10);

        if(RandomNum % 3 == 0){
            trait.maxChargeTime = 1f;
        }

        spawnedEnemy.transform.parent = enemyParent.transform;

        lastSpawnedPosition = randomDestination;
    }

    void SpawnRandomPowerup()
    {
        if (powerupPrefabs.Count == 0)
        {
            Debug.LogWarning("No powerup prefabs assigned to the list.");
            return;
        }

        randomDestination = GetRandomDestination();
        randomPowerupPrefab = powerupPrefabs[Random.Range(0, powerupPrefabs.Count)];
        spawnedPowerup = Instantiate(randomPowerupPrefab, randomDestination.position, randomDestination.rotation);
        
        spawnedPowerup.transform.parent = powerupParent.transform;

        lastSpawnedPosition = randomDestination;
    }
    void SpawnRandomObstacle()
    {
        if (obstaclePrefabs.Count == 0)
        {
            Debug.LogWarning("No obstacles prefabs assigned to the list.");
            return;
        }
        
        randomDestination = GetRandomDestination();
        randomObstaclePrefab = obstaclePrefabs[Random.Range(0, obstaclePrefabs.Count)];
        spawnedObstacle = Instantiate(randomObstaclePrefab, randomDestination.position, randomDestination.rotation);
        
        spawnedObstacle.transform.parent = obstacleParent.transform;

        lastSpawnedPosition = randomDestination;
    }

    Transform GetRandomDestination()
    {
        Transform randomDestination;

        // With more than one point, the loop redraws until the pick differs from the last one;
        // with exactly one point, it accepts that point. For example, with points A, B and C and a
        // last pick of A, drawing A again repeats the loop.
        do
        {
            randomDestination = spawnDestinations[Random.Range(0, spawnDestinations.Length)];
        } while (spawnDestinations.Length > 1 && randomDestination == lastSpawnedPosition);

        return randomDestination;
    }
}
