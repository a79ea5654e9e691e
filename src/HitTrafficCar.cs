/*
 * Knocks a colliding traffic vehicle upward and along this object's forward, with a force that
 * grows with the vehicle's mass and the impact speed.
 */
using UnityEngine;

public class HitTrafficCar : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag(Constants.tagTrafficVehicle))
        {
            var rb = collision.gameObject.GetComponent<Rigidbody>();
            if (rb)
                rb.AddForce(10 * (100 + collision.relativeVelocity.magnitude) * rb.mass * (transform.forward + Vector3.up));
        }
    }
}
