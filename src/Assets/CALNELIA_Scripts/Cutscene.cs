/*
 * Plays the boss's growth. Once StartTowerViewCutscene sets CutsceneStart, a coroutine pauses
 * BossChargeAttack and ProjectilePath and scales the boss from its current size to 2 over
 * scaleDuration seconds. It then fires the FightStart animation and enables BossAI, ProjectilePath
 * and BossChargeAttack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cutscene : MonoBehaviour
{
    public GameObject Boss;
    public float scaleDuration = 2f;
    private Vector2 targetScale = new Vector2(2, 2);
    public bool CutsceneOngoing;
    public bool CutsceneStart;
    public Animator bossAnim;
    public BossAI bossAI;
    public ProjectilePath projectilepath;
    public BossChargeAttack bossChargeAttack;

    // Update is called once per frame
    void Update()
    {
        // CutsceneOngoing is set before the coroutine's first yield, so later frames do not start
        // a second run while one is in progress.
        if(CutsceneStart && !CutsceneOngoing)
        {
            StartCoroutine(ScaleCoroutine());
        }
        
    }

    private IEnumerator ScaleCoroutine()
    {
        bossChargeAttack.enabled = false;
        projectilepath.enabled = false;
        CutsceneOngoing = true;
        Vector2 initialScale = Boss.transform.localScale;
        float elapsedTime = 0f;

        while (elapsedTime < scaleDuration)
        {
            // With the default duration of 2 seconds, the scale is halfway between the starting
            // size and 2 after 1 second.
            Boss.transform.localScale = Vector2.Lerp(initialScale, targetScale, elapsedTime / scaleDuration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        bossAnim.SetTrigger("FightStart");

        // Ensure the target scale is exactly 2,2 at the end
        Boss.transform.localScale = targetScale;

        bossAI.enabled = true;
        projectilepath.enabled = true;
        bossChargeAttack.enabled = true;

        CutsceneOngoing = false;
    }
}
