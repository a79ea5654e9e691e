using UnityEngine;

// Wall art of a graffiti task: spraying fills it, and when full the task is done.
public class GrafittiArt : MonoBehaviour
{
    [HideInInspector]
    public MissionTask task;
    float painted;

    // rate is the share painted per second of spraying.
    public void PaintOver(float rate)
    {
        if (painted >= 1f)
        {
            return;
        }
        painted += rate * Time.deltaTime;
        if (painted >= 1f)
        {
            task.MarkTaskCompleted();
        }
    }
}
