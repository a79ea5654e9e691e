/*
 * Moves a cart either along waypoints from GS_CartPathFinder or by joystick input, and shows the
 * item's button on the HUD when the cart enters a Spinner trigger. In auto mode it heads at the
 * current waypoint at one unit per second, flattened to its own height, and takes the next
 * waypoint when within about 0.32 units (squared distance 0.1).
 */
using UnityEngine;
using System.Collections.Generic;

public class GS_Driver : MonoBehaviour {

    public static GS_Driver instance;

    Transform targetTransform;
    Vector3 targetPosition, targetDirection;
    Transform m_Cam;

    public List<GameObject> ObjectsInCart;

    public bool autoDrive = true;

    void Update()
    {
        if (autoDrive)
        {
            if (targetTransform == null)
            {
                targetTransform = GS_CartPathFinder.instance.GetNextTransform();
                if (targetTransform == null)
                    return;
                targetPosition = targetTransform.position;
                // Matching the cart's height keeps the direction horizontal and makes the distance
                // test ignore vertical offset.
                targetPosition.y = transform.position.y;
                targetDirection = targetPosition - transform.position;
                targetDirection.Normalize();
            }

            targetPosition.y = transform.position.y;
            if (Vector3.SqrMagnitude(targetPosition - transform.position) < 0.1f)
            {
                targetTransform = GS_CartPathFinder.instance.GetNextTransform();
                if (targetTransform == null)
                    return;

                targetPosition = targetTransform.position;
                targetPosition.y = transform.position.y;
                targetDirection = targetPosition - transform.position;
                targetDirection.Normalize();
            }

            // The direction is computed only when a waypoint is taken; each frame the cart moves
            // deltaTime units along it.
            transform.position += Time.deltaTime * targetDirection;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(targetDirection), 3 * Time.deltaTime);
        }
        else
        {
            float x = 0, y = 0;

            x = CnControls.CnInputManager.GetAxis("Horizontal");
            y = CnControls.CnInputManager.GetAxis("Vertical");

            // At full stick, the cart moves 2 units per second and turns 60 degrees per second.
            transform.position += transform.forward * y * Time.deltaTime * 2;
            transform.rotation *= Quaternion.Euler(new Vector3(0, 60 * x * Time.deltaTime, 0));
        }
    }

    void OnEnable()
    {
        instance = this;
    }

    void OnDisable()
    {
        instance = null;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Spinner"))
        {
            // Passes the spinner's item ID and position so the HUD can place the matching button.
            HUD_GS.instance.ActivateButton(other.GetComponent<GS_ItemDisplay>().itemID, other.transform.position);
            other.GetComponent<GS_ItemDisplay>().PlayStarEffect();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Spinner"))
        {
            HUD_GS.instance.DeactivateAllButtons();
        }
    }
}
