/*
 * Counts hard hits on traffic vehicles while safe driving is on; when the hits run out during the
 * client pick-up task, it sets the task deadline two seconds ahead so the task fails.
 */
using UnityEngine;

public class AllowedNoOfHits : MonoBehaviour
{
    float lastHitTime;
    int noOfHitsRemaining;

    // Use this for initialization
    void Start()
    {
        noOfHitsRemaining = Constants.allowedTotalCarHits;
    }

    void OnCollisionEnter (Collision collision)
    {
        if (Constants.isDriveSafe && Time.time>lastHitTime && collision.gameObject.CompareTag(Constants.tagTrafficVehicle))
        {
            if (collision.relativeVelocity.magnitude > 4)
            {
                noOfHitsRemaining--;
                // The one-second cooldown makes a single crash count once.
                lastHitTime = Time.time + 1;
                if (noOfHitsRemaining <= 0 && Constants.isTaskAssigned && Constants.currentTask == TaskName.Office_ClientPickUp)
                {
                    Constants.endTimeForActiveTask = Time.time + 2f;
                }
            }
        }
    }
}
