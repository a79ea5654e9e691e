/*
 * Turns mouse or single-touch horizontal drags into yaw of Root. The last pointer position is kept
 * between frames and cleared on release, and frames where the pointer is over UI or a UI object is
 * selected are skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchCamera : MonoBehaviour
{
    public GameObject Root;
    public float moveSpeed = 2.0f;

    private Vector3 dragDelta;
    private Vector3 yawDelta;
    private Vector3 Temp3;
    float RotX = 0;
    float RotXTemp = 0;
    private Vector2?[] oldTouchPositions = { null, null };
    // Update is called once per frame
    void Update()
    {
        if (!Input.GetMouseButton(0))
        {
            oldTouchPositions[0] = null;
            oldTouchPositions[1] = null;
        }
        else
        {
            if (Input.touchCount == 1 || Input.GetMouseButton(0))
            {
                if (EventSystem.current.IsPointerOverGameObject() || EventSystem.current.currentSelectedGameObject != null)
                    return;
                // With no stored position, the press only records the pointer and returns, so the
                // first delta is never measured from a stale point.
                if (oldTouchPositions[0] == null || oldTouchPositions[1] != null)
                {
                    oldTouchPositions[0] = Input.mousePosition;
                    oldTouchPositions[1] = null;
                    return;
                }
                Vector2 newPos = Input.mousePosition;
                // Pixels become world units via orthographicSize / pixelHeight, doubled. For
                // example, with size 5 and height 1000, a 100-pixel leftward drag gives x = 1, so
                // the yaw changes by -1 × moveSpeed 2 = -2 degrees.
                dragDelta = ((oldTouchPositions[0].Value - newPos) * GetComponent<Camera>().orthographicSize / GetComponent<Camera>().pixelHeight) * 2f;
                yawDelta = new Vector3(0, -dragDelta.x, 0);
                Root.transform.localEulerAngles += yawDelta * moveSpeed;
                oldTouchPositions[0] = newPos;
            }
        }
    }

}
