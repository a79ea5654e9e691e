/*
 * When an object tagged Player enters this trigger while no task is assigned, it starts a
 * coroutine that calls FadeOut and then waits two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GirlTriggerScript : MonoBehaviour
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
        if (collider.CompareTag("Player") && !Constants.isTaskAssigned)
        {
            StartCoroutine(LoadPlayerOnJob());
        }
    }

    IEnumerator LoadPlayerOnJob()
    {
        FadeInFadeOut.instance.FadeOut();

        yield return new WaitForSeconds(2f);
    }

}
