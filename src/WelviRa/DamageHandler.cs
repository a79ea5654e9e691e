/*
 * Base for damage sources; forwards damage to the target's HealthHandler.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelviRa
{
	public class DamageHandler : MonoBehaviour
	{
	
		protected void MakeDamage(HealthHandler onHealth, float damage)
		{
			onHealth.TakeDamage(damage);
		}
	
	}
}
