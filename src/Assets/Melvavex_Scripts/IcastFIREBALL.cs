/*
 * Watches typed keys for the word "nuke". Each frame, every key pressed that frame is appended as
 * its lowercased KeyCode name, and only the last four characters are kept. A match plays the
 * priming clip on a quiet loop and spawns the nuke prefab here 8 seconds later. Another activation
 * is allowed after nukeCooldown (10 s).
 */
using UnityEngine;

public class IcastFIREBALL : MonoBehaviour
{
    private string typedText = "";
    private float nukeCooldown = 10f;
    private bool nukeUsed = false;
    public GameObject nuke;
    public AudioSource audio;
    public AudioClip priming;

    void Update()
    {
        if(!nukeUsed){
            Nuking();
        }
    }

    public void Nuking()
    {
        foreach (KeyCode keyCode in System.Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKeyDown(keyCode))
            {
                // Non-letter keys add whole names such as "space", which can break up a word in
                // progress.
                typedText += keyCode.ToString().ToLower();
            }
        }

        // Limit the length of the typed text to the last 4 characters
        if (typedText.Length > 4)
        {
            typedText = typedText.Substring(typedText.Length - 4);
        }

        // Check if the typed text ends with "nuke"
        if (typedText.Contains("nuke") && !nukeUsed)
        {
            Debug.Log("Nuke");
            nukeUsed = true;

            // Reset the typed text
            typedText = "";

            audio.clip = priming;
            audio.loop = true;
            audio.volume = 0.1f;
            audio.Play();

            // Activate the nuke after 8 seconds
            Invoke("ActivateNuke", 8f);
            Invoke("resetNuke", nukeCooldown);
        }
    }

    private void ActivateNuke()
    {
        audio.loop = false;
        audio.Stop();
        audio.volume = 1f;
        Instantiate(nuke, transform.position, transform.rotation);
    }

    private void resetNuke()
    {
        nukeUsed = false;
    }
}
