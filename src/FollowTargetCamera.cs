/*
 * Eases this object toward Target's position and level heading every physics step, so it turns
 * with the target's yaw but never pitches or rolls.
 */
using UnityEngine;

public class FollowTargetCamera : MonoBehaviour 
{
    public Transform Target;

    public float PositionFolowForce = 5.0f;
    public float RotationFolowForce = 5.0f;

	// Use this for initialization
	private void Start () 
    {
	
	}

    private void FixedUpdate()
    {
        Vector3 TlookForward = Vector3.forward;
        Vector3 LookForward = (Target.rotation * Vector3.forward);
        LookForward.y = 0;
        // A target pointing straight up or down flattens to zero length, so world forward is kept
        // instead of dividing by zero.
        if (LookForward.magnitude > 0)
            TlookForward = LookForward / LookForward.magnitude;

        transform.position = Vector3.Lerp(transform.position, Target.position, PositionFolowForce * Time.deltaTime);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(TlookForward), RotationFolowForce * Time.deltaTime);
	}
}
