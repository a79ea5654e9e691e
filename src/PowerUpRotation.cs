/*
 * Spins its object about its own z axis each frame, toward negative z when reverse is set, and the
 * setters change speed or direction at runtime.
 */
using UnityEngine;

public class PowerUpRotation : MonoBehaviour {

    public bool reverse;

    public float rotationSpeed = 99f;

    void Update () {

        // Scaling by deltaTime keeps speed frame-rate independent: 99 degrees per second over a
        // 0.02-second frame turns 1.98 degrees.
        if(reverse)
            transform.Rotate(new Vector3(0, 0, -1) * Time.deltaTime * rotationSpeed);

        else
            transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * rotationSpeed);

    }

    public void SetRotationSpeed(float speed)
    {
        rotationSpeed = speed;
    }

    public void SetReverse(bool reverse)
    {
        this.reverse = reverse;
    }
}
