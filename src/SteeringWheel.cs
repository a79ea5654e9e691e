/*
 * The wheel angle is kept in degrees within ±maximumSteeringAngle: each drag adds the signed angle
 * swept around the centre, Update eases it back to zero at releaseSpeed degrees per second while
 * the wheel is not held, and GetInput scales it to -1..1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// On-screen steering wheel: turned by dragging around its centre, it springs back when let go.
public class SteeringWheel : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public float maximumSteeringAngle = 200f;
    public float releaseSpeed = 300f;

    float wheelAngle;
    Vector2 lastPosition;
    bool isHeld;

    // Steering from -1 (full left) to 1 (full right).
    public float GetInput()
    {
        return wheelAngle / maximumSteeringAngle;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isHeld = true;
        lastPosition = eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 center = transform.position;
        Vector2 from = lastPosition - center;
        Vector2 to = eventData.position - center;
        // Vector2.Angle is unsigned, from 0 to 180; the cross-product sign below gives it a
        // direction, e.g. from (1,0) to (0,1) the cross product is 1, so delta becomes -90.
        float delta = Vector2.Angle(from, to);
        // A counter-clockwise turn steers left.
        if (from.x * to.y - from.y * to.x > 0)
        {
            delta = -delta;
        }
        // With the default of 200, an angle of 100 gives GetInput 0.5.
        wheelAngle = Mathf.Clamp(wheelAngle + delta, -maximumSteeringAngle, maximumSteeringAngle);
        lastPosition = eventData.position;
        // Z is the negative of wheelAngle, so a positive (right) angle turns the image clockwise.
        transform.localEulerAngles = new Vector3(0, 0, -wheelAngle);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isHeld = false;
    }

    void Update()
    {
        if (!isHeld && wheelAngle != 0)
        {
            // MoveTowards never overshoots zero; at 300 degrees per second a full 200 returns in
            // about 0.67 s, whatever the frame rate.
            wheelAngle = Mathf.MoveTowards(wheelAngle, 0, releaseSpeed * Time.deltaTime);
            transform.localEulerAngles = new Vector3(0, 0, -wheelAngle);
        }
    }
}
