/*
 * Feeds waypoints to the cart from a randomly chosen path and picks another random path, possibly
 * the same one, when the current path runs out. It keeps the last returned waypoint so that each
 * call advances one step.
 */
using UnityEngine;

public class GS_CartPathFinder : MonoBehaviour {

    public static GS_CartPathFinder instance;

    public GS_CartPath[] allPaths;
    int pathIndex = -1;
    Transform lastTransformReturned;

	public Transform GetNextTransform()
    {
        if (pathIndex == -1)
        {
            pathIndex = Random.Range(0, allPaths.Length);
            lastTransformReturned = allPaths[pathIndex].GetStartTransform();
            return lastTransformReturned;
        }

        lastTransformReturned = allPaths[pathIndex].GetNextTransform(lastTransformReturned);
        // Null means the current path has ended.
        if (lastTransformReturned == null)
        {
            pathIndex = Random.Range(0, allPaths.Length);
            lastTransformReturned = allPaths[pathIndex].GetStartTransform();

            return lastTransformReturned;
        }
        else
            return lastTransformReturned;
    }

    void OnEnable()
    {
        instance = this;
    }

    void OnDisable()
    {
        instance = null;
    }
}
