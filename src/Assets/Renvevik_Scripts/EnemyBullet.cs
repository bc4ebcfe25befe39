/*
 * Holds a projectile at its parent's position while it charges, then releases it. A bullet that
 * starts with a parent follows it on the Charging layer until firebulletCheck is set, then
 * switches to Default. A bullet that starts unparented, or that is passed to DestroyBullet, is
 * destroyed duration seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class EnemyBullet : MonoBehaviour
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
            StartCoroutine(Coroutine_Destroy(duration));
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
            // Layer collision settings are global, so this stops every Charging-layer object from
            // colliding with the Default layer.
            Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer("Charging"), gameObject.layer, true);
        }
    }

    public void DestroyBullet()
    {
        StartCoroutine(Coroutine_Destroy(duration));
    }

    private IEnumerator Coroutine_Destroy(float _duration)
    {
        yield return new WaitForSeconds(_duration);
        Destroy(gameObject);
    }
}
