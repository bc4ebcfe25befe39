using System.Collections;
using UnityEngine;

public class WinLoseOrBEAM : MonoBehaviour
{
    public ChargeBlast chargeblast;
    public GameObject winScreen;
    public GameObject loseScreen;

    //an enemy's death charges one BEAM for the next alt fire
    public void BeamCharge()
    {
        chargeblast.BEAMMode = true;
        chargeblast.altFireUnlocked = true;
    }

    public IEnumerator CheckWin()
    {
        //wait a frame so the fallen enemy is gone
        yield return null;
        if (GameObject.FindWithTag("Enemy") == null)
        {
            WinSpot();
        }
    }

    public void Die()
    {
        Debug.Log("Game Over!");
        loseScreen.SetActive(true);
    }

    public void WinSpot()
    {
        Debug.Log("You Win!");
        winScreen.SetActive(true);
    }
}
