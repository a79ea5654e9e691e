/*
 * Once Float records the current position, Update bobs the object along its up axis around that
 * point, offset by amplitude times a sine of speed and time.
 */
using UnityEngine;

public class FloatInWater : MonoBehaviour {

    public bool isFloating = false;

    Vector3 FloatingPosition;
    public float amplitude = 5f;
    public float speed = 5f;

    void Update()
    {
        
        if(isFloating)
            transform.position = FloatingPosition + ((transform.up * amplitude) * -Mathf.Sin(speed*Time.time));
	}

    public void Float()
    {
        FloatingPosition = transform.position;
        isFloating = true;
    }
}
