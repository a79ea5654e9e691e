using UnityEngine;
using WelviRa;

// Puts pedestrians back in the city at a spawn point out of the player's reach.
public class GangsterPedistrianSpwanner : MonoBehaviour
{
    public static GangsterPedistrianSpwanner instance;

    public Transform[] spawnPoints;
    public float minDistanceFromPlayer = 50f;
    public int counter;

    void Awake()
    {
        instance = this;
    }

    // A spawn point too near the player leaves isRespawned false, so the pedestrian asks again.
    public void SpawnNewPedestrians(GameObject pedestrian)
    {
        PedistrianScript script = pedestrian.GetComponent<PedistrianScript>();
        if (script.spawner != this)
        {
            script.spawner = this;
            counter++;
        }

        Transform point = spawnPoints[Random.Range(0, spawnPoints.Length)];
        if (Vector3.Distance(point.position, ManagerOperations.instance.player.transform.position) < minDistanceFromPlayer)
        {
            return;
        }

        pedestrian.transform.position = point.position;
        pedestrian.transform.rotation = point.rotation;
        script.isRespawned = true;
    }
}
