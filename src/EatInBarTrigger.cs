/*
 * Starts the seated meal on a BarDrHudScript when a Player-tagged collider enters. The HUD's
 * IsTriggered flag lets this happen only once until it is cleared, and the trigger's first child
 * is hidden. A 2 second fade-out runs before StartEatingActivity is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EatInBarTrigger : MonoBehaviour
{
    public BarDrHudScript HUD;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            if (!HUD.IsTriggered)
            {
                // The child check avoids GetChild throwing on a trigger that has no children.
                if (transform.childCount > 0)
                {
                    transform.GetChild(0).gameObject.SetActive(false);
                }
                HUD.IsTriggered = true;
                StartCoroutine(LoadPlayerForEating());
            }
        }
    }
    IEnumerator LoadPlayerForEating()
    {
        FadeInFadeOut.instance.FadeOut();
        yield return new WaitForSeconds(2);
        HUD.StartEatingActivity();
    }
}
