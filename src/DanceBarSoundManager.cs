/*
 * Switches the global background sound to the gameplay track whenever an object tagged Player
 * enters this trigger collider.
 */
using UnityEngine;

public class DanceBarSoundManager : MonoBehaviour
{

    void Start()
    {

    }


    void Update()
    {

    }
    public void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player"))
        {
            SoundManager.Instance.GamePlayBgSound();
        }
    }

}
