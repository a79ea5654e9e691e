/*
 * Holds an ordered list of waypoints; GetNextTransform returns the waypoint after the given one,
 * or null at the last waypoint or when it is not in the list.
 */
using UnityEngine;

public class GS_CartPath : MonoBehaviour {

    public Transform[] pathPositions;

	public Transform GetStartTransform()
    {
        if (pathPositions.Length > 0)
            return pathPositions[0];
        return null;
    }

    public Transform GetNextTransform(Transform currentTransform)
    {
        for (int i = 0; i < pathPositions.Length - 1; i++)
        {
            if (pathPositions[i] == currentTransform)
                return pathPositions[i + 1];
        }

        return null;
    }
}
