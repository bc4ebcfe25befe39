using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f; // Adjust sensitivity as needed
    public Camera playerCamera; // Reference to the camera following the player

    void Update()
    {
        if (playerCamera == null)
        {
            Debug.LogError("Player camera not assigned to MouseLook script.");
            return;
        }

        // Get mouse position in screen space
        Ray ray = playerCamera.ScreenPointToRay(Input.mousePosition);

        // Calculate direction from player to mouse position
        Vector2 direction = ray.origin - transform.position;
        // Angle in degrees with 0 along +x, so the object's right side faces the mouse.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

        // Set rotation to face mouse position
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, 0f, angle), mouseSensitivity * Time.deltaTime);
    }
}
