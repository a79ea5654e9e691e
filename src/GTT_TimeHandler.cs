/*
 * Shows the remaining task time as minutes and seconds while a task is assigned. It hides the text
 * once the deadline passes and hides its parent when no task is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GTT_TimeHandler : MonoBehaviour
{
    public Text timeText;

    void Update ()
    {
        if (Constants.isTaskAssigned)
        {
            if (!timeText.gameObject.activeInHierarchy)
                timeText.transform.parent.gameObject.SetActive(true);

            var timeTillEndOfTask = Constants.endTimeForActiveTask-Time.time;
            if (timeTillEndOfTask < 0)
            {
                Debug.Log("Level Crash");
                timeText.gameObject.SetActive(false);
                return;
            }
            UpdateTimeText(timeTillEndOfTask);
            return;
        }

        if (timeText.gameObject.activeInHierarchy)
            timeText.transform.parent.gameObject.SetActive(false);
    }

    void UpdateTimeText(float newTime)
    {
        if (!timeText.gameObject.activeSelf)
            timeText.gameObject.SetActive(true);
        
        int f_Mins = Mathf.FloorToInt(newTime / 60f);
        // For example, 125.7 seconds gives 2 minutes and floor(125.7 - 120) = 5 seconds, shown as
        // "2:05" with the zero padding.
        int f_Secs = Mathf.FloorToInt(newTime - 60f * f_Mins);
        if (f_Secs < 10)
        {
            timeText.text = f_Mins + ":0" + f_Secs;
        }
        else
        {
            timeText.text = f_Mins + ":" + f_Secs;
        }

    }
}
