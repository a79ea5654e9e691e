/*
 * On start, the Home_FamilyToRestaurant task hides the job and employee triggers, and having no
 * task enables all three triggers; any other task leaves them as they are.
 */
using UnityEngine;

public class BarDrTriggerHandler : MonoBehaviour 
{
	public GameObject EatingTrigger;
	public GameObject JobTrigger;
	public GameObject EmployeeTrigger;

	void Start ()
	{
		if(Constants.isTaskAssigned)
		{
			if(Constants.currentTask==TaskName.Home_FamilyToRestaurant)
			{
				JobTrigger.gameObject.SetActive(false);
				EmployeeTrigger.gameObject.SetActive(false);
			}
		}

		else
		{
			EatingTrigger.gameObject.SetActive(true);
			JobTrigger.gameObject.SetActive(true);
			EmployeeTrigger.gameObject.SetActive(true);
		}
	}

	void Update () 
	{
		
	}
}
