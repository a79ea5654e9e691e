using UnityEngine;
using WelviRa;

// Enemies that wait at a mission point until the player reaches it.
public class EnemyTriggering : MonoBehaviour
{
    public CharacterAIControl[] enemies;

    public void TriggerAll()
    {
        foreach (CharacterAIControl enemy in enemies)
        {
            enemy.Alert();
        }
    }
}
