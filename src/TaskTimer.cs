/*
 * Counts a task's time down one second per ConsumeTime call, shows it on the HUD each call and
 * fails the task at zero.
 */
using UnityEngine;
using WelviRa;

[System.Serializable]
public class TimeDuration
{
	public int Minutes;
	public int Seconds;
}



public class TaskTimer : UnityBase 
{

	public TimeDuration Task_Time_Duration;

	public bool IsTestTime=false;

	// Use this for initialization
	void Start () 
	{

		if (IsTestTime) 
		{
			StartTime_Scale();
		}
				
	}

	public void StartTime_Scale()
	{
		InvokeRepeating (ConsumeTime, 1.0f);	
	}
	
	public  void ConsumeTime()
	{
		// Seconds drain first, then a minute is borrowed: 1:00 becomes 0:59, and a call at 0:00
		// stops the timer and fails any MissionTask on the same object.
		if (Task_Time_Duration.Seconds > 0) {

			Task_Time_Duration.Seconds--;
			
		} else if (Task_Time_Duration.Minutes > 0) {
			
			Task_Time_Duration.Minutes--;
			Task_Time_Duration.Seconds=59;
		}
		else
		{
			
			StopTime ();
			Debug.Log("Task Failed");
            if (GetComponent<MissionTask>())
            {
				GetComponent<MissionTask> ().FailedTask ();

            }
		}
        ManagerOperations.instance.HUD.ShowTime(FormatTime(Task_Time_Duration.Minutes) + ":" + FormatTime(Task_Time_Duration.Seconds));
	}

	public void StopTime()
	{
		if (IsInvoking (ConsumeTime)) 
		{
			CancelInvoke (ConsumeTime);
		}
	}
	public string FormatTime(int value)
	{
		// Pads single digits, so 5 gives "05" and 12 stays "12".
		string TimeString = (value >= 10) ? value.ToString () : "0" + value.ToString ();
		return TimeString;    
	    
	}



}
