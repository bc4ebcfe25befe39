/*
 * Draws a two-point aiming line from the projectile transform to projectileDestination while aim
 * is true, and hides it otherwise; the charging scripts set both fields every charging frame.
 */
using UnityEngine;

public class ProjectilePath : MonoBehaviour
{
    public Vector2 projectileDestination;
    public bool aim;
    public Transform projectile;
    LineRenderer lineRenderer;

    void Start()
    {
        // Needs a LineRenderer on this object; both points start at this position, with the line
        // hidden until aim is set.
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, transform.position);
        lineRenderer.enabled = false;
    }

    void FixedUpdate()
    {
        //draw the aiming line from the projectile to its destination while aiming
        if (aim)
        {
            lineRenderer.enabled = true;
            lineRenderer.SetPosition(0, projectile.position);
            lineRenderer.SetPosition(1, projectileDestination);
        }
        else
        {
            lineRenderer.enabled = false;
        }
    }
}
