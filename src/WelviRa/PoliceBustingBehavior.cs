/*
 * Counts how long one police unit stays close to the player's slow-moving vehicle and reports a
 * bust. Each frame the countdown resets unless the player is driving a car within 5 units and both
 * speeds are below 5; after Constants.policeNearTimeToBust seconds of this,
 * PoliceStation.instance.PlayerBusted is called and the countdown starts again.
 */
using UnityEngine;

namespace WelviRa
{
    public class PoliceBustingBehavior : MonoBehaviour
    {

        Rigidbody targetRigidbody;
        Rigidbody myRigidbody;
        PersonController player;
        float nearTimeRemaining;
        // Use this for initialization
        void Awake()
        {
            myRigidbody = GetComponent<Rigidbody>();
        }

        void OnEnable()
        {
            player = ManagerOperations.instance.player;
            nearTimeRemaining = Constants.policeNearTimeToBust;
            if (player.carControl)
            {
                targetRigidbody = player.carControl.GetComponent<Rigidbody>();
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Read again each frame, because the player may have changed car.
            if (player.carControl)
            {
                targetRigidbody = player.carControl.GetComponent<Rigidbody>();
            }
            if (player.personMode != PersonMode.Drive || targetRigidbody == null || Vector3.Distance(targetRigidbody.transform.position, myRigidbody.transform.position) >= 5f)
            {
                nearTimeRemaining = Constants.policeNearTimeToBust;
                return;
            }
            if (targetRigidbody.velocity.magnitude >= 5f || myRigidbody.velocity.magnitude >= 5f)
            {
                nearTimeRemaining = Constants.policeNearTimeToBust;
                return;
            }

            // With a 3 s limit, for example, about 180 frames at 60 fps of staying close and slow
            // lead to a bust; any frame that fails the checks restarts the count.
            nearTimeRemaining -= Time.deltaTime;
            if (nearTimeRemaining >= 0f)
            {
                return;
            }

            PoliceStation.instance.PlayerBusted();
            nearTimeRemaining = Constants.policeNearTimeToBust;
        }

    }
}
