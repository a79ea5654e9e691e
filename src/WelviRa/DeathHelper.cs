/*
 * Switches a person between an animated body and a ragdoll. Awake makes every child Rigidbody
 * kinematic and turns off every child collider, then restores the root's own body and collider,
 * since GetComponentsInChildren includes the root. A hard hit from a car while the person is idle
 * or walking to a car reverses this, turns off animation and navigation, and destroys the person
 * ten seconds later.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using EVP;

namespace WelviRa
{
	public class DeathHelper : MonoBehaviour 
	{
		private PersonController personController;
		
		void Awake () 
		{
			personController = GetComponent<PersonController>();
			SetRigidbodyKinematicInChildren(true);
			SetColliderStatesInChildren(false);
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Collider>().enabled = true;
		}

		void OnCollisionEnter(Collision collision)
		{
			if(collision.gameObject.transform.root.gameObject.CompareTag("Car"))
			{
				if(personController.personMode == PersonMode.Idle || personController.personMode == PersonMode.WalkTowardsCar)
				{
					// Relative impact speed must exceed 15.
					float totalVelocity = collision.relativeVelocity.magnitude;
					if(totalVelocity > 15)
					{
						DestroyPerson();
					}
				}
			}
		}

		public void DestroyPerson()
		{
			SetRigidbodyKinematicInChildren(false);
			SetColliderStatesInChildren(true);
			GetComponent<Rigidbody>().isKinematic = true;
			GetComponent<Collider>().enabled = false;
			GetComponent<Animator>().enabled = false;
			GetComponent<ThirdPersonCharacter>().enabled = false;
			GetComponent<NavMeshAgent>().enabled = false;
			GetComponent<NavMeshController>().enabled = false;
			GetComponent<PersonController>().enabled = false;
			// Relies on CommonMethods.instance existing.
			CommonMethods.instance.DestroyGameObjecUsingCoroutine(gameObject, 10.0f);
		}
		
		private void SetRigidbodyKinematicInChildren(bool isKinematicState)
		{
			Rigidbody[] rigidBodies = GetComponentsInChildren<Rigidbody>();
			for(int i = 0; i < rigidBodies.Length; i++)
			{
				rigidBodies[i].isKinematic = isKinematicState;
			}
		}
		
		private void SetColliderStatesInChildren(bool isEnabled)
		{
			Collider[] colliders = GetComponentsInChildren<Collider>();
			for(int i = 0; i < colliders.Length; i++)
			{
				colliders[i].enabled = isEnabled;
			}
		}
	}
}
