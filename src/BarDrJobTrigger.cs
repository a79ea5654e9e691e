// The bartender's post in the drink bar: walking in starts the job, as EatInBarTrigger starts the meal.
using System.Collections;
using UnityEngine;

public class BarDrJobTrigger : MonoBehaviour
{
    public BarDrHudScript HUD;

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player") && !HUD.IsTriggered)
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
        yield return new WaitForSeconds(2);
        HUD.StartJobActivity();
    }
}
