/*
 * Places the car camera in LateUpdate, after the frame's movement. View 0 eases toward a point
 * behind and above the target; any other view snaps to a fixed mount.
 */
using UnityEngine;

// Car camera: view 0 follows behind the target; view n sits at the car's cameraSwitchView[n-1].
public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public int Switch;
    public Transform[] cameraSwitchView;
    public float distance = 6f;
    public float height = 2.5f;
    public float damping = 5f;

    void LateUpdate()
    {
        if (!target)
        {
            return;
        }
        if (Switch == 0)
        {
            Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
            // Each frame closes the fraction damping × deltaTime of the gap: at 5 and 0.02 s, that
            // is a tenth.
            transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
            transform.LookAt(target);
        }
        else
        {
            // Switch must be between 1 and cameraSwitchView.Length, or this index throws.
            transform.position = cameraSwitchView[Switch - 1].position;
            transform.rotation = cameraSwitchView[Switch - 1].rotation;
        }
    }
}
