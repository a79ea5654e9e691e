/*
 * Switches a traffic car between ordinary AI traffic driving and a police chase of the player. On
 * Start it registers with PoliceStation.instance, retrying every 0.1 seconds until the station
 * exists. ActivatePoliceVehicle turns off the traffic components, turns on the lights and the
 * chase, and adds a HitTrafficCar. Disabling the object reverses this through
 * DeactivatePoliceVehicle.
 */
using UnityEngine;

namespace WelviRa
{
	[RequireComponent(typeof(TSCarControl))]
	[RequireComponent(typeof(TSTrafficAI))]
	[RequireComponent(typeof(TSNavigation))]
	[RequireComponent(typeof(PoliceBustingBehavior))]
	[RequireComponent(typeof(VehicleFollowInput))]
	[RequireComponent(typeof(PoliceLights))]
	public class PoliceCar : MonoBehaviour
	{
		private bool isActive;
		private bool isRegistered;
		private bool isRegistering;

		private void OnCollisionEnter(Collision collision)
		{
			
		}

		public void ActivatePoliceVehicle()
		{
			// The guard makes activation happen once, so repeated alerts do not add a second
			// HitTrafficCar component.
			if(isActive)
				return;

			isActive = true;

			var carChase = GetComponent<CarChaseBehaviour>();
			// Requires a CarChaseBehaviour on the same object and a player on
			// ManagerOperations.instance.
			carChase.SwitchStateToChase(ManagerOperations.instance.player.transform);

			GetComponent<PoliceLights>().enabled = true;
			GetComponent<TSCarControl>().enabled = false;
			GetComponent<TSNavigation>().enabled = false;
			GetComponent<TSTrafficAI>().enabled = false;

			gameObject.AddComponent<HitTrafficCar>();
		}

		private void DeactivatePoliceVehicle()
		{
			if(isActive)
			{
				isActive = false;

				GetComponent<CarChaseBehaviour>().enabled = false;
				GetComponent<PoliceLights>().enabled = false;
				GetComponent<TSCarControl>().enabled = true;
				GetComponent<TSNavigation>().enabled = true;
				GetComponent<TSTrafficAI>().enabled = true;

				Destroy(gameObject.GetComponent<HitTrafficCar>());
			}
		}

		void Start ()
		{
			// RegisterThis only acts while isRegistering is true, so the flag is set before the
			// first attempt.
			isRegistering = true;
			RegisterThis();
		}

		void OnDisable()
		{
			DeactivatePoliceVehicle();
		}

		private void RegisterThis()
		{
			if(isRegistering)
			{
				if(!isRegistered)
				{
					if(PoliceStation.instance)
					{
						PoliceStation.instance.RegisterPoliceCar(this);
						isRegistered = true;
						isRegistering = false;
					}
					else
					{
						// Invoke calls this method again by name while isRegistering stays true,
						// so retries continue until the station appears.
						Invoke("RegisterThis", 0.1f);
					}
				}
				else
				{
					isRegistering = false;
				}
			}
		}

		public void UnRegisterThis()
		{
			PoliceStation.instance.UnRegisterPoliceCar(this);
		}
	}
}
