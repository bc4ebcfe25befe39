/*
 * Drives a beam attack spawned by ChargeBlast. On start it finds its spawn point and player from
 * the hierarchy above it, loops a charging sound on the shared SFX audio source, and then follows
 * the spawn point every frame. When ChargeBlast calls FIRE, a coroutine plays the beam and scream,
 * refunds the charge cost to the player's meter and clears the beam state before destroying its
 * parent object. While its trigger overlaps non-player bodies, it pushes them along the beam.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Beammmmm : MonoBehaviour
{
    
    public Animator BeamAnim;
    public GameObject player;
    public GameObject SpawnLocation;

    public BoxCollider2D box;



    public AudioClip Scream;
    public AudioClip Charging;
    public float duration = 5.0f;

    GameObject sfxObject;
    AudioSource audioSource;

    private void Start()
    {
        sfxObject = GameObject.Find("SFX");
        audioSource = sfxObject.GetComponent<AudioSource>();
        // Assumes this object sits two levels below the spawn point, with the spawn point directly
        // under the player; Start fails with fewer ancestors.
        SpawnLocation = gameObject.transform.parent.parent.gameObject;
        player = SpawnLocation.transform.parent.gameObject;
        Debug.Log(player.name);
        audioSource.clip = Charging;
        audioSource.volume = 0.1f;
        audioSource.loop = true;

        audioSource.Play();
    }

    void Update()
    {
        if(SpawnLocation!=null)
        {
            transform.position = SpawnLocation.transform.position;

            Quaternion rotation = Quaternion.FromToRotation(Vector3.up, SpawnLocation.transform.up);
            transform.rotation = rotation;
        }
       


    }

    public void FIRE(float decreaseValue)
    {

        StartCoroutine(FIRE_Coroutine(decreaseValue));
    }

    IEnumerator FIRE_Coroutine(float decreaseValue)
    {
        audioSource.Stop();
        audioSource.loop = false;
        audioSource.volume = 0.5f;
        yield return new WaitForSeconds(1.0f);
        BeamAnim.SetTrigger("Beam");
        box.enabled = true;
        audioSource.PlayOneShot(Scream);
        yield return new WaitForSeconds(Scream.length);
        if (player != null)
        {
            ChargeBlast cb = player.GetComponent<ChargeBlast>();

            // Adds back decreaseValue, the meter spent while charging, then clamps to
            // maxBulletMeter: with 50 left and 70 spent, the meter ends at 100.
            cb.bulletMeter += decreaseValue;

            if(cb.bulletMeter > cb.maxBulletMeter)
            {
                cb.bulletMeter = cb.maxBulletMeter;
            }
            cb.altFire = false;
            cb.isProjectileSpawned = false;
            cb.BEAMMode = false;
            
        }

        Destroy(gameObject.transform.parent.gameObject);

    }

    private void OnTriggerStay2D(Collider2D other)
    {
        //very hacky.
        //for some reason the fking colliders dont collide with each other. Instead of fixing the fking physics matrix, i decided to brute force it instead
        
        if (!other.CompareTag("Player"))
        {
            Rigidbody2D rb = other.GetComponent<Rigidbody2D>();
            if(rb != null)
            {
                Vector2 direction = transform.up;
                // Force scales with the body's mass, so every pushed body gets the same
                // acceleration along the beam whatever its mass.
                rb.AddForce(direction * 10000f * Time.deltaTime*rb.mass);
            }
            
        }
    }
}
