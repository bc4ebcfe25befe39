/*
 * Spawns the grass prefab at the player's current position, using this object's rotation, every
 * grassCooldown seconds; the first spawn comes after one full interval (120 s by default).
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TouchGrass : MonoBehaviour
{
    public float grassCooldown = 120f;
    public GameObject grass;
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("SpawnGrass", grassCooldown, grassCooldown);
    }

    public void SpawnGrass(){
        Debug.Log("grass");
        Instantiate(grass, player.transform.position, transform.rotation);
    }
}
