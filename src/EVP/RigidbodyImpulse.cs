/*
 * Each time the chosen key is pressed, the attached rigidbody's velocity jumps by `velocity` along
 * `direction`.
 */
using UnityEngine;

namespace EVP
{
	[RequireComponent(typeof(Rigidbody))]
	public class RigidbodyImpulse : MonoBehaviour
	{
		Rigidbody m_rigidbody;

		public float velocity = 6f;
		public Vector3 direction = Vector3.up;
		public KeyCode key = KeyCode.E;

		void OnEnable ()
		{
			m_rigidbody = GetComponent<Rigidbody> ();
		}

		void Update ()
		{
			if (Input.GetKeyDown (key)) {
				// VelocityChange ignores mass, and normalizing the direction makes the speed
				// change exactly `velocity`: with the defaults, 6 units per second upward.
				m_rigidbody.AddForce (direction.normalized * velocity, ForceMode.VelocityChange);
			}
		}
	}
}
