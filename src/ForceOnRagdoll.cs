/*
 * Pushes the first child rigidbody backward once at start, scaled by frame time.
 */
using UnityEngine;

public class ForceOnRagdoll : MonoBehaviour {

    public float Force;

    // Use this for initialization
    void Start () {
        GetComponentInChildren<Rigidbody>().AddForce(-transform.forward * Force * Time.deltaTime);	
	}

}
