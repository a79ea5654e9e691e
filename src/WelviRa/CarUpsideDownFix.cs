using UnityEngine;

namespace WelviRa
{
	/// <summary>
	/// Counts Ground-tagged colliders inside this trigger. While any are present, a counter rises
	/// each physics step. After more than 100 steps in a row, which is about two seconds at Unity's
	/// default 0.02 s step, the root CarController shows the respawn button.
	/// </summary>
	public class CarUpsideDownFix : MonoBehaviour 
	{
		private int noOfIntruders;
		private CarController carController;
		private int intrudersStrength;
		
		void Start () 
		{
			carController = transform.gameObject.transform.root.gameObject.GetComponent<CarController>();
		}
		
		void OnTriggerEnter(Collider other)
		{
			if(other.gameObject.CompareTag("Ground"))
			{
				noOfIntruders ++;
			}
		}
		
		void OnTriggerExit(Collider other)
		{
			if(other.gameObject.CompareTag("Ground"))
			{
				noOfIntruders --;
				// The count is floored at 0, so an exit without a matching enter cannot push it
				// negative.
				noOfIntruders = Mathf.Max(noOfIntruders, 0);
			}
		}
		
		void FixedUpdate()
		{
			if(noOfIntruders > 0)
			{
				intrudersStrength ++;
			}
			else
			{
				intrudersStrength = 0;
			}
			
			if(intrudersStrength > 100)
			{
				carController.RespawnPlayerButton();
				intrudersStrength = 0;
			}
		}
	}
}
