/*
 * Kicks the rigidbody once at spawn, angled between up and right; the defaults give an impulse of
 * about 9.9.
 */
using UnityEngine;

public class ShellBehavior : MonoBehaviour {

    public float Force = 10.0f;
    public float DestroyTime = 2.0f;
    public Vector2 PosOffsets = new Vector2(0.7f, 0.7f);
    // Use this for initialization
    void Start () {

        GetComponent<Rigidbody>().AddForce(((transform.up * PosOffsets.x) + (transform.right * PosOffsets.y)) * Force, ForceMode.Impulse);
    }
}
