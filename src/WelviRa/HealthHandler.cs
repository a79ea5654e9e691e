/*
 * Tracks health, shows it on an optional fill bar, and handles death. OnEnable restores full
 * health and hides the bar until damage shows it. On death it may spawn a pooled explosion, calls
 * the OnDeath hook and alerts the police.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelviRa
{
	public class HealthHandler : MonoBehaviour
	{
	
		public Image fillImage;
		public float currHealth;
		#pragma warning disable 0414
		bool isAlive;
	
		public float maxHealth = 100;
	
		public void TakeDamage(float damage, bool IsRocketAttack = false)
		{
			Debug.Log("Damage Call with Rocket: "  + IsRocketAttack);
			// Damage after death is ignored, so the death steps run only once.
			if(!isAlive)
				return;
	
			currHealth = currHealth - damage;
			UpdateHealthOnSprite();
			if (currHealth <= 0)
			{
				// Rocket kills skip the pooled explosion.
				if(!IsRocketAttack)
				{
					ManagerOperations.instance.ExplosionPool.Instantiate(transform.position, transform.rotation);
				}
				
				isAlive = false;
				OnDeath();
				PoliceStation.instance.AlertPoliceNew(1f, false);
			}
		}
		
		protected virtual void OnDeath()
		{}

		void UpdateHealthOnSprite()
		{
			if(fillImage)
			{
				fillImage.transform.parent.gameObject.SetActive(true);
				// For example, 25 of 100 health fills a quarter of the bar.
				fillImage.fillAmount = currHealth/maxHealth;
			}
		}
	
		void OnEnable()
		{
			isAlive = true;
			currHealth = maxHealth;
			UpdateHealthOnSprite();
			if(fillImage)
				fillImage.transform.parent.gameObject.SetActive(false);
		}
		
		void OnDisable()
		{
		}
	}
}
