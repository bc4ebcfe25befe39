using UnityEngine;

public class Nuke : MonoBehaviour
{
    private bool explode = false;
    public float nukeForce = 500000f;
    public float animationLength;
    private AudioSource audio;
    public AudioClip boom;

    void Start()
    {
        // Needs a GameObject named SFX with an AudioSource in the scene.
        GameObject audioObject = GameObject.Find("SFX");
        audio = audioObject.GetComponent<AudioSource>();
        
        Animator animator = GetComponent<Animator>();

        // Without an Animator, no sound plays and this script never destroys the object.
        if (animator != null)
        {
            // Assuming you have an Animator component attached
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            // The lifetime is the length of the first layer's current state plus 0.5 s.
            float animationLength = stateInfo.length;
            
            audio.PlayOneShot(boom);

            // Destroy the game object after the animation has played
            Destroy(gameObject, animationLength + .5f);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // Environment-tagged objects and objects on the Interactable layer are not pushed.
        if (other.tag != "Environment" && other.gameObject.layer != LayerMask.NameToLayer("Interactable"))
        {
            // Skip if the other object doesn't have a Rigidbody2D component
            Rigidbody2D rb = other.GetComponent<Rigidbody2D>();
            // Scaling by mass gives every body the same push; in physics callbacks deltaTime is
            // the fixed step, so 0.02 s gives 10000 times mass.
            if (rb != null)
            {
                // Calculate the direction away from the explosion
                Vector2 direction = (other.transform.position - transform.position).normalized;

                // Apply force to the colliding object
                rb.AddForce(direction * nukeForce * Time.deltaTime * rb.mass);
                
                // Set rb constraints to none after initial push
                rb.constraints = RigidbodyConstraints2D.None;
            }
        }
    }
}
