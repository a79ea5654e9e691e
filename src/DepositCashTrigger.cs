/*
 * Starts the deposit activity on the other HUD class. On player entry it hides the first child
 * marker, calls FadeOut, waits 2 s, and then calls HUD.StartDepositActivity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DepositCashTrigger : MonoBehaviour
{
    public HudScript HUD;
    void Start()
    {

    }


    void Update()
    {

    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player") && !HUD.IsTriggered)
        {
            if (transform.childCount > 0)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
            // IsTriggered is set before the 2 s wait, so entering again during the wait does not
            // start a second deposit.
            HUD.IsTriggered = true;
            StartCoroutine(LoadPlayerForDeposit());
        }
    }

    IEnumerator LoadPlayerForDeposit()
    {
        FadeInFadeOut.instance.FadeOut();

        yield return new WaitForSeconds(2f);

        HUD.StartDepositActivity();
    }
}
