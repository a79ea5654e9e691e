/*
 * Damages colliding rigidbodies that have a HealthHandler by impact speed times damageFactor; 10
 * m/s at factor 2 deals 20.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelviRa
{
	public class CollisionDamage : DamageHandler
	{

		public float damageFactor = 1f;

		void OnCollisionEnter(Collision collision)
		{
			if(collision.rigidbody && collision.gameObject.GetComponent<HealthHandler>())
			{
				MakeDamage(collision.gameObject.GetComponent<HealthHandler>(), collision.relativeVelocity.magnitude * damageFactor);
			}
		}
	}
}
