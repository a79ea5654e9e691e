/*
 * Plays a fall-off-car animation trigger, then has the character run away once the animation has
 * had time to play. A coroutine started in Start waits 1.6 and then 0.3 seconds, 1.9 in total. It
 * then turns on CharacterFollowInput, aimed at a point the pedestrian pool picks away from the
 * player. The ground-check distance is set to 1 at each step of the sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace WelviRa
{
	/// <summary>
	/// Ensures the CharacterFollowInput lookup in Start finds a component.
	/// </summary>
	[RequireComponent (typeof(CharacterFollowInput))]
	public class CarDriver : MonoBehaviour {
		
		Animator m_Animator;
        CharacterFollowInput m_Follow;

		// Use this for initialization
		void Start () {
			m_Animator = GetComponent<Animator>();
			m_Follow = GetComponent<CharacterFollowInput>();
			StartCoroutine(GettingKickedToRun());
		}
		
		IEnumerator GettingKickedToRun()
		{
			GetComponent<ThirdPersonCharacter>().AssignGroundCheckDistance(1f);
			m_Animator.SetTrigger("fallOffCar");
			GetComponent<ThirdPersonCharacter>().AssignGroundCheckDistance(1f);
			yield return new WaitForSeconds(1.6f);
			GetComponent<ThirdPersonCharacter>().AssignGroundCheckDistance(1f);
			GetComponent<ThirdPersonCharacter>().AssignGroundCheckDistance(1f);
			yield return new WaitForSeconds(0.3f);
			GetComponent<ThirdPersonCharacter>().AssignGroundCheckDistance(1f);
			m_Follow.enabled = true;
			// The pool is given this character's current position, so the escape point is chosen
			// from where it landed.
			m_Follow.targetTransform = PedistriansPool.instance.GetATransformAwayFromPlayer(transform.position);
			GetComponent<ThirdPersonCharacter>().AssignGroundCheckDistance(1f);
		}
	}
}
