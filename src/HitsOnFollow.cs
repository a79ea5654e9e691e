/*
 * Counts contacts with the player vehicle, at most one per second. When the hits run out during
 * the cash withdrawal task, it sets the deadline one second ahead so the task fails.
 */
using UnityEngine;

public class HitsOnFollow : MonoBehaviour
{
    float lastHitTime;
    int noOfHitsRemaining;

    // Use this for initialization
    void Start()
    {
        noOfHitsRemaining = Constants.allowedTotalCarHits;
    }

    void OnCollisionStay (Collision collisionInfo)
    {
        if (Time.time>lastHitTime && collisionInfo.gameObject.CompareTag(Constants.tagPlayerVehicle))
        {
            noOfHitsRemaining--;
            lastHitTime = Time.time + 1;
            if (noOfHitsRemaining <= 0 && Constants.isTaskAssigned && Constants.currentTask == TaskName.Office_CashWithdrawal)
            {
                Constants.endTimeForActiveTask = Time.time + 1f;
            }
        }
    }
}
