/*
 * Moves a charging shot with the object it was spawned under, each frame, until it is fired or
 * loses that parent. It then moves the shot to the Default layer. DestroyBullet removes the shot
 * after duration seconds and refunds meter to the ChargeBlast above that parent.
 */
using System.Collections;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float duration = 3f;
    public GameObject SpawnLocation;
    public bool firebulletCheck;

    // Start is called before the first frame update
    void Start()
    {

        if(transform.parent != null)
        {
            SpawnLocation = transform.parent.gameObject;
        }else{
            // A shot with no parent destroys itself after duration and refunds nothing.
            StartCoroutine(Coroutine_Destroy(duration, 0f));
        }
        firebulletCheck = false;
        gameObject.layer = LayerMask.NameToLayer("Charging");
    }

    // Update is called once per frame
    void Update()
    {
        if(!firebulletCheck && SpawnLocation != null)
        {
            transform.position = SpawnLocation.transform.position;
        }else{
            gameObject.layer = LayerMask.NameToLayer("Default");
            // Collisions between Charging and Default are turned off again on every frame that
            // takes this branch.
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Charging"), gameObject.layer, true);
        }
    }

    public void DestroyBullet(float decreaseValue)
    {
        StartCoroutine(Coroutine_Destroy(duration, decreaseValue));
    }

    private IEnumerator Coroutine_Destroy(float _duration, float decreaseValue)
    {
        yield return new WaitForSeconds(_duration);

        //hand the spent meter back to the ChargeBlast that fired this shot
        if (SpawnLocation != null)
        {
            ChargeBlast cb = SpawnLocation.transform.parent.GetComponent<ChargeBlast>();
            // The refund is capped: a meter of 8 plus 5 with a maximum of 10 gives 10.
            cb.bulletMeter = Mathf.Min(cb.bulletMeter + decreaseValue, cb.maxBulletMeter);
        }
        Destroy(gameObject);
    }
}
