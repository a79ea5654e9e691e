/*
 * Gives the first child Rigidbody found one impulse along a direction, with an added upward lift.
 */
using UnityEngine;

public class AddForce : MonoBehaviour {

    public Rigidbody mRigidbody;

    public void Initialize(Vector3 dir , int  force )
    {

        mRigidbody = GetComponentInChildren<Rigidbody>() ;

        // force / 2 is integer division, so a force of 5 adds an upward component of 2.
        mRigidbody.AddForce(dir * force + Vector3.up *
            (force / 2), ForceMode.Impulse
            );
    }
}
