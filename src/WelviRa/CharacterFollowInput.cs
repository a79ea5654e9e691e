/*
 * Steers a ThirdPersonCharacter along a NavMesh path toward targetTransform. A coroutine enabled
 * in OnEnable recalculates the path every half second, switching the NavMeshAgent on only for that
 * calculation. FixedUpdate walks toward the next corner and moves on when close to it. Movement is
 * zeroed at the path's end and when the component is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace WelviRa
{
	[RequireComponent (typeof(ThirdPersonCharacter))]
	[RequireComponent (typeof(NavMeshAgent))]
	public class CharacterFollowInput : MonoBehaviour
	{
		public Transform targetTransform;
		
		ThirdPersonCharacter character;
		NavMeshAgent navMeshAgent;
		NavMeshPath navMeshPath;
		int currentLocationOnPath;
		Coroutine resetPathRoutine;

		void OnEnable()
		{
			character = GetComponent<ThirdPersonCharacter>();
			if(navMeshAgent == null)
			{
				navMeshAgent = GetComponent<NavMeshAgent>();
				// The agent only computes paths; keeping it disabled leaves all movement to the
				// character controller.
				navMeshAgent.enabled = false;				
			}
			resetPathRoutine = StartCoroutine(ResetNavMeshPath());
		}
		
		void OnDisable()
		{
			ResetMove();
			if(resetPathRoutine != null)
			{
				StopCoroutine(resetPathRoutine);
				resetPathRoutine = null;
			}
		}
		
		IEnumerator ResetNavMeshPath()
		{
			navMeshPath = new NavMeshPath();
			Vector3 currentTargetPos = Vector3.zero;

			while(true)
			{
				navMeshAgent.enabled = true;
				if(targetTransform)
				{					
					currentTargetPos = targetTransform.position;
					// On failure the previous path and index are kept; on success walking restarts
					// from the first corner.
					if(navMeshAgent.CalculatePath(currentTargetPos, navMeshPath))
					{
						currentLocationOnPath = 0;
					}
				}
				navMeshAgent.enabled = false;				
				yield return new WaitForSeconds(0.5f);
			}
		}
		
		void FixedUpdate()
		{
			if(character == null)
				return;
			if(targetTransform == null)
			{
				targetTransform = ManagerOperations.instance.player.transform;			
				return;
			}
			if(currentLocationOnPath < navMeshPath.corners.Length - 1)
			{
				// A squared distance under 2 means within about 1.41 units of the corner.
				if(Vector3.SqrMagnitude(transform.position - navMeshPath.corners[currentLocationOnPath + 1]) < 2f)
				{
					currentLocationOnPath++;
					if(currentLocationOnPath == navMeshPath.corners.Length - 1)
					{
						ResetMove();
						return;
					}
				}
				Vector3 direction = navMeshPath.corners[currentLocationOnPath + 1] - transform.position;
	        	direction.Normalize();
				// Scaling by 0.7 moves the character at a fraction of full move input.
				direction *= 0.7f;
				character.Move(direction, false, false);
			}
			else
			{
				ResetMove();
				return;
			}
		}
		
		public void ResetMove()
		{
			character.Move(Vector3.zero, false, false);
		}
	}
}
