/*
 * Marks an object as a lockable aim point: one second after enabling it joins AimHandler's list
 * and leaves it on disable; after DeclareDead, getTarget returns null until the object is
 * re-enabled.
 */
using UnityEngine;

namespace WelviRa
{
	public class AimTarget : MonoBehaviour {
		
		public Transform aimTarget;

		bool isAlive = true;

		public Transform getTarget {
			get {
				if (isAlive) {
					return aimTarget;
				}
				
				return null;
			}
		}

		//called from pedestrian when dies
		public void DeclareDead () {
			isAlive = false;
			AimHandler.instance.EnemyDied (this);
			Debug.Log("Killed");
		}

		void OnEnable () {
			isAlive = true;
			Invoke ("RegisterEnemy", 1f);
		}

		void RegisterEnemy () {
			if (AimHandler.instance != null)
				AimHandler.instance.RegisterEnemy (this);
		}

		void OnDisable () {
			CancelInvoke ("RegisterEnemy");
			if (AimHandler.instance) {
				AimHandler.instance.UnRegisterEnemy (this);
			}
		}
	}
}
