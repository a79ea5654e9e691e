/*
 * Starts the wife drinking conversation. When an object tagged Player enters while a task is
 * assigned, it hides this object's first child if there is one. It then calls FadeOut, waits 2 s
 * and calls HUD.StartWifeDrinkingConversation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrinkTriggerScript : MonoBehaviour
{

    public DanceBarHudScript HUD;


    void Start()
    {

    }


    void Update()
    {

    }


    public void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player") && Constants.isTaskAssigned)
        {
            if (transform.childCount > 0)
            {
                transform.GetChild(0).gameObject.SetActive(false);
            }
            StartCoroutine(LoadPlayerOnJob());
        }
    }

    IEnumerator LoadPlayerOnJob()
    {
        FadeInFadeOut.instance.FadeOut();

        yield return new WaitForSeconds(2f);

        HUD.StartWifeDrinkingConversation();
    }
}
