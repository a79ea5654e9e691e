/*
 * Each time the object is enabled, sets the Animator's StartEating flag to true.
 */
using UnityEngine;

public class EatingAnimation : MonoBehaviour {

    void OnEnable()
    {
        GetComponent<Animator>().SetBool("StartEating", true);
    }
}
