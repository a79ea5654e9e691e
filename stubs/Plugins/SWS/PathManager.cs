// Stand-in for Simple Waypoint System: PathManager holds its waypoints in order and can reverse them; nothing moves along them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];

        public void InverseDirection()
        {
            Array.Reverse(waypoints);
        }

        public List<GameObject> GetPathPointsGameobjects()
        {
            List<GameObject> points = new List<GameObject>();
            foreach (Transform t in waypoints) points.Add(t.gameObject);
            return points;
        }
    }
}
