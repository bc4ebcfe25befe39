using UnityEngine;
using TMPro;

public class IamINVINCIBLE : MonoBehaviour
{
    public Rigidbody2D player;
    private float originalMass;
    private string typedText = "";
    public float countdownTimer = 20f;
    private float invincibleCooldown = 5f;
    public bool invincibleActive = false;
    public SpriteRenderer playerSprite;
    public Sprite InvincibleSprite;
    private Sprite originalSprite;
    private bool invincibleUsed = false;

    public DeathType_Fall death;

    void Update()
    {
        if (!invincibleUsed)
        {
            InvincibleModeCheck();
        }
    }

    public void InvincibleModeCheck()
    {
        // Every KeyCode is polled each frame and its lower-cased name appended, so a letter adds
        // one character but a key such as Space adds several.
        foreach (KeyCode keyCode in System.Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(keyCode))
            {
                // Append the pressed key to the typedText
                typedText += keyCode.ToString().ToLower();
            }
        }

        // Remove any characters before "nat" if already typed
        if (typedText.Length > 3)
        {
            // Only one character is dropped per frame, so a long key name can leave more than 3
            // characters for a few frames.
            typedText = typedText.Substring(1);
        }

        // Check if the typed text contains "nat"
        if (typedText.Contains("nat"))
        {
            // Polling stops until resetInvincible runs, countdownTimer plus invincibleCooldown
            // later (20 + 5 = 25 s the first time).
            invincibleUsed = true;
            originalSprite = playerSprite.sprite;
            playerSprite.sprite = InvincibleSprite;
            //activate invincible mode (mass level very large)
            originalMass = player.mass;
            Debug.Log("ToggleOn");
            player.mass = 1000000f;

            // Reset the typed text
            typedText = "";

            invincibleActive = true;
            
            //disables the deathtype_fall script (enabled == true means on, enabled == false means off)
            death.enabled = false;

            // death must be assigned; it is switched off here and back on when invincibility ends.
            Invoke("disableInvincible", countdownTimer);
            
        }
    }

    private void disableInvincible()
    {
        invincibleActive = false;
        // Later activations last 10 s instead of the first 20 s.
        countdownTimer = 10f;
        player.mass = originalMass;
        playerSprite.sprite = originalSprite;
        Invoke("resetInvincible", invincibleCooldown);

        //re-enables the deathtype_fall script (enabled == true means on, enabled == false means off)
        death.enabled = true;
    }

    private void resetInvincible()
    {
        invincibleUsed = false;
    }
}
