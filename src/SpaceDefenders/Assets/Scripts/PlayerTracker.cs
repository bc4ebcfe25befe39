using UnityEngine;


public class PlayerTracker : MonoBehaviour
{
    // Reference to the player's transform
    public Transform player;

    // Speed of the camera movement
    public float lerpSpeed = 5f;

    /// <summary>
    /// LateUpdate runs after the player has moved this frame, which avoids a one-frame lag.
    /// </summary>
    void LateUpdate()
    {
        // Check if the player reference is assigned
        if (player != null)
        {
            // Calculate the target position
            Vector3 targetPosition = new Vector3(player.position.x, player.position.y, transform.position.z);

            // Move the camera towards the target position using Lerp
            transform.position = Vector3.Lerp(transform.position, targetPosition, lerpSpeed * Time.deltaTime);
        }
    }
}
