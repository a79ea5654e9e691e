using UnityEngine;
using WelviRa;

// Keeps the city's pedestrians: poolSize of each prefab, replacing any that leave the pool.
public class PedistriansPool : MonoBehaviour
{
    public static PedistriansPool instance;

    public GameObject[] pedestrianPrefabs;
    public int poolSize = 2;
    public Transform[] locations;
    public float alertRadius = 25f;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        for (int i = 0; i < pedestrianPrefabs.Length; i++)
        {
            for (int j = 0; j < poolSize; j++)
            {
                PoolAgain(i);
            }
        }
    }

    // The pool index is the name's second character, as HealthEnemy reads it back.
    public void PoolAgain(int poolIndex)
    {
        GameObject pedestrian = Instantiate(pedestrianPrefabs[poolIndex], transform);
        pedestrian.name = "P" + poolIndex + pedestrianPrefabs[poolIndex].name;
        GangsterPedistrianSpwanner.instance.SpawnNewPedestrians(pedestrian);
    }

    // The location lying farthest on from position in the direction away from the player.
    public Transform GetATransformAwayFromPlayer(Vector3 position)
    {
        Vector3 away = position - ManagerOperations.instance.player.transform.position;
        Transform best = locations[0];
        foreach (Transform location in locations)
        {
            if (Vector3.Dot(location.position - position, away) > Vector3.Dot(best.position - position, away))
            {
                best = location;
            }
        }
        return best;
    }

    public Vector3 GetALocationAwayFromPlayer(Vector3 position)
    {
        return GetATransformAwayFromPlayer(position).position;
    }

    // Pedestrians within alertRadius of the player's shot panic (flee, cower or turn on him).
    public void ShotFiredByPlayer()
    {
        Vector3 playerPos = ManagerOperations.instance.player.transform.position;
        foreach (HealthEnemy pedestrian in GetComponentsInChildren<HealthEnemy>())
        {
            if (Vector3.Distance(pedestrian.transform.position, playerPos) < alertRadius)
            {
                pedestrian.Threatened_Status(true);
            }
        }
    }
}
