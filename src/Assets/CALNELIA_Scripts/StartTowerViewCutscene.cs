/*
 * When a Player-tagged collider enters this trigger, a one-time timed sequence runs; about 9.5
 * seconds later the main camera is back and this object destroys itself. The player's velocity is
 * held at zero for as long as the animator's CutScene1 flag is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//This is an ontriggerenter script that detects players
//It switches to the cutscene camera
//Signals the cutscene to start growing the boss
//Once inital cutscene is over move camera back 
public class StartTowerViewCutscene : MonoBehaviour
{
    public Camera MainCamera;
    public Camera CutsceneCamera;
    public Animator cutsceneAnim;
    public Cutscene cutscene;
    public GameObject player;

    //autopilot and abilities script is turned off once the cutscene is triggered
    private Rigidbody2D playerRb;
    private ChargeBlast playerCharge;
    private MouseLook playerLook;
    public GameObject [] hydraHeads;

    public bool cutsceneCheck = false;

    void Start()
    {
        // The camera swaps below are toggles, so they depend on this starting state: main camera
        // on, cutscene camera off.
        MainCamera.enabled = true;
        CutsceneCamera.enabled = false;
        playerRb = player.GetComponent<Rigidbody2D>();
        playerCharge = player.GetComponentInChildren<ChargeBlast>();
        playerLook = player.GetComponentInChildren<MouseLook>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // cutsceneCheck is set at the start of the coroutine, so entering the trigger again does
        // not restart the sequence.
        if (collision.tag == "Player" && !cutsceneCheck)
        {
            StartCoroutine(MoveCameraToTarget());
        }
    }

    void Update()
    {
        if (cutsceneAnim.GetBool("CutScene1")){
            playerRb.velocity = Vector2.zero;
            playerRb.angularVelocity = 0;
        }
    }

    private IEnumerator MoveCameraToTarget()
    {
        cutsceneCheck = true;

        // Only heads that still exist and are active are paused, and the same check is applied
        // when they are turned back on.
        foreach (GameObject head in hydraHeads)
        {
            if (head != null && head.activeSelf)
            {
                ChargeBlast chargeBlast = head.GetComponentInChildren<ChargeBlast>();
                if (chargeBlast != null)
                {
                    chargeBlast.enabled = false;
                }
            }
        }

        playerCharge.enabled = false;
        playerLook.enabled = false;

        MainCamera.enabled = !MainCamera.enabled;
        CutsceneCamera.enabled = !CutsceneCamera.enabled;
        cutsceneAnim.SetBool("CutScene1", true);
        
        // Timeline: the tower view shows for 3 s, then CutsceneStart lets Cutscene grow the boss.
        // The animator flag clears 6 s later, and control and the camera return 0.5 s after that.
        yield return new WaitForSeconds(3f);
        
        cutscene.CutsceneStart = true;
        
        yield return new WaitForSeconds(6f);

        cutsceneAnim.SetBool("CutScene1", false);

        yield return new WaitForSeconds(.5f);

        MainCamera.enabled = !MainCamera.enabled;
        CutsceneCamera.enabled = !CutsceneCamera.enabled;

        playerCharge.enabled = true;
        // Clearing this flag stops Cutscene's Update from starting its scaling again.
        cutscene.CutsceneStart = false;

        playerLook.enabled = true;

        foreach (GameObject head in hydraHeads)
        {
            if (head != null && head.activeSelf)
            {
                ChargeBlast chargeBlast = head.GetComponentInChildren<ChargeBlast>();
                if (chargeBlast != null)
                {
                    chargeBlast.enabled = true;
                }
            }
        }

        Destroy(gameObject);
    }
}
