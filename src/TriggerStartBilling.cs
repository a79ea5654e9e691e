/*
 * Any collider entering starts billing once; the trigger then destroys itself.
 */
using UnityEngine;

public class TriggerStartBilling : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        GroceryStore.instance.ArrivedAtCounter();
        Destroy(gameObject);
    }

    void OnTriggerExit(Collider other)
    {
    }
}
