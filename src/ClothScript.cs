using UnityEngine;

/// <summary>
/// The only capsule collider the cloth uses is the one found on the object named "Cube". Find
/// returns the first match, and that object must have a CapsuleCollider.
/// </summary>
public class ClothScript : MonoBehaviour {
    // Use this for initialization
    void Start () {
        Cloth cloth = gameObject.GetComponent<Cloth>();
        CapsuleCollider[] colliders = new CapsuleCollider[1];
        colliders[0] = GameObject.Find("Cube").GetComponent<CapsuleCollider>();
        cloth.capsuleColliders = colliders;
    }

    // Update is called once per frame
    void Update () {
	}
}
