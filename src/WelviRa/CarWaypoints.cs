/*
 * Holds an ordered waypoint list and registers itself with ManagerOperations at Start.
 */
using UnityEngine;

namespace WelviRa
{
	public class CarWaypoints : MonoBehaviour 
	{
		public Transform[] allWaypoints;
		
		public void Start()
		{
			ManagerOperations.instance.carWaypoints = this;
		}

		public Transform GetFirstWaypoint()
		{
			// Requires a non-empty array.
			return allWaypoints[0];
		}
		
		public Transform GetNextWaypoint(Transform currentWaypoint)
		{
			for(int i=0; i<allWaypoints.Length; i++)
			{
				if(currentWaypoint == allWaypoints[i])
				{
					if(i + 1 < allWaypoints.Length)
					{
						return allWaypoints[i+1];
					}
				}
			}
			// Null when the given waypoint is the last one or is not in the list.
			return null;
		}
	}
}
