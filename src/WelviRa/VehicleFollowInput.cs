/*
 * Drives an AI car toward targetTransform. A coroutine replans a nav-mesh path every half second,
 * and FixedUpdate steers at the next corner of that path, moving past each corner once the car is
 * close to it. At the last corner, FixedUpdate releases the controls. The agent is enabled only
 * while a path is being calculated, so it stays off while the car drives.
 */
using System.Collections;
using UnityEngine;

namespace WelviRa
{
	// AI driver: steers its car along a navigation path to targetTransform, and brakes there.
	[RequireComponent (typeof(CarController))]
	[RequireComponent (typeof(NavMeshAgent))]
	public class VehicleFollowInput : MonoBehaviour
	{
		public Transform targetTransform;

		CarController carControl;
		NavMeshAgent navMeshAgent;
		NavMeshPath navMeshPath = new NavMeshPath();
		int currentLocationOnPath;

		void OnEnable()
		{
			carControl = GetComponent<CarController>();
			navMeshAgent = GetComponent<NavMeshAgent>();
			navMeshAgent.enabled = false;
			StartCoroutine(ResetNavMeshPath());
		}

		void OnDisable()
		{
			StopAllCoroutines();
			carControl.ResetVehicleControllerControls();
		}

		IEnumerator ResetNavMeshPath()
		{
			while(true)
			{
				if(targetTransform)
				{
					navMeshAgent.enabled = true;
					if(navMeshAgent.CalculatePath(targetTransform.position, navMeshPath))
					{
						// A new path starts again from its first corner.
						currentLocationOnPath = 0;
					}
					navMeshAgent.enabled = false;
				}
				yield return new WaitForSeconds(0.5f);
			}
		}

		void FixedUpdate()
		{
			if(targetTransform == null)
			{
				return;
			}
			// Before any path exists, corners is empty, so 0 >= -1 holds and the controls are
			// released.
			if(currentLocationOnPath >= navMeshPath.corners.Length - 1)
			{
				carControl.ResetVehicleControllerControls();
				return;
			}
			Vector3 corner = navMeshPath.corners[currentLocationOnPath + 1];
			// 9 is 3 squared, so a corner counts as reached within 3 units.
			if(Vector3.SqrMagnitude(transform.position - corner) < 9f)
			{
				currentLocationOnPath++;
				return;
			}
			Vector3 local = transform.InverseTransformPoint(corner);
			// A corner 30° to the right gives 2 × sin 30° = 1, full right lock; any wider angle
			// stays clamped at 1.
			float steer = Mathf.Clamp(2f * local.x / local.magnitude, -1f, 1f);
			// A corner behind the car is reached by reversing, with the wheels turned the other way.
			if(local.z < 0)
			{
				carControl.SetVehicleControllerControls(-steer, -1f, 0, 0);
				return;
			}
			carControl.SetVehicleControllerControls(steer, 1f, 0, 0);
		}
	}
}
