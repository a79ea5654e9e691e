/*
 * Collectible that disappears after 10 seconds; on touching the Player-tagged object it adds 200
 * to 299 coins, saves, and destroys itself.
 */
using UnityEngine;

public class FreeCash : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        Destroy(gameObject, 10);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            UserPrefs.totalCoins += Random.Range(200, 300);
            UserPrefs.Save();
            Destroy(gameObject);
        }
    }
}
