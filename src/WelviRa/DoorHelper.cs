/*
 * Sits on a person and routes trigger contacts to PersonController. DriverDoor triggers are
 * counted, so overlapping door triggers report entry only on the first contact and exit only when
 * all have been left. Tank and Helicopter triggers hand the person over at once.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

namespace WelviRa
{
	[RequireComponent(typeof(PersonController))]
	public class DoorHelper : MonoBehaviour
	{
		private PersonController personController;
		public int carTriggerCount;
		
		void Start () 
		{
			personController = GetComponent<PersonController>();
		}
		
		void OnTriggerEnter(Collider other)
		{
			if(other.gameObject.CompareTag("DriverDoor"))
			{
				carTriggerCount ++;
				if(carTriggerCount == 1)
				{
					// The trigger can fire before Start, so the controller is fetched here if
					// still missing.
					if(personController == null)
					{
						personController = GetComponent<PersonController>();
					}
					// The door trigger's parent must carry the CarController.
					personController.EnteringDoorTrigger(other.transform.parent.GetComponent<CarController>());
				}
			}
			else if(other.gameObject.CompareTag("Tank"))
			{
				personController.RideOnTank(other.transform.GetComponent<RTC_TankController>());
			}
			else if(other.gameObject.CompareTag("Helicopter"))
			{
				personController.RideOnHelicopter(other.GetComponent<HelicopterController>());
			}
		}
		
		void OnTriggerExit(Collider other)
		{
			if(other.gameObject.CompareTag("DriverDoor"))
			{
				carTriggerCount --;
				if(carTriggerCount <= 0)
				{
					// Clamped so an unmatched exit cannot leave a negative count.
					carTriggerCount = 0;
					personController.ExitingDoorTrigger();
				}
			}
		}
	}
}
