/*
 * Runs melee attacks while enabled, turning to face the AI's target and firing an Attack trigger
 * every one to two seconds. It attacks only once the shared nextAttactTime has passed. Disabling
 * it stops the loop and clears the melee animator state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace WelviRa
{
	[RequireComponent (typeof(Animator))]
	public class CharacterPunchControl : MonoBehaviour {

		Animator m_Anim;
		CharacterAIControl aiControl;
		public float punchDamage;
		IEnumerator AttackRoutine()
		{
			while(true)
			{
				if(aiControl.nextAttactTime < Time.time)
				{
					transform.LookAt(aiControl.targetTransform.position, Vector3.up);
					// A random float picks among attack animations, presumably through a blend
					// parameter.
					m_Anim.SetFloat("AttackMode", Random.Range(0.0f, 8.0f));
					m_Anim.SetTrigger("Attack");
				}
				yield return new WaitForSeconds(Random.Range(1f, 2f));
			}
		}
		
        [HideInInspector]
		void Awake()
		{
			m_Anim = GetComponent<Animator>();
			aiControl = GetComponent<CharacterAIControl>();
		}
		
		void OnEnable()
		{
			m_Anim.SetBool("isMeleeFight", true);
			StartCoroutine("AttackRoutine");
		}
		
		void OnDisable()
		{
			StopCoroutine("AttackRoutine");
			m_Anim.SetBool("isMeleeFight", false);
			m_Anim.ResetTrigger("Attack");
		}
	}
}
