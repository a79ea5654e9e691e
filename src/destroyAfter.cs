/*
 * On each enable, either destroys this object after secondsToDestroy or only deactivates it after
 * that delay. The deactivation timer restarts on every re-enable, which suits pooled objects.
 */
using UnityEngine;
using System.Collections;

public class destroyAfter : MonoBehaviour
{
    public bool disable;
    public float secondsToDestroy;

    // Use this for initialization
    void OnEnable()
    {
        if (disable)
        {
            StartCoroutine(Disable());
        }

        else
        {
            Destroy(gameObject, secondsToDestroy);
        }
    }

    private IEnumerator Disable()
    {
        yield return new WaitForSeconds(secondsToDestroy);
        gameObject.SetActive(false);

    }
}
