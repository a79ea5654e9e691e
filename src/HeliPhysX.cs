using UnityEngine;

public class HeliPhysX : MonoBehaviour {

	public Transform Steerer;
	public float YAngleOffset;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Stays 12 units above Steerer and copies its rotation, adding YAngleOffset to the yaw.
		transform.position = new Vector3 (Steerer.position.x, Steerer.position.y + 12, Steerer.position.z);
		transform.eulerAngles = new Vector3 (Steerer.eulerAngles.x, Steerer.eulerAngles.y + YAngleOffset, Steerer.eulerAngles.z);
	
	}
}
