using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 3;
    public Rigidbody2D rb;


    private void Awake()
    {
        // Overrides any Rigidbody2D assigned in the inspector.
        rb = GetComponent<Rigidbody2D>();  //make sure the player has a rigidbody for movement
    }

    // Update is called once per frame
    void Update()
    {

        float inputX = Input.GetAxis("Horizontal");
        float inputY = Input.GetAxis("Vertical");

        // With no input, velocity is left alone, so recoil impulses keep carrying the player; any
        // input overwrites them.
        if (inputX != 0 || inputY != 0)
        {
            Vector2 direction = new Vector2(inputX, inputY);

            // apply velocity in the desired direction
            rb.velocity =new Vector2 (direction.x * speed, direction.y * speed);
        }

        
        
    }


}
