/*
 * Shrinks the boss when an object tagged "projectile" hits it. Mass and drag drop by an amount
 * based on the hit speed, but not below 1. Scale drops by 0.05 per axis, but not below 0.5. A
 * cooldown limits how often a hit counts.
 */
using UnityEngine;

public class BossShrink : MonoBehaviour
{
    private Rigidbody2D rb;
    private Vector3 initialScale;
    private bool canTrigger = true;
    public float cooldownTime = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        initialScale = transform.localScale;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (canTrigger && other.gameObject.CompareTag("projectile"))
        {
            Rigidbody2D projectileRB = other.gameObject.GetComponent<Rigidbody2D>();
            // The speed is rounded to one decimal and then scaled: 2.34 becomes 2.3, giving a rate
            // of 2300.
            float shrinkRate = 1000 * (Mathf.Round(10f * projectileRB.velocity.magnitude) / 10f);
            Debug.Log(projectileRB.velocity.magnitude);
            rb.drag -= shrinkRate;
            rb.mass -= shrinkRate;

            rb.drag = Mathf.Max(rb.drag, 1f);
            rb.mass = Mathf.Max(rb.mass, 1f);

            Vector3 scale = transform.localScale - new Vector3(0.05f, 0.05f, 0.05f);
            scale = new Vector3(Mathf.Max(scale.x, 0.5f), Mathf.Max(scale.y, 0.5f), Mathf.Max(scale.z, 0.5f));  // Minimum scale of 0.5f
            transform.localScale = scale;

            canTrigger = false;
            // ResetCooldown runs after cooldownTime seconds (0.5 by default); hits in between are
            // ignored.
            Invoke("ResetCooldown", cooldownTime);
        }
    }

    private void ResetCooldown()
    {
        canTrigger = true;
    }
}
