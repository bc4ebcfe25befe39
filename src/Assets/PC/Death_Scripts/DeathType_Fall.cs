using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// outOfBounds is true while inside an Environment trigger. Leaving all of them destroys this
/// object and reports the death.
/// </summary>
public class DeathType_Fall : MonoBehaviour
{
    private bool isSceneFullyLoaded = false;
    
    private bool died = false;

    public bool outOfBounds = true;

    void Start()
    {
        StartCoroutine(load());
    }

    private IEnumerator load()
    {
        // Wait for a short delay to ensure the scene has loaded
        yield return new WaitForSeconds(0.5f); // Adjust the delay as needed
        // Exits in the first 0.5 s are ignored. outOfBounds starts true, so nothing dies before a
        // trigger is seen.
        isSceneFullyLoaded = true;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Environment"))
        {
            outOfBounds = true;
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Check if the object is staying in the collider, need to constantly assign outOfBounds because the order of operations for some reason sets outOfBounds = false
        if (other.CompareTag("Environment"))
        {
            outOfBounds = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Environment"))
        {
            outOfBounds = false;
        }
    }

    void Update()
    {
        if (!outOfBounds && isSceneFullyLoaded && !died)
        {
            // died keeps the death logic from running twice before Destroy takes effect.
            died = true;
            // Needs a GameObject named GameManager with a WinLoseOrBEAM component.
            WinLoseOrBEAM wld = GameObject.Find("GameManager").GetComponent<WinLoseOrBEAM>();
            // Objects tagged neither Enemy nor Player are destroyed without any report.
            if(gameObject.tag == "Enemy"){
                Debug.Log("Enemy died!");
                wld.BeamCharge();
                wld.StartCoroutine(wld.CheckWin());
            }
            else if(gameObject.tag == "Player") {
                Debug.Log("Player died!");
                wld.Die();
            }
            Destroy(gameObject);
        }
    }
}
