/*
 * Spins this object about its local Y axis at 10 degrees per second, one step per physics tick.
 */
using UnityEngine;

public class RotateCarStand : MonoBehaviour {
	float speed=10f;
	void Start () {
	}
	
	void FixedUpdate () {
		transform.Rotate(0f, Time.deltaTime * speed,0f);
	}
}
